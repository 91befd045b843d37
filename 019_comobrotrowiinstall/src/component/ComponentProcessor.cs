using System;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.site;

namespace com.obrotro.wi.install.component
{
	/// <summary>
	/// Base of the processors of one site component (PNA, WI, DAC): what a site processor runs
	/// for a site definition of type create, change, modify or remove.
	/// NOTE (issue 5): only the members' shape is here so that the tool builds; the site
	/// operations themselves (issue 6) are not written yet and report an internal error.
	/// </summary>
	public abstract class ComponentProcessor
	{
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
			throw notWritten("getInitialRequestTimeout");
		}

		public virtual java.util.List getConfigFiles(String path)
		{
			throw notWritten("getConfigFiles");
		}

		public virtual java.util.List getExtensionsForAspNetMapping()
		{
			throw notWritten("getExtensionsForAspNetMapping");
		}

		public virtual void process(ActionEnvironment actEnv, SiteProcessor siteProcessor)
		{
			throw notWritten("process");
		}

		public virtual void processCreate(ActionEnvironment actEnv, IISLocation destLoc)
		{
			throw notWritten("processCreate");
		}

		public virtual void processChange(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			throw notWritten("processChange");
		}

		public virtual void processReinstall(ActionEnvironment actEnv, IISLocation currentLoc, IISLocation destLoc)
		{
			throw notWritten("processReinstall");
		}

		public virtual void processRemove(ActionEnvironment actEnv, IISLocation currentLoc)
		{
			throw notWritten("processRemove");
		}

		public virtual void removeSiteFromIIS(IISLocation loc)
		{
			throw notWritten("removeSiteFromIIS");
		}

		public virtual void setConfigBackupLocation(SiteDefinition siteDef, String backupLocation)
		{
			throw notWritten("setConfigBackupLocation");
		}

		public virtual void setDummyConfigBackupLocation(SiteDefinition siteDef, String siteCurrentPath)
		{
			throw notWritten("setDummyConfigBackupLocation");
		}

		public virtual void makeWebApp(ActionEnvironment actEnv, IISLocation loc, String path, bool isolated)
		{
			throw notWritten("makeWebApp");
		}

		public virtual void makeCommonVirtualDir(IISLocation loc, String vdirName, String commonDirName)
		{
			throw notWritten("makeCommonVirtualDir");
		}

		public virtual void makeMobileRedirect(IISLocation loc)
		{
			throw notWritten("makeMobileRedirect");
		}

		public virtual void setNoRemoteAccess(String type, IISLocation loc)
		{
			throw notWritten("setNoRemoteAccess");
		}

		public virtual void setCertificateLoginSSLFlags(IISObject obj)
		{
			throw notWritten("setCertificateLoginSSLFlags");
		}

		public virtual void addHTTPErrorHandlers(IISObject obj, Object[] errorPages)
		{
			throw notWritten("addHTTPErrorHandlers");
		}

		public virtual void customizeBootstrapConf(ActionEnvironment actEnv, String sitePath)
		{
			throw notWritten("customizeBootstrapConf");
		}

		public virtual void customizeWebInterfaceConf(ActionEnvironment actEnv, String sitePath)
		{
			throw notWritten("customizeWebInterfaceConf");
		}

		public virtual void customizeWebConfig(String sitePath)
		{
			throw notWritten("customizeWebConfig");
		}

		public virtual void localizeHtml(ActionEnvironment actEnv, String sitePath)
		{
			throw notWritten("localizeHtml");
		}

		public virtual void localizeHtmlFile(ActionEnvironment actEnv, String sourcePath, String targetPath)
		{
			throw notWritten("localizeHtmlFile");
		}

		protected static SiteLibException notWritten(String member)
		{
			return new SiteLibException(SiteLibException.INTERNAL_ERROR, "ComponentProcessor." + member, "site operations are not available yet");
		}
	}
}
