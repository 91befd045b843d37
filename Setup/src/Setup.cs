using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Principal;
using com.obrotro.wi.install.msi;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.gui;
using com.obrotro.wi.install.progress;
using com.obrotro.wi.install.eventsource;
using com.obrotro.wi.install;
using com.obrotro.wi.install.remote;
using System.Collections;
using System.Collections.Generic;
using com.obrotro.wi.install.protocoltransition;
using com.obrotro.wi.install.file;
using com.obrotro.wi;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.util;

namespace com.obrotro.wi.install
{
	[Serializable()]
	public partial class Setup
	{
		private const string WEB_INTERFACE_MSI ="WebInterface.msi";
		private const string PLEASE_WAIT_POST_LANGUAGE_SELECTION ="PleaseWaitPostLanguageSelection";
		private const string PLEASE_WAIT_SITE_PROCESSING ="PleaseWaitSiteProcessing";
		private const string PLEASE_WAIT_FINISHING_UP ="PleaseWaitFinishingUp";
		private const string PLEASE_WAIT_NON_INTERACTIVE ="PleaseWaitNonInteractive";
		private const int FINISHING_UP_LOCKDOWN_COMPLETE =1;
		private const int FINISHING_UP_DEFAULT_OR_UPGRADE =2;
		/// <summary>
		/// Equals the highest finishing-up point. doCleanUp inserts two points and crosses point 1
		/// after lockdown, and main crosses point 2 once install or repair returns.
		/// </summary>
		private const int FINISHING_UP_POINTS =FINISHING_UP_DEFAULT_OR_UPGRADE;
		private const int SILENT_MSI_COMPLETE =1;
		private const int SILENT_FINISHING_UP_COMPLETE =2;
		private const int SILENT_SITE_PROCESSING_COMPLETE =3;
		/// <summary>
		/// Three silent points. Point 1 (MSI done) is crossed in doCleanUp, point 2 (finishing up)
		/// in main, and point 3 (site processing) in processSites. This count must match the
		/// largest index crossed.
		/// </summary>
		private const int SILENT_POINTS =SILENT_SITE_PROCESSING_COMPLETE;
		/// <summary>
		/// Set while scanning old installations and read later, so the scan must run before any
		/// code that reads it.
		/// </summary>
		private static bool isRemoteUpgrade =false;
		private static bool hasMCMSites =false;
		/// <summary>
		/// Shared between main, doCleanUp and processSites. doCleanUp replaces it in interactive
		/// runs, and it stays null in silent runs that show no UI.
		/// </summary>
		private static PleaseWait pleaseWaitDialog =null;
		// WI 4.5 is packaged with MMC 3.0
		private static readonly VersionNumber MIN_MMC_VERSION = new VersionNumber("3.0.3689");
		private const string OBROTRO_INSTALL_HIVE ="SOFTWARE\\Obrotro\\Install";
		private const string DISABLE_OBROTRO_AUTORUN_KEY ="DisableClientCdAutorun";
		[STAThread]
		public static void main(String[] args)
		{
			Application.EnableVisualStyles();
			int exitstatus = 0;
			// Built before the try so the catch can pass it to the error reporter.
			SetupActionEnvironment setupActEnv = new SetupActionEnvironment(new SetupOptionFactory());
			OutputWriter.setOutputWriter(new OutputWriter());
			ErrorReporter.setErrorReporter(new SetupErrorReporter());
			Warner.setWarner(new SetupWarner());
			// Declared outside the try so the finally can close every old installation, even when
			// setup fails partway.
			java.util.List maybeUpgInstallations = null;
			try
			{				
				// Checked before options are parsed, so a run without enough privileges fails
				// before any work is done.
				if(!setupActEnv.hasSufficientPrivileges())
				{
					throw new SiteLibException(SiteLibException.INSUFFICIENT_INSTALL_PRIVILEGES);
				}
				
				// Parse options. If there are no errors, run the Web Interface MSI package.
				exitstatus=SiteLibTool.parseOptions(args, setupActEnv);
				if((exitstatus == 0))
				{
					//Hide the Self-Extracted dialog if it is visible
					hideSelfExtractorDialog(setupActEnv);
					FirstTimeWebInterfaceInstallerWrapper setupWrapper = new FirstTimeWebInterfaceInstallerWrapper();
					
					// Common files already present means this run is a repair or uninstall rather
					// than a first install.
					bool hasCommonFiles = InstallUtils.commonFilesInstalled();
					// Display the language selection dialog
					if(!hasCommonFiles)
					{
						displayLanguageSelectionDialog(setupActEnv);

                        // Prerequisite checks run only for a first install, after the language is
                        // chosen, so any prompts appear in that language.
                        runPreReqChecks(setupActEnv, setupWrapper);
					}

					// Only a non-interactive run that may show UI gets a please-wait dialog here.
					// Every other run starts with NullProgressPoints, and interactive runs get a
					// real dialog later in doCleanUp.
					if(setupActEnv.getShowAnyUI() && !setupActEnv.isInteractive())
					{
						pleaseWaitDialog = displayPleaseWaitDialog(setupActEnv, PLEASE_WAIT_NON_INTERACTIVE);
					}
					else
					{
						setupActEnv.setProgress(new NullProgressPoints());
					}
					
					if(!setupActEnv.isInteractive())
					{
						// Reserves the three silent points before the MSI runs so each later stage
						// can cross its own point.
						setupActEnv.getProgress().insertProgressPoints(SILENT_POINTS);
					}
					
					// The MSI is expected next to the setup executable.
					setupWrapper.setMsiFile((System.Windows.Forms.Application.StartupPath + "\\" + WEB_INTERFACE_MSI));

					bool isUpgrade = false;
					if(!hasCommonFiles)
					{
						// Upgrade scanning happens only on a first install, and the list is kept
						// so the finally can close each entry.
						maybeUpgInstallations = InstallUtils.getUpgradeableInstallations();
						isUpgrade = findExistingSitesToUpgrade(setupActEnv, maybeUpgInstallations);
					}
					
					if(!hasCommonFiles)
					{
						install(setupActEnv, setupWrapper, isUpgrade, maybeUpgInstallations);
					}
					else
					{
						repairOrUninstall(setupActEnv, setupWrapper);
					}
					
					// Crosses the last finishing-up point that doCleanUp inserted.
					setupActEnv.getProgress().crossProgressPoint(FINISHING_UP_DEFAULT_OR_UPGRADE);
					
					if(!setupActEnv.isInteractive())
					{
						setupActEnv.getProgress().crossProgressPoint(SILENT_FINISHING_UP_COMPLETE);
					}
					
					exitstatus=processSites(setupActEnv);

					// Null when no dialog was shown, for example a silent run with UI off.
					if(pleaseWaitDialog!=null)
					{
						pleaseWaitDialog.closeDialog();
					}
					
					if((exitstatus == 0) && setupActEnv.launchASC())
					{
						launchASC();
					}
					
				}						
			}
			catch(System.Exception ex)
			{						
				exitstatus=ErrorReporter.getErrorReporter().handleError(setupActEnv, ex);
			}
			finally
			{
			  if(maybeUpgInstallations != null)
			  {
			    java.util.Iterator upgIter = maybeUpgInstallations.iterator();
			    while (upgIter.hasNext())
			    {
			      OldInstallation maybeUpgInst = (OldInstallation)upgIter.next();
			      maybeUpgInst.close();
			    }
			  }
			  // The log is closed before Exit because Exit ends the process, and any code after
			  // the finally would never run.
			  Logger.getLogger().close();

			  // Exit sits in the finally, so the process always ends with the status from parsing,
			  // site processing or the error reporter.
			  System.Environment.Exit(exitstatus);
			}
		}

