using System;
using System.IO;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.config;
using com.obrotro.wi.install.file;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.site;
using File = System.IO.File;

namespace com.obrotro.wi.install.component
{
	/// <summary>
	/// Base of the processors of one site component (PNA, WI, DAC). For a site definition of type
	/// create ("c"), change ("n"), modify ("m") or remove ("r") it makes or takes down the site:
	/// its files, copied from the folder named after the component's field prefix in the common
	/// files location and then customized; its IIS web application with virtual directories,
	/// ASP.NET mappings and error handlers; and its registry entry. A repair or a move keeps the
	/// site's configuration files.
	/// </summary>
	public abstract class ComponentProcessor
	{
		/// <summary>
		/// Given in milliseconds: 60000 ms is 60 seconds.
		/// </summary>
		private const int DEFAULT_REQUEST_TIMEOUT = 60000;
		private const String DEFAULT_SUFFIX = ".default";
		private const String WEB_CONFIG_FILE = "web.config";
		private const String HTML_DIRECTORY = "html";
		private const String MOBILE_REDIRECT_PATH = "m";
		private const String PROP_PATH = "Path";
		private const String PROP_ACCESS_FLAGS = "AccessFlags";
		private const String PROP_HTTP_ERRORS = "HttpErrors";

		/* IIS metabase values: read and script access; no remote read, write, execute or script
		 * access; SSL with a client certificate negotiated and required; pooled application. */
		private const int ACCESS_READ_SCRIPT = 0x201;
		private const int ACCESS_NO_REMOTE = 0x7400;
		private const int ACCESS_SSL_REQUIRE_CERT = 0x68;
		private const int APP_POOLED = 2;
		private const int APP_POOL_IDENTITY = 4;

		public abstract String getFieldPrefix();

		public abstract String getSiteDefType();

		public abstract SiteDefinition getSiteDef();

		public abstract String getEventSourceName();

		public abstract String getInitialRequestUrl(IISLocation siteLoc);

		public abstract void createEmptyDirectories(String sitePath);

		public abstract void customizeConfigFiles(ActionEnvironment actEnv, String sitePath);

		public abstract void populateSiteDefForReinstall(SiteDefinition siteDef);

		public abstract void setupSiteInIIS(ActionEnvironment actEnv, IISLocation loc, String path, bool install);

		public virtual int getInitialRequestTimeout()
		{
			return DEFAULT_REQUEST_TIMEOUT;
		}

		/// <summary>
		/// The site's configuration files that a repair, move or backup keeps: conf\bootstrap.conf
		/// and conf\WebInterface.conf, where they exist.
		/// </summary>
		public virtual java.util.List getConfigFiles(String path)
		{
			java.util.List configFiles = new java.util.ArrayList();
			String confPath = path + "\\" + InstallConstants.SITE_CONF_DIRECTORY + "\\";
			String[] names = new String[] { InstallConstants.BOOTSTRAP_CONF_FILE, InstallConstants.WEBINTERFACE_CONF_FILE };
			for (int i = 0; i < names.Length; i++)
			{
				java.io.File confFile = new java.io.File(confPath + names[i]);
				if (confFile.isFile())
				{
					configFiles.add(confFile);
				}
			}
			return configFiles;
		}

		/// <summary>
		/// The extensions that the site maps to ASP.NET besides those IIS maps already; the
		/// components add theirs.
		/// </summary>
		public virtual java.util.List getExtensionsForAspNetMapping()
		{
			return new java.util.ArrayList();
		}

		//
		// Site operations
		//

