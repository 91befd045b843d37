using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.Controls
{
    /// <summary>
    /// The localized SiteType class is a UI wrapper around 
    /// the site type enum.
    /// </summary>
    public class LocalizedSiteType
    {
        /// <summary>
        /// Wraps SiteType so a list or combo box shows its localized description via ToString.
        /// </summary>
        private SiteType m_SiteType;

        /// <summary>
        /// Constructs a Localized SiteType from a SiteType.
        /// </summary>
        /// <param name="type">the SiteType to construct with</param>
        public LocalizedSiteType(SiteType type)
        {
            m_SiteType = type;
        }

        /// <summary>
        /// Gets the site type for this site type.
        /// </summary>
        public SiteType SiteType
        {
            get
            {
                return m_SiteType;
            }
        }
        
        /// <summary>
        /// Returns the localized string description of this site
        /// type.
        /// </summary>
        /// <returns>a localized string description of this site type</returns>
        public override string ToString()
        {
            string ret = string.Empty;

            // A site type without a case here shows as an empty string.
            switch (m_SiteType)
            {
                case SiteType.WI:
                    ret = Strings.WIForms_WISiteTypeDescription;
                    break;
                case SiteType.DAC:
                    ret = Strings.WIForms_DACSiteTypeDescription;
                    break;
                case SiteType.PNA:
                    ret = Strings.WIForms_PNASiteTypeDescription;
                    break;
            }

            return ret;
        }
    }
}