        private static void hideSelfExtractorDialog(SetupActionEnvironment setupActEnv)
        {
            // The self-extractor's dialog is a Windows window, which Mono's user32 cannot reach
            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            SelfExtractorDialog dialog = setupActEnv.getSelfExtractorDialog();
            if (dialog != null)
            {
              dialog.hideDialog();
            }
        }

        private static void displayLanguageSelectionDialog(SetupActionEnvironment setupActEnv)
		{
			if(setupActEnv.isInteractive() && !setupActEnv.languageOnCLI())
			{
				// Blocks until the language form closes.
				Application.Run(new LanguageSelection(setupActEnv));
				if(setupActEnv.cancelledInGUI())
				{
					throw new SiteLibException(SiteLibException.CANCELLED);
				}					
			}
		}

        /**
         * Runs the pre-install checks. This method may take quite a while to execute (if IIS has
         * to be switched or ASP.NET installed for e.g.).
         */
		private static void runPreReqChecks(SetupActionEnvironment setupActEnv, FirstTimeWebInterfaceInstallerWrapper setupWrapper)
		{
			// Check for IIS 5/6
            // Check for IIS 7
			checkForIIS();

			// WI5.1 switches IIS 6 to 32-bit mode
			switchIISMode(setupActEnv);			

			// WI 4.6 checks for and adds ASP.NET v2.x support
			checkForASPDotNet(setupActEnv);

			if (setupActEnv.getDisableNetfxCheck() == true)
			{
				setupWrapper.addProperty("DISABLE_NETFX_CHECK", "1");
			}

			
			checkForMMC();
		}

