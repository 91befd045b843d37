/*
 * Holds one authentication method's display name and its editable state: the enabled flag, whether
 * it is the PNA default, and the linked PNA logon method. It is filled either from a web auth
 * method or from a PNA logon method. The name is rendered three ways: raw for the wizard, trimmed
 * with a default tag for the method list, and trimmed with asterisks removed plus the tag for
 * summaries.
 */
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    public class AuthenticationMethod
    {
        private bool m_Enabled;
        private bool m_PNAIsDefault;
        private LogonMethod m_PNALogonMethod;
        private string m_Name = "";

        internal AuthenticationMethod(string name) {
            m_Name = name;
        }

        /// <summary>
        /// Web auth methods carry no default flag, so PNAIsDefault is cleared. PNALogonMethod keeps
        /// whatever it held before.
        /// </summary>
        internal void PopulateFromData(AuthMethod method) {
            Enabled = method.Enabled;
            PNAIsDefault = false;
        }

        /// <summary>
        /// Keeps the logon method reference so callers can read it back through PNALogonMethod, and
        /// takes both flags from it.
        /// </summary>
        internal void PopulateFromData(LogonMethod method) {
            PNALogonMethod = method;
            Enabled = method.Enabled;
            PNAIsDefault = method.DefaultMethod;
        }

        internal bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
            }
        }

        internal bool PNAIsDefault
        {
            get
            {
                return m_PNAIsDefault;
            }
            set
            {
                m_PNAIsDefault = value;
            }
        }

        internal LogonMethod PNALogonMethod
        {
            get
            {
                return m_PNALogonMethod;
            }
            set
            {
                m_PNALogonMethod = value;
            }
        }

        internal string ToStringForWizard()
        {
            return m_Name;
        }

        /// <summary>
        /// Tack on a string to show a method is part of the PNA Default
        /// </summary>
        internal string ToStringForAuthMethodTask()
        {
            // Asterisks are kept in this form, unlike the summary form.
            string toString = UIStringsHelper.TrimAccessibleName(m_Name);
            if (PNAIsDefault)
            {
                toString = AddDefaultTag(toString);
            }
            return toString;
        }

        /// <summary>
        /// Tack on a string to show a method is part of the PNA Default
        /// </summary>
        internal string ToStringForSummary()
        {
            return ToStringForSummary(m_Name, PNAIsDefault);
        }

        /// <summary>
        /// Tack on a string to show a method is part of the PNA Default
        /// </summary>
        internal static string ToStringForSummary(string authMethodName, bool isPNADefault)
        {
            string summaryString = UIStringsHelper.TrimAccessibleName(authMethodName);
            // Example: a trimmed name "Explicit*" becomes "Explicit" before the tag is added.
            summaryString = summaryString.Replace("*", string.Empty);
            if (isPNADefault)
            {
                summaryString = AddDefaultTag(summaryString);
            }
            return summaryString;
        }

        private static string AddDefaultTag(string authMethodName)
        {
            // Joins with a single space, giving the name, then a space, then the localized default
            // word.
            return authMethodName + " " + Strings.ManageAuth_Default;
        }
    }
} // namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
