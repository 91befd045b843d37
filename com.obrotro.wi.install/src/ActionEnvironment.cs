/*
 * Holds the shared state for one install run: factories, parsed options, site processors,
 * progress, interactive and command-line flags, the client CD path and the current UI culture. The
 * culture starts from the Language property of InstallLanguage.conf in the common files location,
 * or from the thread's culture when that cannot be read. It is then narrowed to a fixed list of
 * supported languages by walking up parent cultures. Localized text comes from the Strings
 * resource manager in the current culture, optionally formatted with parameters, and the reporters
 * and options use it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Security.Principal;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.file;
using com.obrotro.wi.install.cli;
using Resources;
using com.obrotro.wi.install.site;
using com.obrotro.wi.install.progress;
namespace com.obrotro.wi.install
{
	public class ActionEnvironment
	{
		/// <summary>
		/// The site definition factory is created with this environment before any culture is set.
		/// If neither the default culture nor any of its parents is supported, English is requested
		/// instead.
		/// </summary>
		public ActionEnvironment(OptionFactory @optionFactory)
		{
			siteDefFactory = new SiteDefinitionFactory(this);
			// Records whether the conf file named a readable culture; getDefaultCulture reads the
			// same file again below.
			languageInInstallLanguageCon = getConfiguredCulture() != null;
			
			this.optionFactory = @optionFactory;
			
			CultureInfo culture = getDefaultCulture();
			bool setCultureResult = setCurrentCulture(culture);
			
			if (!setCultureResult)
			{
				setCurrentCulture(CultureInfo.GetCultureInfo("en"));
			}
		}
		
		/// <summary>
		/// Copies another environment's factories, flags, client CD path and culture. Options, site
		/// processors and progress are not copied and start at their field defaults.
		/// </summary>
		public ActionEnvironment(ActionEnvironment actEnv)
		{
			siteDefFactory = new SiteDefinitionFactory(this);
			languageInInstallLanguageCon = getConfiguredCulture() != null;
			
            optionFactory = actEnv.optionFactory;
            siteDefFactory = actEnv.siteDefFactory;
            interactive = actEnv.interactive;
            languageOnCommandLine = actEnv.languageOnCommandLine;
            clientCDSrcPath = actEnv.clientCDSrcPath;
            languageInInstallLanguageCon = actEnv.languageInInstallLanguageCon;
            runningFromASC = actEnv.runningFromASC;
			
			setCurrentCulture(actEnv.getCurrentCulture());
		}
		
		public virtual OptionFactory getOptionFactory()
		{
			return optionFactory;
		}
		
		public virtual SiteDefinitionFactory getSiteDefFactory()
		{
			return siteDefFactory;
		}
		
		public virtual void setOptions(Options @options)
		{
			this.options = @options;
		}
		
		public virtual Options getOptions()
		{
			return options;
		}
		
		public virtual void addSiteProcessor(SiteProcessor siteProcessor)
		{
			siteProcList.add(siteProcessor);
		}
		
		public virtual java.util.Iterator getSiteProcessors()
		{
			return siteProcList.iterator();
		}
		
		public virtual void setInteractive(bool interactive)
		{
			this.interactive = interactive;
		}
		
		public virtual bool isInteractive()
		{
			return interactive;
		}
		
		public virtual void setLanguageOnCLI(bool @languageOnCLI)
		{
			this.languageOnCommandLine = @languageOnCLI;
		}
		
		public virtual bool languageOnCLI()
		{
			return languageOnCommandLine;
		}
		
		public virtual CultureInfo getCurrentCulture()
		{
			return currentCulture;
		}
		
		/// <summary>
		/// Walks from the requested culture up through its parents until a supported one is found
		/// or the next parent would be the invariant culture. For example, de-AT is not listed, so
		/// its parent de is tried and accepted. When no ancestor is supported, currentCulture is
		/// left unchanged and false is returned.
		/// </summary>
		public virtual bool setCurrentCulture(CultureInfo requestedCulture)
		{
			CultureInfo culture = requestedCulture;
			
			while (!isSupportedCulture(culture) && ((System.Object) culture.Parent != (System.Object) CultureInfo.InvariantCulture))
			{
				Logger.getLogger().log(this, "Culture " + culture.Name + " not supported; trying parent", MessageSeverity.WARNING);
				culture = culture.Parent;
			}
			
			if (isSupportedCulture(culture))
			{
				
				currentCulture = culture;
				Logger.getLogger().log(this, "Setting current culture to " + culture.Name, MessageSeverity.INFO);
				
				return true;
			}
			else
			{
				Logger.getLogger().log(this, "Failed to set culture " + requestedCulture.Name + " as it could not be matched to any supported culture", MessageSeverity.WARNING);
				return false;
			}
		}
		
		/// <summary>
		/// An unknown or malformed name makes GetCultureInfo throw an ArgumentException; this is
		/// logged and reported as false instead of propagating.
		/// </summary>
		public virtual bool setCurrentCulture(System.String requestedCultureName)
		{
			
			try
			{
				return setCurrentCulture(CultureInfo.GetCultureInfo(requestedCultureName));
			}
			catch (System.ArgumentException ae)
			{
				Logger.getLogger().log(this, "Attempt to set a culture using an illegal name: " + requestedCultureName, MessageSeverity.WARNING);
				
				return false;
			}
		}
		
		public virtual java.util.List getSupportedCultures()
		{
			return SUPPORTED_CULTURES;
		}
		
		/// <summary>
		/// The list holds neutral cultures only, so a specific culture such as fr-CA fails this
		/// test by itself and is accepted through the parent walk in setCurrentCulture.
		/// </summary>
		public virtual bool isSupportedCulture(CultureInfo queryCulture)
		{
			return SUPPORTED_CULTURES.contains(queryCulture);
		}
		
		/// <summary>
		/// The culture from InstallLanguage.conf takes precedence over the thread's current
		/// culture.
		/// </summary>
		private CultureInfo getDefaultCulture()
		{
			ActionEnvironment actEnv = this;
			
			CultureInfo culture = actEnv.getConfiguredCulture();
			return culture != null?culture:CultureInfo.CurrentCulture;
		}
		
		public virtual System.String getLocalizedString(System.String key)
		{
			return getLocalizedString(key, currentCulture);
		}
		
		/// <summary>
		/// ResourceManager falls back through parent cultures to the neutral resources and returns
		/// null when the key exists nowhere.
		/// </summary>
		public virtual System.String getLocalizedString(System.String key, CultureInfo culture)
		{
			ResourceManager resMan = Strings.ResourceManager;
			return resMan.GetString(key, culture);
		}
		
		/// <summary>
		/// Formats only when the key resolves, so a missing key yields null rather than a
		/// String.Format call on null. For example, a resource "Site {0} failed" with parameters
		/// {"A"} gives "Site A failed".
		/// </summary>
		public virtual System.String getLocalizedString(System.String key, System.String[] parameters)
		{
			System.String localizedString = getLocalizedString(key);
			
			if (localizedString != null)
				localizedString = System.String.Format(localizedString, parameters);
			
			return localizedString;
		}
		
		public virtual void setClientCDSrcPath(System.String clientCDSrcPath)
		{
			this.clientCDSrcPath = clientCDSrcPath;
		}
		
		public virtual System.String getClientCDSrcPath()
		{
			return clientCDSrcPath;
		}
		
		/// <summary>
		/// The exception's message serves as the resource key, and its params serve as the format
		/// arguments.
		/// </summary>
		public virtual System.String getLocalizedErrorMessage(SiteLibException sle)
		{
			return getLocalizedString(sle.getMessage(), sle.getParams());
		}
		
		public virtual bool hasProgress()
		{
			return progress != null;
		}
		
		public virtual ProgressPoints getProgress()
		{
			return progress;
		}
		
		public virtual void setProgress(ProgressPoints progress)
		{
			this.progress = progress;
		}
		
		/// <summary>
		/// Any failure is logged and yields null, such as a missing file, a missing Language
		/// property or an unknown culture name. A missing common files location also yields null,
		/// without logging.
		/// </summary>
		private CultureInfo getConfiguredCulture()
		{
			CultureInfo configCulture = null;
			System.String commonFileLoc = RegistryUtil.getCommonFilesLocation();
			
			if (commonFileLoc != null)
			{
				try
				{
					ConfFile input = new ConfFile(commonFileLoc + "\\" + "InstallLanguage.conf");
					System.String stringCulture = input.getPropertyValue("Language");
					configCulture = CultureInfo.GetCultureInfo(stringCulture);
				}
				catch (System.Exception ae)
				{
					Logger.getLogger().log(this, "Cannot get configured culture from InstallLanguage.conf: " + ae.Message, MessageSeverity.WARNING);
				}
			}
			return configCulture;
		}
		
		public virtual bool languageInInstallLanguageConf()
		{
			return languageInInstallLanguageCon;
		}
		
		/// <summary>
		/// True only when the current Windows identity is in the built-in Administrators role; if
		/// the check throws, it is logged and treated as not privileged.
		/// </summary>
		public virtual bool hasSufficientPrivileges()
		{
			
			try
			{
				WindowsPrincipal winPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				return winPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
			}
			catch (System.Exception e)
			{
				Logger.getLogger().log(this, "Unable to determine user's privileges: " + e.Message, MessageSeverity.WARNING);
				return false;
			}
		}
		
		public virtual void setRunFromASC(bool @value)
		{
			runningFromASC = @value;
		}
		
		public virtual bool runFromASC()
		{
			return runningFromASC;
		}
		
		private OptionFactory optionFactory;
		private SiteDefinitionFactory siteDefFactory;
		/// <summary>
		/// Starts as an empty option list, so getOptions returns a list rather than null until
		/// setOptions is called.
		/// </summary>
		private Options options = new Options(new java.util.ArrayList());
        private java.util.List siteProcList = new java.util.ArrayList();
		private bool interactive = true;
		private bool languageOnCommandLine = false;
		private System.String clientCDSrcPath = null;
		private System.Globalization.CultureInfo currentCulture;
		private ProgressPoints progress = null;
		private bool languageInInstallLanguageCon;
		private bool runningFromASC = false;
		/// <summary>
		/// Lookups only test membership, so the order of this list has no effect.
		/// </summary>
		private static readonly java.util.List SUPPORTED_CULTURES = new java.util.ArrayList(java.util.Arrays.asList(new System.Object[]{new CultureInfo("ko"), new CultureInfo("ja"), new CultureInfo("zh"), new CultureInfo("it"), new CultureInfo("es"), new CultureInfo("pt"), new CultureInfo("de"), new CultureInfo("fr"), new CultureInfo("en")}));
	}
}
