using System;
using System.Collections.Generic;
using System.Collections;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.ConfigManagement
{
    /// <summary>
    /// Our core central site-handling class.
    /// </summary>
    /// <note>
    /// This has never been qualified for multiple threads.
    /// </note>
    public class WIManagement
    {
        /// <summary>
        /// Signleton representation of an object of this type.
        /// </summary>
        private static WIManagement c_Instance = new WIManagement();

        /// <summary>
        /// The site manager used to talk to SiteMgr, or null if it could not be created.
        /// </summary>
        private LocalSiteManager m_SiteManager;

        /// <summary>
        /// The cached IIS web sites of this machine.
        /// </summary>
        private ArrayList m_iisWebSites;

        /// <summary>
        /// Gets the single instance of this type.
        /// </summary>
        public static WIManagement GetInstance()
        {
            return c_Instance;
        }

        private WIManagement()
        {
            try
            {
                // The site manager is created while the singleton is initialised statically. If
                // this fails, m_SiteManager stays null and the exception is swallowed here, not
                // thrown from GetInstance.
                SiteManager = new LocalSiteManager();
            }
            catch (LocalSiteManagerException ex)
            {
                //Record whether the site manager could not be created because access was denied.
                Inaccessible = ex.Error.ErrorCategory == LocalSiteManagerError.Category.ACCESS_DENIED;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // This unwraps a failure raised through reflection and applies the same
                // access-denied test.
                LocalSiteManagerException i = ex.InnerException as LocalSiteManagerException;
                if (i != null)
                {
                    Inaccessible = i.Error.ErrorCategory == LocalSiteManagerError.Category.ACCESS_DENIED;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The cached list of sites.
        /// </summary>
        private List<LocalSite> m_Sites = new List<LocalSite>();

        /// <summary>
        /// Retrieves all of the WI sites currently installed on the system by calling SiteMgr.exe and obtaining the results.
        /// Sites are retrievable after this by calling <see cref="Sites"/>.
        /// </summary>
        /// <note>
        /// Each call clears the site cache and fills it again.
        /// </note>
        public void FindSites()
        {
            // The cache is cleared before the lookup, so a failing GetWISites leaves it empty
            // rather than stale.
            m_Sites.Clear();

            if (m_SiteManager != null)
            {
                // the site manager is null when it failed to initialize.
                foreach (LocalSite LocalSite in m_SiteManager.GetWISites())
                {
                    m_Sites.Add(LocalSite);
                }
            }
        }

        /// <summary>
        /// Gets a copy of the list of sites. Currently, the returned objects are read-only, and 
        /// configuration management is handled through instances of <see cref="SiteCreationInfo"/>
        /// </summary>
        /// <value>An enumerable object containing <see cref="LocalSite"/> objects.</value>
        /// <example>
        /// foreach(LocalSite site in WIManagement.Sites)
        /// {
        ///     // ...
        /// }
        /// </example>
        public IList<LocalSite> Sites
        {
            // A copy is returned so that callers cannot change the cache; the LocalSite objects
            // themselves are shared.
            get { return new List<LocalSite>(m_Sites); }
        }

        /// <summary>
        /// Gets the local site manager installation.
        /// </summary>
        /// <example>
        /// <code>
        /// WIManagement today = WIManagement.GetInstance();
        /// today.SiteManager.GetIISSites();
        /// </code>
        /// </example>
        public LocalSiteManager SiteManager
        {
            get
            {
                return m_SiteManager;
            }
            set
            {
                m_SiteManager = value;
            }
        }

        /// <summary>
        /// Indicates that the site manager could not be created because access to it was denied.
        /// </summary>
        public bool Inaccessible
        {
            get;
            private set;
        }

        /// <summary>
        /// Retrieves and propulates a list of web sites installed on this machine.
        /// Throws a <see cref="LocalSiteManagerException"/> when there are no IIS sites.
        /// </summary>
        /// <returns>A list of the web sites installed on this computer.</returns>
        public IEnumerable WebSites
        {
            get
            {
                // cache to avoid expensive lookups
                if (m_iisWebSites == null)
                {
                    // A null site manager (initialisation failed) throws the site manager exception,
                    // as a failed lookup does. A failed lookup is
                    // not cached and is retried on the next access.
                    if (m_SiteManager == null)
                    {
                        throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
                    }
                    m_iisWebSites = new ArrayList(m_SiteManager.GetIISSites());
                }

                return m_iisWebSites;
            }
        }

        /// <summary>
        /// Creates the specified site.
        /// </summary>
        /// <param name="siteCreationInfo">The parameters to attempt creation with.</param>
        /// <param name="warnings">Any warnings that were output by site manager</param>
        public void CreateNewSite(SiteCreationInfo siteCreationInfo, out string warnings)
        {
            // siteCreationInfo is dereferenced without a null check; invalid information throws
            // before the site manager is consulted.
            if (!siteCreationInfo.Valid)
            {
                throw new ArgumentException("Site creation information is not valid");
            }

            // warnings must be assigned on every path; it stays null when there is no site
            // manager, and in that case the creation is skipped without an error.
            warnings = null;

            if (this.m_SiteManager != null)
            {
                this.m_SiteManager.CreateSite(siteCreationInfo, out warnings);
            }
        }

        /// <summary>
        /// Retrieve the full URL to the site within the IIS site that was provided.
        /// </summary>
        /// <param name="iisSite">The site within the current IIS server to search against.</param>
        /// <param name="sitePath">The site path to search for in the file system</param>
        /// <returns>The full URL including host and, if required port.</returns>
        public string SuggestFullURL(IISSite iisSite, string sitePath)
        {
            string fullUrl = null;

            if (m_SiteManager != null)
            {
                // This returns null when the site manager could not be created, so callers must
                // handle a null URL.
                fullUrl = m_SiteManager.SuggestFullURL(iisSite, sitePath);
            }

            return fullUrl;
        }
    }
}
