/*
 * Fixed set of six routing choices for a client rule, each a single shared instance whose text is
 * a localized display name. Code tells the choices apart by reference through the Is properties.
 * The combo box and the list rows display them through ToString.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    public class AccessMethod
    {
        private String m_Name;

        /// <summary>
        /// The constructor is private, so the six static fields are the only instances, and a
        /// reference comparison identifies a choice.
        /// </summary>
        private AccessMethod(String name)
        {
            m_Name = name;
        }

        public static AccessMethod Direct = new AccessMethod(Strings.ClientAccessRoute_Direct);
        public static AccessMethod Alternate = new AccessMethod(Strings.ClientAccessRoute_Alternate);
        public static AccessMethod Translated = new AccessMethod(Strings.ClientAccessRoute_Translated);
        public static AccessMethod SGDirect = new AccessMethod(Strings.ClientAccessRoute_SG_Direct);
        public static AccessMethod SGAlternate = new AccessMethod(Strings.ClientAccessRoute_SG_Alternate);
        public static AccessMethod SGTranslated = new AccessMethod(Strings.ClientAccessRoute_SG_Translated);

        public bool IsDirect
        {
            get { return Object.ReferenceEquals(this, Direct); }
        }

        public bool IsAlternate
        {
            get { return Object.ReferenceEquals(this, Alternate); }
        }

        public bool IsTranslated
        {
            get { return Object.ReferenceEquals(this, Translated); }
        }

        public bool IsSGDirect
        {
            get { return Object.ReferenceEquals(this, SGDirect); }
        }

        public bool IsSGAlternate
        {
            get { return Object.ReferenceEquals(this, SGAlternate); }
        }

        public bool IsSGTranslated
        {
            get { return Object.ReferenceEquals(this, SGTranslated); }
        }

        /// <summary>
        /// Returns the localized name, which is what a ComboBox or a list subitem displays for this
        /// object.
        /// </summary>
        public override String ToString()
        {
            return m_Name;
        }

    }
}
