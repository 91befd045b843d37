/*
 * Reads and changes IIS configuration through a Microsoft.Web.Administration ServerManager. It
 * covers three areas: ADFS authentication settings for a site path, ASP.NET ISAPI handler mappings
 * for file extensions, and the 32-bit flag on an application pool. Each public method makes its
 * own ServerManager, works on the applicationHost configuration, commits if it writes, and
 * releases the manager in a finally block through disposeServerManager. Sites are looked up by
 * numeric ID through getIISSite. Configuration paths are built by joining the site name and the
 * IISLocation path.
 */
using System;
using System.IO;
using com.obrotro.wi.install.logging;
using Microsoft.Win32;
using Microsoft.Web.Administration;
using com.obrotro.wi.install.config;
using System.Collections;
using System.Runtime.InteropServices;
using java.util;

namespace com.obrotro.wi.install.iis
{
	public class IIS7Util
	{
		private const string SECTION_ADFS_AUTHENTICATION = "system.webServer/security/authentication/adfsAuthentication";
		private const string ITEM_RETURN_URL = "returnURL";
		private const string ITEM_COOKIE_PATH = "cookiePath";
		private const string ITEM_COOKIE_DOMAIN = "cookieDomain";
		private IIS7Util()
		{
		}
		/// <summary>
		/// Opens a ServerManager only for this lookup and disposes it afterwards. The private
		/// overload does the work so that setupADFS and getADFSWebAgentConfig can pass in the
		/// manager they already hold.
		/// </summary>
		public static string getADFSServiceURL()
		{
			ServerManager serverManager = new ServerManager();
			try
			{
				return getADFSServiceURL(serverManager);
			}
			finally
			{
				disposeServerManager(serverManager);
			}
		}
		/// <summary>
		/// Reads the fsUrl attribute of the system.applicationHost/adfs section. A COMException is
		/// swallowed and leaves serviceURL null. Any other exception is rethrown as
		/// IIS_SETUP_FAILED carrying only its message.
		/// </summary>
		private static string getADFSServiceURL(ServerManager serverManager)
		{
			string serviceURL = null;
			try
			{
				Configuration configuration = serverManager.GetApplicationHostConfiguration();
				ConfigurationSection section = configuration.GetSection("system.applicationHost/adfs");
				serviceURL = (string)section["fsUrl"];
			}
			catch (COMException)
			{
				// Ignore
			}
			catch (Exception exception)
			{
				throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, exception.Message, "", "");
			}
			// This is reached with null both when fsUrl has no value and after a swallowed
			// COMException. The throw sits outside the try, so it keeps its IIS_NO_ADFS code and
			// is not rewrapped as IIS_SETUP_FAILED.
			if (serviceURL == null)
			{
				throw new SiteLibException(SiteLibException.IIS_NO_ADFS);
			}
			return serviceURL;
		}
		
