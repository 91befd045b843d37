using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
namespace Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode()]
	public class Strings : System.Object
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public Strings()
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (System.Object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("Resources.Strings", typeof(Resources.Strings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
			
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
			
		}
		
		public static String AGConfigFailed
		{
			get
			{
				return ResourceManager.GetString("AGConfigFailed", resourceCulture);
			}
		}
		
		public static String AGNoCertFound
		{
			get
			{
				return ResourceManager.GetString("AGNoCertFound", resourceCulture);
			}
		}
		
		public static String ASCLaunchFailed
		{
			get
			{
				return ResourceManager.GetString("ASCLaunchFailed", resourceCulture);
			}
		}
		
		public static String AspDotNetNotInstalled
		{
			get
			{
				return ResourceManager.GetString("AspDotNetNotInstalled", resourceCulture);
			}
		}
		
		public static String AspDotNetX64NotSupported
		{
			get
			{
				return ResourceManager.GetString("AspDotNetX64NotSupported", resourceCulture);
			}
		}
		
		public static String BackupConfigText
		{
			get
			{
				return ResourceManager.GetString("BackupConfigText", resourceCulture);
			}
		}
		
		public static String CancelButton
		{
			get
			{
				return ResourceManager.GetString("CancelButton", resourceCulture);
			}
		}
		
		public static String Cancelled
		{
			get
			{
				return ResourceManager.GetString("Cancelled", resourceCulture);
			}
		}
		
		public static String CannotReadWIConf
		{
			get
			{
				return ResourceManager.GetString("CannotReadWIConf", resourceCulture);
			}
		}
		
		public static String CannotUninstallOldProductWarning
		{
			get
			{
				return ResourceManager.GetString("CannotUninstallOldProductWarning", resourceCulture);
			}
		}
		
		public static String CannotUpdateRegistry
		{
			get
			{
				return ResourceManager.GetString("CannotUpdateRegistry", resourceCulture);
			}
		}
		
		public static String CannotWriteLogFile
		{
			get
			{
				return ResourceManager.GetString("CannotWriteLogFile", resourceCulture);
			}
		}
		
		public static String ConfBackupFailed
		{
			get
			{
				return ResourceManager.GetString("ConfBackupFailed", resourceCulture);
			}
		}
		
		public static String ConfCopyFailed
		{
			get
			{
				return ResourceManager.GetString("ConfCopyFailed", resourceCulture);
			}
		}
		
		public static String ConfigOptionDeprecated
		{
			get
			{
				return ResourceManager.GetString("ConfigOptionDeprecated", resourceCulture);
			}
		}
		
		public static String ConfUpgradeFailed
		{
			get
			{
				return ResourceManager.GetString("ConfUpgradeFailed", resourceCulture);
			}
		}
		
		public static String CustomizationFailed
		{
			get
			{
				return ResourceManager.GetString("CustomizationFailed", resourceCulture);
			}
		}
		
		public static String DeleteRemoteConfigFailedWarning
		{
			get
			{
				return ResourceManager.GetString("DeleteRemoteConfigFailedWarning", resourceCulture);
			}
		}
		
		public static String DifferingPortsInFarm
		{
			get
			{
				return ResourceManager.GetString("DifferingPortsInFarm", resourceCulture);
			}
		}
		
		public static String DifferingXmlPortsInFarm
		{
			get
			{
				return ResourceManager.GetString("DifferingXmlPortsInFarm", resourceCulture);
			}
		}
		
		public static String DifferingXmlPortSpecs
		{
			get
			{
				return ResourceManager.GetString("DifferingXmlPortSpecs", resourceCulture);
			}
		}
		
		public static String EnableASPNET
		{
			get
			{
				return ResourceManager.GetString("EnableASPNET", resourceCulture);
			}
		}
		
		public static String EventSourceCreateFailed
		{
			get
			{
				return ResourceManager.GetString("EventSourceCreateFailed", resourceCulture);
			}
		}
		
		public static String ExecFailed
		{
			get
			{
				return ResourceManager.GetString("ExecFailed", resourceCulture);
			}
		}
		
		public static String FailedToEnableASPNET
		{
			get
			{
				return ResourceManager.GetString("FailedToEnableASPNET", resourceCulture);
			}
		}
		
		public static String FileSecuringFailed
		{
			get
			{
				return ResourceManager.GetString("FileSecuringFailed", resourceCulture);
			}
		}
		
		public static String HelpOptionOptions
		{
			get
			{
				return ResourceManager.GetString("HelpOptionOptions", resourceCulture);
			}
		}
		
		public static String HelpOptionSiteDef
		{
			get
			{
				return ResourceManager.GetString("HelpOptionSiteDef", resourceCulture);
			}
		}
		
		public static String IISModeSwitchFailed
		{
			get
			{
				return ResourceManager.GetString("IISModeSwitchFailed", resourceCulture);
			}
		}
		
		public static String IISNoADFS
		{
			get
			{
				return ResourceManager.GetString("IISNoADFS", resourceCulture);
			}
		}
		
		public static String IISNotInstalled
		{
			get
			{
				return ResourceManager.GetString("IISNotInstalled", resourceCulture);
			}
		}
		
		public static String IISSetupFailed
		{
			get
			{
				return ResourceManager.GetString("IISSetupFailed", resourceCulture);
			}
		}
		
		public static String InsufficientInstallPrivileges
		{
			get
			{
				return ResourceManager.GetString("InsufficientInstallPrivileges", resourceCulture);
			}
		}
		
		public static String InsufficientPrivileges
		{
			get
			{
				return ResourceManager.GetString("InsufficientPrivileges", resourceCulture);
			}
		}
		
		public static String InternalError
		{
			get
			{
				return ResourceManager.GetString("InternalError", resourceCulture);
			}
		}
		
		public static String InvalidAppAccessMethods
		{
			get
			{
				return ResourceManager.GetString("InvalidAppAccessMethods", resourceCulture);
			}
		}
		
		public static String InvalidAuthPoint
		{
			get
			{
				return ResourceManager.GetString("InvalidAuthPoint", resourceCulture);
			}
		}
		
		public static String InvalidClientCD
		{
			get
			{
				return ResourceManager.GetString("InvalidClientCD", resourceCulture);
			}
		}
		
		public static String InvalidFilePath
		{
			get
			{
				return ResourceManager.GetString("InvalidFilePath", resourceCulture);
			}
		}
		
		public static String InvalidFlag
		{
			get
			{
				return ResourceManager.GetString("InvalidFlag", resourceCulture);
			}
		}
		
		public static String InvalidIISLocation
		{
			get
			{
				return ResourceManager.GetString("InvalidIISLocation", resourceCulture);
			}
		}
		
		public static String InvalidOption
		{
			get
			{
				return ResourceManager.GetString("InvalidOption", resourceCulture);
			}
		}
		
		public static String InvalidPort
		{
			get
			{
				return ResourceManager.GetString("InvalidPort", resourceCulture);
			}
		}
		
		public static String InvalidProtocol
		{
			get
			{
				return ResourceManager.GetString("InvalidProtocol", resourceCulture);
			}
		}
		
		public static String InvalidServerAndPort
		{
			get
			{
				return ResourceManager.GetString("InvalidServerAndPort", resourceCulture);
			}
		}
		
		public static String InvalidSiteDefinition
		{
			get
			{
				return ResourceManager.GetString("InvalidSiteDefinition", resourceCulture);
			}
		}
		
		public static String InvalidSiteDefinitionPair
		{
			get
			{
				return ResourceManager.GetString("InvalidSiteDefinitionPair", resourceCulture);
			}
		}
		
		public static String InvalidXmlSvcServerAndPort
		{
			get
			{
				return ResourceManager.GetString("InvalidXmlSvcServerAndPort", resourceCulture);
			}
		}
		
		public static String InvalidXmlSvcSslPort
		{
			get
			{
				return ResourceManager.GetString("InvalidXmlSvcSslPort", resourceCulture);
			}
		}
		
		public static String IOError
		{
			get
			{
				return ResourceManager.GetString("IOError", resourceCulture);
			}
		}
		
		public static String LanguageDescription
		{
			get
			{
				return ResourceManager.GetString("LanguageDescription", resourceCulture);
			}
		}
		
		public static String LanguageSelectionCancel
		{
			get
			{
				return ResourceManager.GetString("LanguageSelectionCancel", resourceCulture);
			}
		}
		
		public static String LanguageSelectionLabel
		{
			get
			{
				return ResourceManager.GetString("LanguageSelectionLabel", resourceCulture);
			}
		}
		
		public static String LanguageSelectionOK
		{
			get
			{
				return ResourceManager.GetString("LanguageSelectionOK", resourceCulture);
			}
		}
		
		public static String LanguageSelectionTitle
		{
			get
			{
				return ResourceManager.GetString("LanguageSelectionTitle", resourceCulture);
			}
		}
		
		public static String LocalizedFileNotFound
		{
			get
			{
				return ResourceManager.GetString("LocalizedFileNotFound", resourceCulture);
			}
		}
		
		public static String MalformedADFSCookiePath
		{
			get
			{
				return ResourceManager.GetString("MalformedADFSCookiePath", resourceCulture);
			}
		}
		
		public static String MalformedADFSReturnURL
		{
			get
			{
				return ResourceManager.GetString("MalformedADFSReturnURL", resourceCulture);
			}
		}
		
		public static String MalformedADFSURL
		{
			get
			{
				return ResourceManager.GetString("MalformedADFSURL", resourceCulture);
			}
		}
		
		public static String MMC3NotInstalled
		{
			get
			{
				return ResourceManager.GetString("MMC3NotInstalled", resourceCulture);
			}
		}
		
		public static String MSIInstallationFailed
		{
			get
			{
				return ResourceManager.GetString("MSIInstallationFailed", resourceCulture);
			}
		}
		
		public static String MSIInstallationFailed2
		{
			get
			{
				return ResourceManager.GetString("MSIInstallationFailed2", resourceCulture);
			}
		}
		
		public static String MustHaveSingleOption
		{
			get
			{
				return ResourceManager.GetString("MustHaveSingleOption", resourceCulture);
			}
		}
		
		public static String NoIIS6Compatibility
		{
			get
			{
				return ResourceManager.GetString("NoIIS6Compatibility", resourceCulture);
			}
		}
		
		public static String NoSSLBinding
		{
			get
			{
				return ResourceManager.GetString("NoSSLBinding", resourceCulture);
			}
		}
		
		public static String NTHelpOption
		{
			get
			{
				return ResourceManager.GetString("NTHelpOption", resourceCulture);
			}
		}
		
		public static String NTHelpOptionFont
		{
			get
			{
				return ResourceManager.GetString("NTHelpOptionFont", resourceCulture);
			}
		}
		
		public static String NTHelpOptionFontSize
		{
			get
			{
				return ResourceManager.GetString("NTHelpOptionFontSize", resourceCulture);
			}
		}
		
		public static String NTHelpOptionOptions
		{
			get
			{
				return ResourceManager.GetString("NTHelpOptionOptions", resourceCulture);
			}
		}
		
		public static String NTHelpOptionSiteDef
		{
			get
			{
				return ResourceManager.GetString("NTHelpOptionSiteDef", resourceCulture);
			}
		}
		
		public static String PleaseWaitFinishingUp
		{
			get
			{
				return ResourceManager.GetString("PleaseWaitFinishingUp", resourceCulture);
			}
		}
		
		public static String PleaseWaitNonInteractive
		{
			get
			{
				return ResourceManager.GetString("PleaseWaitNonInteractive", resourceCulture);
			}
		}
		
		public static String PleaseWaitPostLanguageSelection
		{
			get
			{
				return ResourceManager.GetString("PleaseWaitPostLanguageSelection", resourceCulture);
			}
		}
		
		public static String PleaseWaitSiteProcessing
		{
			get
			{
				return ResourceManager.GetString("PleaseWaitSiteProcessing", resourceCulture);
			}
		}
		
		public static String ProductUpgradeFailedWarning
		{
			get
			{
				return ResourceManager.GetString("ProductUpgradeFailedWarning", resourceCulture);
			}
		}
		
		public static String PTSConfigRemoveFailed
		{
			get
			{
				return ResourceManager.GetString("PTSConfigRemoveFailed", resourceCulture);
			}
		}
		
		public static String PTSLocalGroupDescription
		{
			get
			{
				return ResourceManager.GetString("PTSLocalGroupDescription", resourceCulture);
			}
		}
		
		public static String PTSShutdownFailed
		{
			get
			{
				return ResourceManager.GetString("PTSShutdownFailed", resourceCulture);
			}
		}
		
		public static String PTSStartupFailed
		{
			get
			{
				return ResourceManager.GetString("PTSStartupFailed", resourceCulture);
			}
		}
		
		public static String RegistryCorrupt
		{
			get
			{
				return ResourceManager.GetString("RegistryCorrupt", resourceCulture);
			}
		}
		
		public static String RemoteSitesAll
		{
			get
			{
				return ResourceManager.GetString("RemoteSitesAll", resourceCulture);
			}
		}
		
		public static String RemoteSitesContactable
		{
			get
			{
				return ResourceManager.GetString("RemoteSitesContactable", resourceCulture);
			}
		}
		
		public static String RemoteSitesNoneListed
		{
			get
			{
				return ResourceManager.GetString("RemoteSitesNoneListed", resourceCulture);
			}
		}
		
		public static String RemoteSitesUncontactable
		{
			get
			{
				return ResourceManager.GetString("RemoteSitesUncontactable", resourceCulture);
			}
		}
		
		public static String RemoteSiteToolFailed
		{
			get
			{
				return ResourceManager.GetString("RemoteSiteToolFailed", resourceCulture);
			}
		}
		
		public static String RemoteSiteWarningMessage
		{
			get
			{
				return ResourceManager.GetString("RemoteSiteWarningMessage", resourceCulture);
			}
		}
		
		public static String RollbackFailedWarning
		{
			get
			{
				return ResourceManager.GetString("RollbackFailedWarning", resourceCulture);
			}
		}
		
		public static String SetupHelpOption
		{
			get
			{
				return ResourceManager.GetString("SetupHelpOption", resourceCulture);
			}
		}
		
		public static String SetupHelpOptionOptions
		{
			get
			{
				return ResourceManager.GetString("SetupHelpOptionOptions", resourceCulture);
			}
		}
		
		public static String SiteAlreadyExists
		{
			get
			{
				return ResourceManager.GetString("SiteAlreadyExists", resourceCulture);
			}
		}
		
		public static String SiteCreationFailed
		{
			get
			{
				return ResourceManager.GetString("SiteCreationFailed", resourceCulture);
			}
		}
		
		public static String SiteFilesDeleteFailedWarning
		{
			get
			{
				return ResourceManager.GetString("SiteFilesDeleteFailedWarning", resourceCulture);
			}
		}
		
		public static String SiteFriendlyNameDAC
		{
			get
			{
				return ResourceManager.GetString("SiteFriendlyNameDAC", resourceCulture);
			}
		}
		
		public static String SiteFriendlyNamePNA
		{
			get
			{
				return ResourceManager.GetString("SiteFriendlyNamePNA", resourceCulture);
			}
		}
		
		public static String SiteFriendlyNameWI
		{
			get
			{
				return ResourceManager.GetString("SiteFriendlyNameWI", resourceCulture);
			}
		}
		
		public static String SiteListHeader
		{
			get
			{
				return ResourceManager.GetString("SiteListHeader", resourceCulture);
			}
		}
		
		public static String SiteNotFound
		{
			get
			{
				return ResourceManager.GetString("SiteNotFound", resourceCulture);
			}
		}
		
		public static String SiteWithinSiteError
		{
			get
			{
				return ResourceManager.GetString("SiteWithinSiteError", resourceCulture);
			}
		}
		
		public static String SwitchIISModeMessage
		{
			get
			{
				return ResourceManager.GetString("SwitchIISModeMessage", resourceCulture);
			}
		}
		
		public static String UnpackOptionError
		{
			get
			{
				return ResourceManager.GetString("UnpackOptionError", resourceCulture);
			}
		}
		
		public static String UpgradeButton
		{
			get
			{
				return ResourceManager.GetString("UpgradeButton", resourceCulture);
			}
		}
		
		public static String UpgradeFailedWarning
		{
			get
			{
				return ResourceManager.GetString("UpgradeFailedWarning", resourceCulture);
			}
		}
		
		public static String UpgradeFallbackWarning
		{
			get
			{
				return ResourceManager.GetString("UpgradeFallbackWarning", resourceCulture);
			}
		}
		
		public static String WindowTitle
		{
			get
			{
				return ResourceManager.GetString("WindowTitle", resourceCulture);
			}
		}
	}
}