		private static void checkForMMC()
		{
			// MMC's version object is a COM class, which only Windows has; elsewhere the console
			// runs in the MMC stand-in.
			if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				return;
			}
			VersionNumber mmc = CSUtil.GetMMCVersion();
			// A null version means MMC could not be found, and it is treated the same as a version
			// that is too old.
			if(mmc == null || mmc.compareTo(MIN_MMC_VERSION) < 0)
			{
				throw new SiteLibException(SiteLibException.MMC3_NOT_INSTALLED);
			}
		}
		
   		private static void checkForIIS()
        {            
			int version = IISUtil.getIISMajorVersion();
			if (version == 0)
			{
				throw new SiteLibException(SiteLibException.IIS_NOT_INSTALLED);
			}

			// IIS 7 or later must also have IIS 6 compatibility and ASP.NET. Older IIS gets its
			// ASP.NET handling in checkForASPDotNet.
			if (version >= 7)
			{
				if (!IISUtil.isIIS6CompatibilityInstalled())
				{
					throw new SiteLibException(SiteLibException.NO_IIS_6_COMPATIBILITY);
				}
				
				if (!IISUtil.isASPNETInstalledOnIIS7())
				{
					throw new SiteLibException(SiteLibException.ASPDOTNET_NOT_INSTALLED);
				}
			}
        
			// Even an installed IIS fails here if it cannot be contacted.
			if(! IISUtil.isIISContactable())
			{
				throw new SiteLibException(SiteLibException.IIS_NOT_INSTALLED);
			}
        
			return;
		}

        private static void switchIISMode(SetupActionEnvironment setupActEnv)
        {
            if (IISUtil.isIISmodeSwitchRequired())
            {
                // The auto-switch flag wins. Otherwise the user is asked only when UI is allowed,
                // so a run with UI off and no flag is cancelled.
                if (setupActEnv.getAutoSwitchIIS() ||
                        (setupActEnv.getShowAnyUI() &&
                                promptUserToSwitchIISMode(setupActEnv)))
                {
                    IISUtil.switchIISto32bitMode();
                }
                else
                {
                    throw new SiteLibException(SiteLibException.CANCELLED);
                }
            }
        }

        private static void checkForASPDotNet(SetupActionEnvironment setupActEnv)
        {
            // Applies only below IIS 7. Newer IIS already had ASP.NET verified in checkForIIS.
            if (IISUtil.getIISMajorVersion() < 7)
            {
                // Installing happens without asking, but enabling needs the flag or the user's
                // consent, and declining cancels setup.
                if (IISUtil.isASPNET2x32installRequired())
                {
                    IISUtil.installASPNET2x32();
                }
                if (IISUtil.isASPNET2x32enableRequired())
                {
                    if (setupActEnv.getAutoEnableASPNET() ||
                            (setupActEnv.getShowAnyUI() &&
                                    promptUserToEnableASPNET(setupActEnv)))
                    {
                        IISUtil.enableASPNET2x32();
                    }
                    else
                    {
                        throw new SiteLibException(SiteLibException.CANCELLED);
                    }
                }
            }
        }