		/// <summary>
		/// Create makes the site at its destination; remove takes down the current site; modify
		/// repairs it in place; change moves it when the destination differs and otherwise applies
		/// the changed settings to it.
		/// </summary>
		public virtual void process(ActionEnvironment actEnv, SiteProcessor siteProcessor)
		{
			IISLocation currentLoc = (IISLocation) getSiteDef().get(getFieldPrefix() + SiteDefinition.FIELDSF_CURRENT);
			IISLocation destLoc = (IISLocation) getSiteDef().get(getFieldPrefix() + SiteDefinition.FIELDSF_DEST);
			String type = getSiteDefType();
			Logger.getLogger().log(this, "Processing " + getFieldPrefix() + " site, operation " + type + ": current " + currentLoc + ", destination " + destLoc, MessageSeverity.INFO);

			if (OptionFactory.FLAG_CREATE.Equals(type))
			{
				try
				{
					processCreate(actEnv, destLoc);
				}
				catch (SiteLibException)
				{
					rollBackCreate(actEnv, destLoc);
					throw;
				}
			}
			else if (OptionFactory.FLAG_REMOVE.Equals(type))
			{
				processRemove(actEnv, currentLoc);
			}
			else if (OptionFactory.FLAG_MODIFY.Equals(type))
			{
				processReinstall(actEnv, currentLoc, currentLoc);
			}
			else if (destLoc != null && !destLoc.Equals(currentLoc))
			{
				processReinstall(actEnv, currentLoc, destLoc);
			}
			else
			{
				processChange(actEnv, currentLoc, currentLoc);
			}
		}

		/// <summary>
		/// Takes down what a failed create made; when that fails too, the user is warned.
		/// </summary>
		private void rollBackCreate(ActionEnvironment actEnv, IISLocation destLoc)
		{
			try
			{
				removeSite(actEnv, destLoc);
			}
			catch (Exception e)
			{
				Logger.getLogger().log(this, "Rollback of " + destLoc + " failed: " + e.Message, MessageSeverity.WARNING);
				Warner.getWarner().warn(actEnv, Warner.ROLLBACK_FAILED);
			}
		}

		public virtual void processCreate(ActionEnvironment actEnv, IISLocation destLoc)
		{
			createSite(actEnv, destLoc, IISUtil.getWebappFSPath(destLoc));
		}

		/// <summary>
		/// Writes the changed farm and Access Gateway settings into the site's WebInterface.conf (a
		/// given password prompt into its bootstrap.conf too) and applies the default-site choice
		/// again.
		/// </summary>
		public virtual void processChange(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			String sitePath = IISUtil.getWebappFSPath(currentLoc);
			String confDir = sitePath + "\\" + InstallConstants.SITE_CONF_DIRECTORY + "\\";
			String confFile = confDir + InstallConstants.WEBINTERFACE_CONF_FILE;
			String bootstrapFile = confDir + InstallConstants.BOOTSTRAP_CONF_FILE;
			if (getSiteDef().siteDefMap.get(SiteDefinition.FIELD_AG_PROMPT_PASSWORD) != null && File.Exists(bootstrapFile))
			{
				BootstrapConfiguration bootstrap = new BootstrapConfiguration(bootstrapFile);
				bootstrap.setPropertyValue(BootstrapConfiguration.PROP_AG_PROMPT_PASSWORD, ((AuthPoint) getSiteDef().get(SiteDefinition.FIELD_AUTH_POINT)).getAGPromptPassword());
				BootstrapConfUpgrade.writeBootstrapConf(bootstrap, bootstrapFile, confDir + InstallConstants.BOOTSTRAP_CONF_DEFAULT_FILE, false);
			}
			if (File.Exists(confFile))
			{
				WIConfiguration config = new WIConfiguration(confFile);
				if (setConfigValues(config, false))
				{
					config.writeConfiguration(confDir + InstallConstants.WEBINTERFACE_CONF_DEFAULT_FILE, confFile);
				}
			}
			setupSiteInIIS(actEnv, destLoc, sitePath, false);
		}

		/// <summary>
		/// Makes the site again at the destination with the current site's configuration. In place
		/// (a repair) the configuration is backed up first, the site removed and made anew in its
		/// folder; for a move the new site reads the configuration from the current one, which is
		/// removed afterwards.
		/// </summary>
		public virtual void processReinstall(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			populateSiteDefForReinstall(getSiteDef());
			String currentPath = IISUtil.getWebappFSPath(currentLoc);
			if (currentLoc.Equals(destLoc))
			{
				String backupLocation = Util.generateUniqueFilename(Path.GetTempPath() + "\\" + getFieldPrefix(), "");
				Directory.CreateDirectory(backupLocation);
				saveConfigFiles(currentPath, backupLocation);
				setConfigBackupLocation(getSiteDef(), backupLocation);
				removeSite(actEnv, currentLoc);
				createSite(actEnv, destLoc, currentPath);
				try
				{
					Directory.Delete(backupLocation, true);
				}
				catch (Exception e)
				{
					Logger.getLogger().log(this, "Could not delete configuration backup " + backupLocation + ": " + e.Message, MessageSeverity.WARNING);
				}
			}
			else
			{
				setDummyConfigBackupLocation(getSiteDef(), currentPath);
				createSite(actEnv, destLoc, IISUtil.getWebappFSPath(destLoc));
				removeSite(actEnv, currentLoc);
			}
		}

