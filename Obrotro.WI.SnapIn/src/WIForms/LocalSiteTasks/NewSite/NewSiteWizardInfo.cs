/*
 * Holds the data collected by the new-site wizard, extending SiteCreationInfo with the candidate
 * IIS sites, a login URL, a site name, a configure-now flag and the resulting local site. Every
 * member except SuggestedADFSReturnURL is a plain field-backed property with no checks.
 */
using ConfigManagement = Obrotro.WI.ConfigManagement;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// Container to hold information being collected in the wizard.
    /// </summary>
    internal class NewSiteWizardInfo : ConfigManagement.SiteCreationInfo
    {
        #region Constructor
        public NewSiteWizardInfo()
        {
            // Nothing to do here
        }
        #endregion

        #region Properties

        /// <summary>
        /// The array reference is stored and returned as given, so changes made through it affect
        /// the array held here.
        /// </summary>
        internal ConfigManagement.IISSite[] IISSites
		{
			get
			{
				return m_IISSites;
			}
			set
			{
				m_IISSites = value;
			}
		}

        public string LoginURL
        {
            get
            {
                return m_LoginURL;
            }
            set
            {
                m_LoginURL = value;
            }
        }

        public string SiteName
        {
            get
            {
                return m_SiteName;
            }
            set
            {
                m_SiteName = value;
            }
        }

        public string SuggestedADFSReturnURL
        {
            get
            {
                // TrimEnd removes every trailing slash, not just one; for example "a/b//" becomes
                // "a/b". A null LoginURL throws NullReferenceException here.
                return LoginURL.TrimEnd(new char[] { '/' });
            }
        }

        public bool ConfigureNow
        {
            get
            {
                return m_ConfigureNow;
            }
            set
            {
                m_ConfigureNow = value;
            }
        }

        public ConfigManagement.LocalSite Site
        {
            get
            {
                return m_LocalSite;
            }
            set
            {
                m_LocalSite = value;
            }
        }
        #endregion

        #region Private variables

        ConfigManagement.IISSite[] m_IISSites;
        string m_LoginURL;
        string m_SiteName;
        bool m_ConfigureNow;
        ConfigManagement.LocalSite m_LocalSite;
        #endregion

    }
}
