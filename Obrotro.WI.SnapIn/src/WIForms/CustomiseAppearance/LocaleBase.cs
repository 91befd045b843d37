/*
 * Pairs a display name with a locale name, formats the two for display and orders locales by
 * display name.
 */
using System;
namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    public class LocaleBase : IComparable
    {
        private string m_displayName;
        private string m_name;

        public LocaleBase()
        {
        }

        protected string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        #region object
        /// <summary>
        /// Lowercases the part before the first underscore, so display name English with Name EN_GB
        /// gives English [en_GB]; Split always yields at least one element.
        /// </summary>
        public override string ToString()
        {
            string name = m_name;
            string[] split = name.Split(new[] { '_' });
            if (split.Length > 0)
            {
                string replacement = split[0].ToLower();
                name = replacement + name.Substring(split[0].Length);
            }
            return m_displayName + " [" + name + "]";
        }
        #endregion

        #region IComparable Implementation

        /// <summary>
        /// Compares only the lowercased display names, so two locales with equal display names
        /// count as one key in a sorted list. When the argument's display name is null, this
        /// compares against null, and any string sorts after null.
        /// </summary>
        public virtual int CompareTo(Object obj)
        {
            string strObjName = null;
            // note DisplayName is null for the Invariant
            if (((LocaleBase)obj).DisplayName != null)
            {
                strObjName = ((LocaleBase)obj).DisplayName.ToLower();
            }
            return DisplayName.ToLower().CompareTo(strObjName);
        }
        #endregion
    }
}