		/**
		 * Scans a given MSI upgrade installation for existing sites that can be upgraded,
		 * and remote upgradeable sites. Local sites are available for later upgrade using doUpgradeSites.
		 * @param setupActEnv			the SetupActionEnvironment reference.
		 * @param upgInstallations		the list of upgradeable installations. 
		 * @return true if a valid installation exists.
		 */
		private static bool findExistingSitesToUpgrade(SetupActionEnvironment setupActEnv, java.util.List upgInstallations)
		{		   
		  bool ret = false;	// Assume no upgradeable installations exist. 
			java.util.Iterator iter = upgInstallations.iterator();
			java.util.List remoteSites = new java.util.ArrayList();
			java.util.List remoteIps = new java.util.ArrayList();
			while (iter.hasNext())
			{							
			  // The result is true whenever the list has any entry, whether or not it holds remote
			  // or MCM sites.
			  ret = true; // We have at least one old valid installation			  
				
				OldInstallation oldInstall = (OldInstallation)iter.next();				
				// Get the remote upgradeable sites and their associated ip addresses.
				if (oldInstall.getRemoteSites(remoteSites, remoteIps))
				{
					// Hotfix installations never mark the run as a remote upgrade, though their
					// remote sites are still collected for the warning.
					if(!isHotfix(oldInstall))
					{
						isRemoteUpgrade = true;
					}
				}			
				// See if this is an MCM installation
				if(oldInstall.hasMCMSites())
				{
					hasMCMSites = true;
				}
			}//end of while(iter.hasNext())
			
			// Check for a remote upgrade and display a warning dialog if the setup action
			// environment is interactive.
			if(setupActEnv.isInteractive())
			{
				bool returnValue = 
					com.obrotro.wi.install.remote.RemoteSite.showWarningMessage(setupActEnv, remoteSites, remoteIps);
				// True means the user chose not to continue past the remote-site warning.
				if(returnValue)
				{
					throw new SiteLibException(SiteLibException.CANCELLED);
				}
			}//end of if(setupActEnv.isInteractive())
			
			return ret;
		}

        private static void install(SetupActionEnvironment setupActEnv,
                FirstTimeWebInterfaceInstallerWrapper setupWrapper,
                bool isUpgrade,
                java.util.List upgInstallations)
        {
            // Cleanup runs even when the MSI fails. Language customisation and site upgrades run
            // only after a successful MSI.
            try
            {
                addInstallProperties(setupActEnv, setupWrapper);
                if (isUpgrade)
                {
                    addUpgradeProperties(setupWrapper);
                }

                // Autorun stays disabled while the MSI runs, and doCleanUp deletes the key
                // afterwards because it is passed true.
                disableObrotroCDAutorun();
                setupWrapper.run(setupActEnv.isInteractive(), setupActEnv);
            }
            finally
            {
                doCleanUp(setupActEnv, setupWrapper, true);
            }

            // Reads the common files location from the registry, so it needs the MSI to have
            // finished.
            customiseInstallLangConf(setupActEnv, RegistryUtil.getCommonFilesLocation());
            
			if(isUpgrade)
			{
				// Old sites are rebuilt only after the new files are in place, and each old
				// product is removed after its sites.
				doUpgradeSites(setupActEnv, upgInstallations);
			}
			
			EventSourceUtil.createEventSources();
        }

		private static void repairOrUninstall(SetupActionEnvironment setupActEnv, FirstTimeWebInterfaceInstallerWrapper setupWrapper)
		{
			try
			{
				if(setupActEnv.silentUninstall())
				{
					// REMOVE=ALL is the standard Windows Installer property for removing every
					// feature, which makes the run an uninstall.
					setupWrapper.addProperty("REMOVE", "ALL");
				}
				
				setupWrapper.run(setupActEnv.isInteractive(), setupActEnv);
			}
			finally
			{
				//We are repairing or uninstalling, so do not re-enable autorun
				doCleanUp(setupActEnv, setupWrapper, false);
			}
		}
		//end of repairOrUninstall(FirstTimeWebInterfaceInstallerWrapper setupWrapper)