		public virtual void processRemove(ActionEnvironment actEnv, IISLocation currentLoc)
		{
			removeSite(actEnv, currentLoc);
		}

		private void createSite(ActionEnvironment actEnv, IISLocation loc, String sitePath)
		{
			Logger.getLogger().log(this, "Creating " + getFieldPrefix() + " site " + loc + " in " + sitePath, MessageSeverity.INFO);

			copySiteFiles(sitePath);
			createEmptyDirectories(sitePath);
			copyClientCD(actEnv);
			customizeConfigFiles(actEnv, sitePath);

			// The site is registered before IIS is set up: making it the default site needs the
			// registry entry.
			RegisteredSite.createSite(loc, getFieldPrefix());
			setupSiteInIIS(actEnv, loc, sitePath, true);
			IISUtil.addAspNetHandlerMappings(loc, getExtensionsForAspNetMapping());

			requestInitialPage(loc);
		}

		/// <summary>
		/// Backs up the configuration when the definition names a backup folder, then takes the
		/// site out of IIS, the registry and the file system. A location with no web application
		/// has no files of its own to delete.
		/// </summary>
		private void removeSite(ActionEnvironment actEnv, IISLocation loc)
		{
			Logger.getLogger().log(this, "Removing " + getFieldPrefix() + " site " + loc, MessageSeverity.INFO);
			String sitePath = IISObject.get(loc).exists() ? IISUtil.getWebappFSPath(loc) : null;

			String backupLocation = getSiteDef().getString(getFieldPrefix() + SiteDefinition.FIELDSF_BACKUP_CONF_PATH);
			if (backupLocation != null && sitePath != null)
			{
				saveConfigFiles(sitePath, backupLocation);
			}

			// The registry entry goes last: removing the default document reads it.
			removeSiteFromIIS(loc);
			RegisteredSite site = RegistryUtil.getRegisteredSite(loc);
			if (site != null)
			{
				site.remove();
			}

			if (sitePath != null && Directory.Exists(sitePath))
			{
				try
				{
					CSUtil.ensureNoReadOnlyFiles(sitePath);
					Directory.Delete(sitePath, true);
				}
				catch (Exception e)
				{
					Logger.getLogger().log(this, "Could not delete " + sitePath + ": " + e.Message, MessageSeverity.WARNING);
					Warner.getWarner().warn(actEnv, Warner.SITE_FILES_DELETE_FAILED);
				}
			}
		}

		public virtual void removeSiteFromIIS(IISLocation loc)
		{
			IISObject webApp = IISObject.get(loc);
			if (webApp.exists())
			{
				webApp.delete();
			}
		}

		public virtual void setConfigBackupLocation(SiteDefinition siteDef, String backupLocation)
		{
			setOldConfPaths(siteDef, backupLocation);
		}

		/// <summary>
		/// With no real backup, the conf folder of the current site is where the configuration is
		/// read from.
		/// </summary>
		public virtual void setDummyConfigBackupLocation(SiteDefinition siteDef, String siteCurrentPath)
		{
			setOldConfPaths(siteDef, siteCurrentPath + "\\" + InstallConstants.SITE_CONF_DIRECTORY);
		}

		private void setOldConfPaths(SiteDefinition siteDef, String location)
		{
			if (siteDef.get(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_CONF_PATH) == null)
			{
				siteDef.put(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_CONF_PATH, location);
			}
			if (siteDef.get(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_BOOTSTRAP_CONF_PATH) == null)
			{
				siteDef.put(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_BOOTSTRAP_CONF_PATH, location);
			}
		}

		private void saveConfigFiles(String sitePath, String backupLocation)
		{
			java.util.Iterator files = getConfigFiles(sitePath).iterator();
			while (files.hasNext())
			{
				java.io.File configFile = (java.io.File) files.next();
				try
				{
					Util.copyFile(configFile, new java.io.File(backupLocation, configFile.getName()));
				}
				catch (java.io.IOException e)
				{
					Logger.getLogger().log(this, e.getMessage(), MessageSeverity.ERROR);
					throw new SiteLibException(SiteLibException.CONF_BACKUP_FAILED, sitePath);
				}
			}
		}

