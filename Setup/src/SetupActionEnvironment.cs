/*
 * Holds the installer's run settings as plain fields on top of ActionEnvironment; each setter and
 * getter stores or returns its value with no checks. Setup hands this object to
 * SiteLibTool.parseOptions and then reads these settings. The auto flags and showAnyUI decide
 * whether the IIS mode switch and ASP.NET enabling run, prompt the user or cancel. The path,
 * autorun and uninstall settings become properties of the MSI run.
 */
using System;
using System.Resources;
using com.obrotro.wi.install.msi;
using com.obrotro.wi.install.file;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.protocoltransition;
using com.obrotro.wi.install.gui;

namespace com.obrotro.wi.install
{	
	public class SetupActionEnvironment : ActionEnvironment
	{
		#region Fields
		/// <summary>
		/// Null means no folder was given; Setup then builds WEB_INTERFACE_FOLDER from the registry
		/// location of the newest installed common files, with its last path segment cut off.
		/// </summary>
		private String commonFilesPath = null;
		private bool isRunFromAutorun = false;
		private bool isCancelledInGUI = false;
		private bool autoSwitchIIS = false;
		private bool autoEnableASPNET = false;
		private bool shouldLaunchASC = false;
		private bool isSilentUninstall = false;
		/// <summary>
		/// Stays null unless set; Setup skips hiding the dialog when it is null.
		/// </summary>
		private SelfExtractorDialog selfExtractorDialog = null;
		/// <summary>
		/// When false, Setup never prompts, so an IIS mode switch or ASP.NET enable that is needed
		/// throws CANCELLED unless its auto flag is set.
		/// </summary>
		private bool showAnyUI = true;
		/// <summary>
		/// When true, the prerequisite checks add DISABLE_NETFX_CHECK=1 to the MSI properties.
		/// </summary>
		private bool disableNetfxCheck = false;
		#endregion
		
		public SetupActionEnvironment(OptionFactory optionFactory) : base(optionFactory) {}
		
		#region Setup-specific methods
		
		public virtual void setCommonFilesPath(String commonFilesPath)
		{
			this.commonFilesPath = commonFilesPath;
		}
		
		public virtual String getCommonFilesPath()
		{
			return commonFilesPath;
		}

		public virtual void setRunFromAutorun(bool runFromAutorun)
		{
			this.isRunFromAutorun = runFromAutorun;
		}//end of setRunFromAutorun(boolean runFromAutorun)
		
		public virtual bool runFromAutorun()
		{
			return isRunFromAutorun;
		}//end of runFromAutorun()

		public virtual void setAutoSwitchIIS(bool autoSwitchIIS)
		{
			this.autoSwitchIIS = autoSwitchIIS;
		}

		public virtual bool getAutoSwitchIIS()
		{
			return autoSwitchIIS;
		}

		public virtual void setAutoEnableASPNET(bool autoEnableASPNET)
		{
			this.autoEnableASPNET = autoEnableASPNET;
		}

		public virtual bool getAutoEnableASPNET()
		{
			return autoEnableASPNET;
		}

		public virtual void setLaunchASC(bool launchASC)
		{
			this.shouldLaunchASC = launchASC;
		}

		public virtual bool launchASC()
		{
			return shouldLaunchASC;
		}

		public virtual void setCancelledInGUI(bool cancelledInGUI)
		{
			this.isCancelledInGUI = cancelledInGUI;
		}

		/// <summary>
		/// Setup reads this after the language dialog closes and throws CANCELLED when it is true.
		/// </summary>
		public virtual bool cancelledInGUI()
		{
			return isCancelledInGUI;
		}

		public virtual void setSilentUninstall(bool silentUninstall)
		{
			this.isSilentUninstall = silentUninstall;
		}

		/// <summary>
		/// When true, repairOrUninstall adds REMOVE=ALL before running the MSI.
		/// </summary>
		public virtual bool silentUninstall()
		{
			return isSilentUninstall;
		}

        public virtual void setSelfExtractorDialog
                (SelfExtractorDialog selfExtractorDialog)
        {
            this.selfExtractorDialog = selfExtractorDialog;
        }

        public virtual SelfExtractorDialog getSelfExtractorDialog()
        {
            return selfExtractorDialog;
        }
		#endregion Setup-specific methods
		
		#region UI options

		public virtual void setShowAnyUI(bool v) {
			this.showAnyUI = v;
		}
		
		public virtual bool getShowAnyUI() {
			return showAnyUI;
		}
		
		public virtual void setDisableNetfxCheck(bool v) {
			this.disableNetfxCheck = v;
		}
		
		public virtual bool getDisableNetfxCheck() {
			return disableNetfxCheck;
		}

		#endregion UI options
	}//end of SetupActionEnvironment
}