		private static void addInstallProperties(SetupActionEnvironment setupActEnv, FirstTimeWebInterfaceInstallerWrapper setupWrapper)
		{
			String commonFilesPath = setupActEnv.getCommonFilesPath();

      String clientCDPath = setupActEnv.getClientCDSrcPath();
			if(clientCDPath!=null) {
				setupWrapper.addProperty("CTX_INSTALL_CLIENT_CD", "YES");
        setupWrapper.addProperty("CLIENT_CD_LOCATION", clientCDPath);
			}
			
			if(commonFilesPath != null)
			{
				//Fresh install on a new computer
				setupWrapper.addProperty("WEB_INTERFACE_FOLDER", commonFilesPath);
			}
			else
			{
				// With no path given, the folder is taken from the newest installed common files
				// version.
				VersionNumber commondFilesVersion = InstallUtils.getMostRecentInstalledVersionOf("{6D776606-160F-428F-8852-BDFBEC55CDB9}");
				String wiCmnFilesPath = RegistryUtil.getCommonFilesLocation(commondFilesVersion);
				if(wiCmnFilesPath != null)
				{
					// Drops the last path segment, so "C:\A\B\Common" becomes "C:\A\B". A path
					// with no backslash gives -1 and makes Substring throw.
					wiCmnFilesPath = wiCmnFilesPath.Substring(0, wiCmnFilesPath.LastIndexOf(Convert.ToChar("\\")));
					setupWrapper.addProperty("WEB_INTERFACE_FOLDER", wiCmnFilesPath);
				}
			}//end of else

			if(setupActEnv.runFromAutorun())
			{
				setupWrapper.addProperty("RUN_FROM_AUTORUN", "1");
			}

			// Unsupported products are flagged only in interactive runs.
			if(setupActEnv.isInteractive() && InstallUtils.getUnsupportedProductsInstalled())
			{
				setupWrapper.addProperty("UNSUPPORTED_VERSION_DETECTED", "1");
			}
		}

		private static void addUpgradeProperties(FirstTimeWebInterfaceInstallerWrapper setupWrapper)
		{
			setupWrapper.addProperty("UPGRADE_OLD_SITES", "1");
			
			if (hasMCMSites == true)
			{
				setupWrapper.addProperty("ATTEMPTED_MCM_SITE_UPGRADE", "1");
			}
		}

		//If there's any time consumping operation there could be a considerable lag between the language selection
		//and the operation so register a dialog that is simply a progress bar and please wait message
		private static PleaseWait displayPleaseWaitDialog(SetupActionEnvironment setupActEnv, String msg)
		{
			PleaseWait pleaseWaitDialog = null;
			DialogManagerThread pleaseWaitDialogThread = null;
			// Registered as the progress sink before its thread starts, so later progress calls
			// reach this dialog.
			pleaseWaitDialog = new PleaseWait(setupActEnv, msg);
			setupActEnv.setProgress(pleaseWaitDialog);
			
			// The dialog runs on its own thread so the main thread can keep working while it
			// repaints.
			pleaseWaitDialogThread = new DialogManagerThread(pleaseWaitDialog);
			pleaseWaitDialogThread.start();

			return pleaseWaitDialog;
		}

		private static void customiseInstallLangConf(SetupActionEnvironment setupActEnv, String commonFilesPath)
		{
			String infile = commonFilesPath + "\\InstallLanguage.conf.default";
			String outfile = commonFilesPath + "\\InstallLanguage.conf";
			String outMarkupEncoding = "UTF8";
			String outNoMarkupEncoding = "UTF8";
			// Replaces [LANGUAGE] with the chosen culture name, for example "de-DE", when writing
			// InstallLanguage.conf from the .default template.
			FileCustomization[] fileCustomizations = new FileCustomization[]{
		       new TokenSubstitution("[LANGUAGE]", setupActEnv.getCurrentCulture().Name)
		    };

			FileCustomizer customizer = new FileCustomizer(
					infile, outfile,
					outMarkupEncoding, outNoMarkupEncoding,
					fileCustomizations);

			try
			{
				customizer.customize();
			}
			catch (java.io.IOException ioe)
			{
			 // An IO failure is rethrown as a SiteLibException naming the output file.
			 throw new SiteLibException(SiteLibException.CUSTOMIZATION_FAILED,
			  commonFilesPath+"\\InstallLanguage.conf", ioe.getMessage());
			}
		}//end of customizeInstallLangConf()
		