		//
		// Site files
		//

		/// <summary>
		/// Copies the component's site files from the common files location over the site folder.
		/// </summary>
		private void copySiteFiles(String sitePath)
		{
			String commonFiles = RegistryUtil.getCommonFilesLocation();
			String source = commonFiles + "\\" + getFieldPrefix();
			if (commonFiles == null || !Directory.Exists(source))
			{
				throw new SiteLibException(SiteLibException.IO_ERROR, "No site files at " + source);
			}
			copyTree(source, sitePath);
		}

		/// <summary>
		/// Copies the client CD given with -e into the common Clients folder, which the sites'
		/// Clients virtual directory serves.
		/// </summary>
		private void copyClientCD(ActionEnvironment actEnv)
		{
			String clientCD = actEnv.getClientCDSrcPath();
			if (clientCD != null)
			{
				copyTree(clientCD, RegistryUtil.getCommonFilesLocation() + "\\" + InstallConstants.CLIENTS_DIRECTORY);
			}
		}

		private void copyTree(String source, String target)
		{
			try
			{
				String root = Path.GetFullPath(source);
				Directory.CreateDirectory(target);
				foreach (String dir in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
				{
					Directory.CreateDirectory(target + "\\" + dir.Substring(root.Length + 1));
				}
				foreach (String file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
				{
					File.Copy(file, target + "\\" + file.Substring(root.Length + 1), true);
				}
			}
			catch (Exception e)
			{
				throw new SiteLibException(SiteLibException.IO_ERROR, e.Message);
			}
		}

		/// <summary>
		/// Writes conf\bootstrap.conf from its template: from the old bootstrap file when the
		/// definition names one (a repair, move or upgrade), otherwise from the definition. The
		/// SiteIDRoot is always that of the site's (new) location.
		/// </summary>
		public virtual void customizeBootstrapConf(ActionEnvironment actEnv, String sitePath)
		{
			String confDir = sitePath + "\\" + InstallConstants.SITE_CONF_DIRECTORY + "\\";
			String oldConfDir = getSiteDef().getString(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_BOOTSTRAP_CONF_PATH);
			String oldConf = oldConfDir + "\\" + InstallConstants.BOOTSTRAP_CONF_FILE;
			IISLocation loc = (IISLocation) (getSiteDef().get(getFieldPrefix() + SiteDefinition.FIELDSF_DEST) ?? getSiteDef().get(getFieldPrefix() + SiteDefinition.FIELDSF_CURRENT));
			BootstrapConfiguration config;
			if (oldConfDir != null && new java.io.File(oldConf).isFile())
			{
				config = new BootstrapConfiguration(oldConf);
			}
			else
			{
				config = new BootstrapConfiguration();
				String configLocation = getSiteDef().getString(SiteDefinition.FIELD_CONFIG);
				AuthPoint authPoint = (AuthPoint) getSiteDef().get(SiteDefinition.FIELD_AUTH_POINT);
				config.setPropertyValue(BootstrapConfiguration.PROP_CONFIGURATION_LOCATION, configLocation != null ? configLocation : InstallConstants.WEBINTERFACE_CONF_FILE);
				config.setPropertyValue(BootstrapConfiguration.PROP_SITE_NAME, getSiteDef().getString(SiteDefinition.FIELD_SITE_NAME));
				config.setPropertyValue(BootstrapConfiguration.PROP_DEFAULT_LOCALE, actEnv.getCurrentCulture().Name);
				config.setPropertyValue(BootstrapConfiguration.PROP_AUTHENTICATION_POINT, authPoint.getAuthPointType());
				if (AuthPoint.IsAccessGateway(getSiteDef().siteDefMap))
				{
					config.setPropertyValue(BootstrapConfiguration.PROP_AG_PROMPT_PASSWORD, authPoint.getAGPromptPassword());
					config.setPropertyValue(BootstrapConfiguration.PROP_AG_AUTH_SVC_URL, getSiteDef().getString(SiteDefinition.FIELD_AG_AUTH_SVC_URL) ?? getSiteDef().getString(SiteDefinition.FIELD_AGE_URL));
				}
			}
			config.setPropertyValue(BootstrapConfiguration.PROP_SITE_ID_ROOT, "/LM/W3SVC/" + loc.getSite() + "/ROOT" + loc.getPath());
			BootstrapConfUpgrade.writeBootstrapConf(config, confDir + InstallConstants.BOOTSTRAP_CONF_FILE,
				confDir + InstallConstants.BOOTSTRAP_CONF_DEFAULT_FILE, getSiteDef().isUpgrade());
		}

		/// <summary>
		/// Writes conf\WebInterface.conf: the old file as it is for a repair or move, upgraded for an
		/// upgrade, or the template's settings with those of the definition for a new site.
		/// </summary>
		public virtual void customizeWebInterfaceConf(ActionEnvironment actEnv, String sitePath)
		{
			String confDir = sitePath + "\\" + InstallConstants.SITE_CONF_DIRECTORY + "\\";
			String template = confDir + InstallConstants.WEBINTERFACE_CONF_DEFAULT_FILE;
			String target = confDir + InstallConstants.WEBINTERFACE_CONF_FILE;
			String oldConfDir = getSiteDef().getString(getFieldPrefix() + SiteDefinition.FIELDSF_OLD_CONF_PATH);
			String oldConf = oldConfDir + "\\" + InstallConstants.WEBINTERFACE_CONF_FILE;
			if (oldConfDir != null && new java.io.File(oldConf).isFile())
			{
				if (getSiteDef().isUpgrade())
				{
					WIConfUpgrade.upgradeWIConf(new WIConfiguration(oldConf)).writeConfiguration(template, target);
				}
				else
				{
					try
					{
						Util.copyFile(oldConf, target);
					}
					catch (java.io.IOException e)
					{
						throw new SiteLibException(SiteLibException.CONF_COPY_FAILED, oldConf, target, e.getMessage());
					}
				}
			}
			else
			{
				WIConfiguration config = new WIConfiguration(template);
				setConfigValues(config, true);
				config.writeConfiguration(template, target);
			}
		}

		/// <summary>
		/// Sets the farm, authentication point and access method settings of the definition. With
		/// defaults, every setting gets a value (a new site); without, only those that the command
		/// line gave are set (a change). Returns whether anything was set.
		/// </summary>
		private bool setConfigValues(WIConfiguration config, bool withDefaults)
		{
			SiteDefinition siteDef = getSiteDef();
			java.util.Map given = siteDef.siteDefMap;
			bool changed = false;

			ServiceSource xmlService = (ServiceSource) (withDefaults ? siteDef.get(SiteDefinition.FIELD_XML_SERVICE) : given.get(SiteDefinition.FIELD_XML_SERVICE));
			if (xmlService != null)
			{
				String farmName = siteDef.getString(SiteDefinition.FIELD_FARM_NAME);
				String farm = String.Join(",", (String[]) xmlService.getServices().toArray(new String[0]))
					+ ",Name:" + farmName + ",XMLPort:" + xmlService.getServicePort() + ",Transport:" + xmlService.getTransportType()
					+ ",SSLRelayPort:" + xmlService.getSslRelayPort();
				config.setPropertyValue("Farm1", farm);
				changed = true;
			}

			String ageUrl = (String) given.get(SiteDefinition.FIELD_AGE_URL);
			if (ageUrl == null && withDefaults)
			{
				ageUrl = (String) given.get(SiteDefinition.FIELD_AG_AUTH_SVC_URL);
			}
			if (ageUrl != null)
			{
				config.setPropertyValue(WIConfiguration.PROP_AGE_WEB_SVC_URL, ageUrl);
				changed = true;
			}

			AuthPoint authPoint = (AuthPoint) siteDef.get(SiteDefinition.FIELD_AUTH_POINT);
			// A new Access Gateway site gets both settings; a change only those the command line gave.
			bool newAG = AuthPoint.IsAccessGateway(given);
			if (withDefaults ? newAG : given.get(SiteDefinition.FIELD_AG_PROMPT_PASSWORD) != null)
			{
				config.setPropertyValue(WIConfiguration.PROP_AGE_PROMPT_PASSWORD, authPoint.getAGPromptPassword());
				changed = true;
			}
			if (withDefaults ? newAG : given.get(SiteDefinition.FIELD_AG_AUTHENTICATION_METHOD) != null)
			{
				config.setPropertyValue(WIConfiguration.PROP_AG_AUTHENTICATION_METHOD, authPoint.getAGAuthenticationMethod());
				changed = true;
			}

			if (withDefaults)
			{
				config.setPropertyValue(WIConfiguration.PROP_AUTHPOINT, authPoint.getAuthPointType());
				java.util.List methods = (java.util.List) siteDef.get(SiteDefinition.FIELD_APP_ACCESS_METHODS);
				config.setPropertyValue(WIConfiguration.PROP_APP_ACCESS_METHODS, String.Join(",", (String[]) methods.toArray(new String[0])));
				String passwordChange = siteDef.getString(SiteDefinition.ALLOW_USER_PASSWORD_CHANGE);
				if (passwordChange != null)
				{
					config.setPropertyValue(SiteDefinition.ALLOW_USER_PASSWORD_CHANGE, passwordChange);
				}
				changed = true;
			}
			return changed;
		}

		/// <summary>
		/// Writes web.config from its template, naming the component's event source.
		/// </summary>
		public virtual void customizeWebConfig(String sitePath)
		{
			String target = sitePath + "\\" + WEB_CONFIG_FILE;
			customizeFile(target + DEFAULT_SUFFIX, target, new TokenSubstitution("[EVENT_SOURCE_NAME]", getEventSourceName()));
		}

		/// <summary>
		/// Localizes the pages of the site's html folder in place.
		/// </summary>
		public virtual void localizeHtml(ActionEnvironment actEnv, String sitePath)
		{
			String htmlDir = sitePath + "\\" + HTML_DIRECTORY;
			if (Directory.Exists(htmlDir))
			{
				foreach (String page in Directory.GetFiles(htmlDir, "*.htm*"))
				{
					localizeHtmlFile(actEnv, page, page);
				}
			}
		}

		/// <summary>
		/// Writes the page with the HTML tokens of the current culture replaced by their texts.
		/// </summary>
		public virtual void localizeHtmlFile(ActionEnvironment actEnv, String sourcePath, String targetPath)
		{
			HtmlTokenSubstitution tokens;
			try
			{
				tokens = new HtmlTokenSubstitution(actEnv.getCurrentCulture());
			}
			catch (java.io.IOException e)
			{
				throw new SiteLibException(SiteLibException.CUSTOMIZATION_FAILED, e.getMessage());
			}
			customizeFile(sourcePath, targetPath, tokens);
		}

		private void customizeFile(String sourcePath, String targetPath, FileCustomization customization)
		{
			try
			{
				new FileCustomizer(sourcePath, targetPath, ConfFile.DEFAULT_ENCODING, ConfFile.DEFAULT_ENCODING, new FileCustomization[] { customization }).customize();
			}
			catch (java.io.IOException e)
			{
				throw new SiteLibException(SiteLibException.CUSTOMIZATION_FAILED, targetPath + ": " + e.getMessage());
			}
		}

		//
		// IIS
		//

		/// <summary>
		/// Makes the site's folder a web application; an isolated one runs in the product's own
		/// application pool, made when missing.
		/// </summary>
		public virtual void makeWebApp(ActionEnvironment actEnv, IISLocation loc, String path, bool isolated)
		{
			Logger.getLogger().log(this, "Creating web application " + loc + " at " + path, MessageSeverity.INFO);
			IISObject webApp = IISObject.get("IIsWebVirtualDir", loc);
			webApp.setPropertyValue(PROP_PATH, path);
			webApp.setPropertyValue("AppRoot", "/LM/W3SVC/" + loc.getSite() + "/ROOT" + loc.getPath());
			webApp.setPropertyValue("AppFriendlyName", loc.getLeafName());
			webApp.setPropertyValue(PROP_ACCESS_FLAGS, ACCESS_READ_SCRIPT);
			if (isolated)
			{
				IISAppPool appPool = IISAppPool.getAppPoolObj(InstallConstants.WI_APP_POOL);
				if (!appPool.exists())
				{
					new IISObject(appPool.getADSPath(), "IIsApplicationPool").setPropertyValue("AppPoolIdentityType", APP_POOL_IDENTITY);
					if (IISUtil.getIISMajorVersion() >= 7 && IISUtil.is32BitAspDotNetInstalled())
					{
						IIS7Util.setAppPoolAs32bit(InstallConstants.WI_APP_POOL);
					}
				}
				webApp.setPropertyValue("AppIsolated", APP_POOLED);
				webApp.setPropertyValue("AppPoolId", InstallConstants.WI_APP_POOL);
			}
			IISUtil.removeUnsafeHttpHeaders(loc);
		}

		/// <summary>
		/// A virtual directory of the site (e.g. "Clients") that serves the folder of that name in
		/// the common files location, shared by all sites.
		/// </summary>
		public virtual void makeCommonVirtualDir(IISLocation loc, String vdirName, String commonDirName)
		{
			String commonPath = RegistryUtil.getCommonFilesLocation() + "\\" + vdirName;
			Logger.getLogger().log(this, "Creating virtual directory " + vdirName + " (" + commonDirName + ") at " + commonPath, MessageSeverity.INFO);
			IISObject vdir = IISObject.get("IIsWebVirtualDir", new IISLocation(loc, vdirName.Replace('\\', '/')));
			vdir.setPropertyValue(PROP_PATH, commonPath);
			vdir.setPropertyValue(PROP_ACCESS_FLAGS, ACCESS_READ_SCRIPT);
		}

		/// <summary>
		/// The short path "m" of the site redirects mobile user agents to the site.
		/// </summary>
		public virtual void makeMobileRedirect(IISLocation loc)
		{
			IISObject redirect = IISObject.get("IIsWebDirectory", new IISLocation(loc, MOBILE_REDIRECT_PATH));
			redirect.setPropertyValue("HttpRedirect", loc.getURLPath() + "/, EXACT_DESTINATION");
		}

		/// <summary>
		/// The object serves only requests from this machine.
		/// </summary>
		public virtual void setNoRemoteAccess(String type, IISLocation loc)
		{
			IISObject.get(type, loc).setPropertyValue(PROP_ACCESS_FLAGS, ACCESS_READ_SCRIPT | ACCESS_NO_REMOTE);
		}

		/// <summary>
		/// The object needs SSL with a client certificate, for certificate (smart card) logon.
		/// </summary>
		public virtual void setCertificateLoginSSLFlags(IISObject obj)
		{
			obj.setPropertyValue("AccessSSLFlags", ACCESS_SSL_REQUIRE_CERT);
		}

		/// <summary>
		/// Adds error handlers given as "code,subcode,type,target"; each replaces the object's
		/// handler of the same code and subcode.
		/// </summary>
		public virtual void addHTTPErrorHandlers(IISObject obj, Object[] errorPages)
		{
			Object[] current;
			try
			{
				current = obj.getArrayPropertyValue(PROP_HTTP_ERRORS);
			}
			catch (SiteLibException)
			{
				current = new Object[0];
			}
			java.util.List handlers = new java.util.ArrayList();
			for (int i = 0; i < current.Length; i++)
			{
				String handler = current[i].ToString();
				bool replaced = false;
				for (int j = 0; j < errorPages.Length; j++)
				{
					String page = errorPages[j].ToString();
					String codes = page.Substring(0, page.IndexOf(',', page.IndexOf(',') + 1) + 1);
					replaced |= handler.StartsWith(codes, StringComparison.Ordinal);
				}
				if (!replaced)
				{
					handlers.add(handler);
				}
			}
			for (int j = 0; j < errorPages.Length; j++)
			{
				handlers.add(errorPages[j]);
			}
			obj.setArrayPropertyValue(PROP_HTTP_ERRORS, handlers.toArray());
		}

		/// <summary>
		/// Requests the site's first page so that ASP.NET compiles it; a failure is only logged.
		/// </summary>
		private void requestInitialPage(IISLocation loc)
		{
			String url = null;
			try
			{
				url = getInitialRequestUrl(loc);
				System.Net.WebRequest request = System.Net.WebRequest.Create(url);
				request.Timeout = getInitialRequestTimeout();
				request.GetResponse().Close();
			}
			catch (Exception e)
			{
				Logger.getLogger().log(this, "Initial request to " + url + " failed: " + e.Message, MessageSeverity.WARNING);
			}
		}
	}
}