		/// <summary>
		/// The service URL is fetched first, so a host without the ADFS section throws IIS_NO_ADFS
		/// before anything is changed. Only IOException is rewrapped. SiteLibException from the
		/// lookups and NO_SSL_BINDING propagate unchanged, and because CommitChanges is the last
		/// step, nothing is saved when they are thrown.
		/// </summary>
		public static void  setupADFS(IISLocation siteLoc, ADFSWebAgentConfiguration adfsWebAgentConfig)
		{
			ServerManager serverManager = new ServerManager();
			try
			{
				Microsoft.Web.Administration.Configuration configuration = serverManager.GetApplicationHostConfiguration();
				string serviceURL = getADFSServiceURL(serverManager);
				Site iisSite = getIISSite(serverManager, siteLoc.getSite());
				BindingCollection bindings = iisSite.Bindings;
				IEnumerator bindingsEnumerator = bindings.GetEnumerator();
				bool httpsBindingExists = false;
				while (bindingsEnumerator.MoveNext())
				{
					Microsoft.Web.Administration.Binding binding = (Microsoft.Web.Administration.Binding) bindingsEnumerator.Current;
					// The protocol comparison ignores case, so "HTTPS" also counts. The scan stops
					// at the first https binding found.
					if (string.Equals(binding.Protocol, "https", StringComparison.OrdinalIgnoreCase))
					{
						// A site CAN have multiple bindings. In this case, it is sufficient to have one HTTPS binding
						httpsBindingExists = true;
						break;
					}
				}
				if (httpsBindingExists)
				{
					// The location path is the site name followed by the IISLocation path. For
					// example, site "Site1" with path "/wi" gives "Site1/wi". The same path is
					// used for the ADFS section below and in getADFSWebAgentConfig.
					ConfigurationSection configurationSection = configuration.GetSection("system.webServer/security/access", iisSite.Name + siteLoc.getPath());
					configurationSection["sslFlags"] = "Ssl";
				}
				else
				{
					// If IIS Site / WI Virtual Dir does not have a HTTPS binding, do not set sslFlags in the SSL Settings for WI Virtual Dir
					// If WI site does not have a SSL bindings, ADFS Authentication module panics and is unable to redirect to the ADFS Service Login Page
					// To prevent this side effect, WI prints error message asking the Administrator to configure a HTTPS binding for WI Site / WI Virtual Dir
					throw new SiteLibException(SiteLibException.NO_SSL_BINDING);
				}

				// Enable the ADFS Authentication Feature
				ConfigurationSection adfsAuthenticationSection = configuration.GetSection(SECTION_ADFS_AUTHENTICATION, iisSite.Name + siteLoc.getPath());
				// Values are stored as strings. The three settings are copied unchanged from the
				// given configuration object.
				adfsAuthenticationSection["enabled"] = "true";
				adfsAuthenticationSection[ITEM_RETURN_URL] = adfsWebAgentConfig.getReturnUrl();
				adfsAuthenticationSection[ITEM_COOKIE_PATH] = adfsWebAgentConfig.getCookiePath();
				adfsAuthenticationSection[ITEM_COOKIE_DOMAIN] = adfsWebAgentConfig.getCookieDomain();

				// A single commit saves both sslFlags and the ADFS section, so an exception
				// earlier in the try leaves the stored configuration untouched.
				serverManager.CommitChanges();
			}
			catch (IOException exception)
			{
				throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, exception.Message, "", "");
			}
			finally
			{
				disposeServerManager(serverManager);
			}
		}

        /// <summary>
        /// Reads back the same three attributes that setupADFS writes, from the same site-plus-path
        /// location, and adds the ADFS service URL. A missing ADFS service section surfaces as
        /// IIS_NO_ADFS. Only IOException is rewrapped.
        /// </summary>
        public static ADFSWebAgentConfiguration getADFSWebAgentConfig(IISLocation siteLoc)
        {
            ADFSWebAgentConfiguration adfsWebAgentConfig = new ADFSWebAgentConfiguration();
            ServerManager serverManager = new ServerManager();
            try
            {
                Microsoft.Web.Administration.Configuration configuration = serverManager.GetApplicationHostConfiguration();
                Site iisSite = getIISSite(serverManager, siteLoc.getSite());
                ConfigurationSection adfsAuthenticationSection = configuration.GetSection(SECTION_ADFS_AUTHENTICATION, iisSite.Name + siteLoc.getPath());
                adfsWebAgentConfig.setReturnUrl(adfsAuthenticationSection[ITEM_RETURN_URL].ToString());
                adfsWebAgentConfig.setCookiePath(adfsAuthenticationSection[ITEM_COOKIE_PATH].ToString());
                adfsWebAgentConfig.setCookieDomain(adfsAuthenticationSection[ITEM_COOKIE_DOMAIN].ToString());
                adfsWebAgentConfig.setServiceUrl(getADFSServiceURL(serverManager));
            }
            catch (IOException exception)
            {
                throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, exception.Message, "", "");
            }
            finally
            {
                disposeServerManager(serverManager);
            }
            return adfsWebAgentConfig;
        }

        /// <summary>
        /// Does a linear scan for the site whose Id equals siteId and stops at the first match.
        /// Returns null when the collection is null or no site has that ID. Any exception raised
        /// during enumeration becomes IIS_SETUP_FAILED.
        /// </summary>
        private static Site getIISSite(ServerManager serverManager, long siteId)
        {
            Site site = null;
            try
            {
                SiteCollection sites = serverManager.Sites;
                if (sites != null)
                {
                    IEnumerator siteListEnumerator = sites.GetEnumerator();
                    while (siteListEnumerator.MoveNext())
                    {
                        Site listItem = (Site)siteListEnumerator.Current;
                        if (listItem != null && listItem.Id == siteId)
                        {
                            site = listItem;
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, exception.Message, "", "");
            }
            return site;
        }
        /// <summary>
        /// Each extension is expected to start with a dot. For ".foo" the mapping is path "*.foo"
        /// and name "ObrotroWebInterfaceMapping-foo". An empty string makes Substring(1) throw.
        /// </summary>
        public static void addAspNetHandlerMappings(IISLocation loc, java.util.List extensions)
        {
            // Every exception in the try, including SiteLibException from getIISSite, is rethrown
            // as a new IIS_SETUP_FAILED that keeps only the message. Handlers are added for each
            // extension before the single commit, so a failure partway through saves none of them.
            ServerManager serverManager = new ServerManager();
            try
            {
                Microsoft.Web.Administration.Configuration configuration = serverManager.GetApplicationHostConfiguration();
                Site site = getIISSite(serverManager, loc.getSite());
                ConfigurationSection handlerMappingsSection = configuration.GetSection("system.webServer/handlers", site.Name + loc.getPath());
                ConfigurationElementCollection handlersCollection = handlerMappingsSection.GetCollection();
                java.util.Iterator eIter = extensions.iterator();
                while (eIter.hasNext())
                {
                    string s = (string)eIter.next();
                    com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(IIS7Util)), "Adding ASP.NET handler mappings for: " + s, MessageSeverity.INFO);
                    string path = "*" + s;
                    string name = "ObrotroWebInterfaceMapping-" + s.Substring(1);

                    // On an x64 platform each extension gets two entries. For ".foo" these are
                    // "ObrotroWebInterfaceMapping-foo-32" and "ObrotroWebInterfaceMapping-foo-64",
                    // both with path "*.foo". Other platforms get only the -32 entry.
                    addASPNETHandler(name, path, true, handlersCollection, serverManager);
                    if (Util.isX64Platform())
                    {
                        addASPNETHandler(name, path, false, handlersCollection, serverManager);
                    }
                }
                // Entries whose name already exists are skipped, so running this again adds
                // no duplicates.
                serverManager.CommitChanges();
            }
            catch (Exception e)
            {
                throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, e.Message, "", "");
            }
            finally
            {
                disposeServerManager(serverManager);
            }
        }
        /// <summary>
        /// The duplicate check compares the name with its -32 or -64 suffix against every entry in
        /// the collection, including entries added earlier in the same call. A new entry is
        /// inserted at index 0, ahead of existing entries that match the same path. Its
        /// preCondition limits it to classic-mode, runtime v2.0 pools of the matching bitness.
        /// </summary>
        private static void addASPNETHandler(string handlerName, string handlerPath, bool is32bit, ConfigurationElementCollection handlersCollection, ServerManager serverManager)
        {
            foreach (ConfigurationElement existing in handlersCollection)
            {
                if ((handlerName + (is32bit ? "-32" : "-64")).Equals(existing["name"]))
                {
                    return;
                }
            }
            ConfigurationElement handler = handlersCollection.CreateElement();
            handler.SetAttributeValue("name", handlerName + (is32bit ? "-32":"-64"));
            handler.SetAttributeValue("path", handlerPath);
            handler.SetAttributeValue("verb", "GET,HEAD,POST,DEBUG");
            handler.SetAttributeValue("modules", "IsapiModule");
            // This may be null when no server-level *.aspx mapping of the requested bitness is
            // found.
            handler.SetAttributeValue("scriptProcessor", getIIS7AspDotNetISAPIPath(is32bit, serverManager));
            handler.SetAttributeValue("preCondition", "classicMode,runtimeVersionv2.0," + ( is32bit ? "bitness32" : "bitness64"));
            handlersCollection.AddAt(0, handler);
        }
        /// <summary>
        /// Searches the server-level handlers section, without a location path, for the first
        /// *.aspx entry that has both scriptProcessor and preCondition. It returns that entry's
        /// scriptProcessor if preCondition contains the requested bitness. For example,
        /// "classicMode,runtimeVersionv2.0,bitness64" matches only when find32bit is false. Entries
        /// naming neither bitness are skipped. If nothing matches, the result is null.
        /// </summary>
        private static string getIIS7AspDotNetISAPIPath(bool find32bit, ServerManager manager)
        {
            Microsoft.Web.Administration.Configuration configuration = manager.GetApplicationHostConfiguration();
            ConfigurationSection handlerMappingsSection = configuration.GetSection("system.webServer/handlers");
            ConfigurationElementCollection handlersCollection = handlerMappingsSection.GetCollection();
            IEnumerator handlerEnumerator = handlersCollection.GetEnumerator();
            while (handlerEnumerator.MoveNext())
            {
                ConfigurationElement curr = (ConfigurationElement)handlerEnumerator.Current;
                if ("*.aspx".Equals(curr["path"]) && curr["scriptProcessor"] != null && curr["preCondition"] != null)
                {
                    string scriptProcessor = curr["scriptProcessor"].ToString();
                    if (curr["preCondition"].ToString().Contains("bitness32"))
                    {
                        if (find32bit)
                        {
                            return scriptProcessor;
                        }
                    }
                    if (curr["preCondition"].ToString().Contains("bitness64"))
                    {
                        if (!find32bit)
                        {
                            return scriptProcessor;
                        }
                    }

                }
            }
            return null;
        }
		/// <summary>
		/// Accepts null. Each method that creates a ServerManager calls this from its finally
		/// block, so the manager is released whether the work succeeds or throws.
		/// </summary>
		private static void  disposeServerManager(ServerManager manager)
		{
			if (manager != null)
			{
				if (manager is IDisposable)
				{
					IDisposable disposableObject = (IDisposable) manager;
					disposableObject.Dispose();
				}
			}
		}

        /// <summary>
        /// Does nothing unless the platform is x64. Otherwise it looks up the pool by name, sets
        /// enable32BitAppOnWin64, and commits at once.
        /// </summary>
        public static void setAppPoolAs32bit(System.String appPoolName)
        {
            if (Util.isX64Platform())
            {
                ServerManager serverManager = new ServerManager();
                try
                {
                    if (serverManager != null)
                    {
                        ApplicationPoolCollection appPools = serverManager.ApplicationPools;
                        if (appPools != null)
                        {
                             ApplicationPool appPool = appPools[appPoolName];
                             if (appPool != null)
                             {
                                    appPool.SetAttributeValue("enable32BitAppOnWin64", "true");
                                    serverManager.CommitChanges();
                                    com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(IIS7Util)), "Set the AppPool " + appPoolName + " as 32bit.", MessageSeverity.INFO);
                             }
                             else
                             {
                                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(IIS7Util)), "No AppPool called" + appPoolName, MessageSeverity.WARNING);
                                // The surrounding catch takes this exception and throws a new
                                // IIS_SETUP_FAILED that carries the same message.
                                throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, "Switching app pool to 32 bit failed: No AppPool with the name " + appPoolName, "", "");
                             }
                        }
                    }
                }
                catch (Exception exception)
                {
                    throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, exception.Message, "", "");
                }
                finally
                {
                    disposeServerManager(serverManager);
                }
            }
        }
	}
}