		private static void doUpgradeSites(SetupActionEnvironment setupActEnv, java.util.List upgInstallations)
		{
			java.util.Iterator installIter = upgInstallations.iterator();
			while(installIter.hasNext())
			{ 
				OldInstallation oldInstall = (OldInstallation)installIter.next();
				Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), "Processing next upgradeable installation", MessageSeverity.INFO);
				// Every site from one old installation is recreated before that installation is
				// uninstalled.
				java.util.Iterator mapIter = oldInstall.getUpgradeDefMaps(setupActEnv).iterator();
				while(mapIter.hasNext())
				{
					java.util.Map siteDefMap = (java.util.Map)mapIter.next();
					SiteOption up = new SiteOption("c", new SiteDefinition(siteDefMap));
					Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), "Upgrading site using site option: "+up.ToString(), MessageSeverity.INFO);
					up.actOn(setupActEnv);
				}
				Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), "Uninstalling next upgradeable installation", MessageSeverity.INFO);
				oldInstall.uninstallOldProduct(setupActEnv);
			}
		}

		private static void doCleanUp(SetupActionEnvironment setupActEnv,
                FirstTimeWebInterfaceInstallerWrapper setupWrapper,
                bool enableAutorun)
        {
            // A silent run crosses the MSI point. An interactive run replaces the shared dialog
            // with a finishing-up dialog, and the earlier dialog is not closed here.
            if (!setupActEnv.isInteractive())
            {
                setupActEnv.getProgress().crossProgressPoint(SILENT_MSI_COMPLETE);
            }
            else
            {
                pleaseWaitDialog = displayPleaseWaitDialog(setupActEnv, PLEASE_WAIT_FINISHING_UP);
                setupActEnv.setProgress(pleaseWaitDialog);
            }

            // Adds two points: point 1 is crossed at the end of this method and point 2 in main.
            setupActEnv.getProgress().insertProgressPoints(FINISHING_UP_POINTS);

            if (enableAutorun)
            {
                enableObrotroCDAutorun();
            }

            // Common files can be missing after an uninstall, so lockdown is skipped in that case.
            if (InstallUtils.commonFilesInstalled())
            {
                lockdownCommonFiles(RegistryUtil.getCommonFilesLocation());
            }

            if (ProtocolTransitionServiceManager.isProtocolTransitionServiceInstalled())
            {
                String ptsExePath = ProtocolTransitionServiceManager.getProtocolTransitionServiceExePath();
                java.io.File ptsExeFile = new java.io.File(ptsExePath);
                // Secures the folder that holds the service executable, not just the executable
                // itself.
                String ptsDirPath = ptsExeFile.getParent();
                DirectorySecurity.secureFilesInProgramFiles(ptsDirPath);
            }

            setupActEnv.getProgress().crossProgressPoint(FINISHING_UP_LOCKDOWN_COMPLETE);
        }

        private static int processSites(SetupActionEnvironment setupActEnv)
        {
            // In interactive runs doCleanUp has always set pleaseWaitDialog, but the message
            // changes only when there are site processors.
            if (setupActEnv.isInteractive() && (setupActEnv.getSiteProcessors().hasNext()))
            {
                pleaseWaitDialog.setMessageText(PLEASE_WAIT_SITE_PROCESSING);
            }

            int exitstatus = SiteLibTool.processSites(setupActEnv);

            if (!setupActEnv.isInteractive())
            {
                setupActEnv.getProgress().crossProgressPoint(SILENT_SITE_PROCESSING_COMPLETE);
            }

            return exitstatus;
        }

		private static void lockdownCommonFiles(String commonFilesPath)
		{
			// Windows access control lists, which Mono cannot set
			if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				return;
			}
			DirectorySecurity.secureFilesInProgramFiles(commonFilesPath);
			DirectorySecurity.secureFilesAuthWebSite(commonFilesPath+"\\"+"Clients");
			DirectorySecurity.secureFilesAuthWebSite(commonFilesPath+"\\languages");
			DirectorySecurity.secureFilesAuthWebSite(commonFilesPath+"\\clientDetection");
		}//end of lockdownCommonFiles()

		//In WI Common File prior to 4.2.2, we would disable Obrotro CD autorun by setting DisableAutorun key under
		//OCS. To improve sibling app interoperability, disable Obrotro CD autorun with Obrotro/Install/DiableClientCdAutorun
		//instead. Apps such as XA and PS use Autorun API. However, Obrotro CD is controlled by its own non-Autorun api execution.
		//Also see CR2557
		private static void disableObrotroCDAutorun()
		{
			try
			{
				RegistryUtil.setValue(OBROTRO_INSTALL_HIVE, DISABLE_OBROTRO_AUTORUN_KEY, 1);
			}
			catch(RegistryAccessException rae)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), "Could not create autorun disable key", MessageSeverity.WARNING);
			}
		}//end of disableObrotroCDAutorun
		
		private static void enableObrotroCDAutorun()
		{
			try
			{
				RegistryUtil.deleteValue(OBROTRO_INSTALL_HIVE, DISABLE_OBROTRO_AUTORUN_KEY);
			}
			catch(RegistryAccessException rae)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(Setup)), "Could not remove autorun disable key", MessageSeverity.WARNING);
			}
		}//end of enableObrotroCDAutorun

      private static bool promptUserToSwitchIISMode(ActionEnvironment actEnv)
      {
        String title = actEnv.getLocalizedString("WindowTitle");
        String prompt = actEnv.getLocalizedString("SwitchIISModeMessage");
        DialogResult result = MessageBox.Show(ForegroundWindowWrapper.Handle, prompt, title, 
            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        // Only OK counts as consent. Cancel or closing the box returns false.
        return (result.Equals(DialogResult.OK));
      }

      private static bool promptUserToEnableASPNET(ActionEnvironment actEnv)
      {
        String title = actEnv.getLocalizedString("WindowTitle");
        String prompt = actEnv.getLocalizedString("EnableASPNET");
        DialogResult result = MessageBox.Show(ForegroundWindowWrapper.Handle, prompt, title, 
            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        return (result.Equals(DialogResult.OK));
      }

		/**
		 * Takes the old-install and the WI install's own version and determines if the old-install
		 * is in fact a hotfix. Hotfixes are MSP based files and are not upgradeable, so we
		 * already inform the user later on to that effect.
		 *
		 * A hotfix is assumed to meet the following criteria:
		 *   1. If there's at least three components in the version.
		 *   2. If the first and second components match,
		 *   3. If the third component is less than the WI version third component
		 *
		 * @param old The old installation to check.
		 * @return true if old is considered a hotfix, false otherwise.
		 */
		private static bool isHotfix(OldInstallation old)
		{
			VersionNumber wiVersion = Version.getVersionNumber();
			VersionNumber oldVersion = old.getVersion();
			// 1. Check the number of components 
			if(wiVersion.getComponentCount() >= 3 && oldVersion.getComponentCount() >= 3)
			{
				// 2. Check if the first two components match
				if(wiVersion.getComponent(0) == oldVersion.getComponent(0) && 
					wiVersion.getComponent(1) == oldVersion.getComponent(1))
				{
					// 3. Check if the old version's 3rd component is LESS than WI's. +NOTE+ more or equal
					// is already taken care of, since in Sp1, 3rd component in WI is 3.36 and 3.47 in WI XP.
					// since old installation can't be >= to current WI, we use less than. Also note:
					// comparing old versions are more tricky since we can't easily determine the version number
					// of 4.2, which only resides in the <UPGRADE_CODE>09A7D616-BCB2-429B-99F0-54E47937B18B</UPGRADE_CODE>
					// area of WI.msi
					if(wiVersion.getComponent(2) > oldVersion.getComponent(2))
					{
					  return true;
					}// end of 3.
				}// end of 2.
			}//end of 1.
			return false;
		}

	}// end of Setup
}
