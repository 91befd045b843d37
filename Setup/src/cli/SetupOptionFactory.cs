namespace com.obrotro.wi.install.cli {
	using System;
	
	/// <summary>
	/// A command line option factory
	/// looks for flags/keys that it knows about
	/// adds them to the Options collection
	/// </summary>
	public class SetupOptionFactory : OptionFactory {
		
        /// <summary>
        /// Switch names, held without any prefix character. Changing a value changes which switch
        /// the user must type.
        /// </summary>
        public const System.String FLAG_LAUNCH_ASC = "launchasc";
        public const System.String FLAG_LANGUAGE_SYSTEM = "lsys";
        public const System.String FLAG_COMMON_FILES_PATH = "p";
        public const System.String FLAG_AUTORUN = "t";
        public const System.String FLAG_UNPACK = "unpack";
        public const System.String FLAG_WAITDIALOG = "waitdialog";
        public const System.String FLAG_AUTO_SWITCH_IIS = "iis64";
        public const System.String FLAG_AUTO_ENABLE_ASPNET = "aspnet";
        public const System.String FLAG_NO_UI = "noui";
	    public const System.String FLAG_DISABLE_NETFX_CHECK = "disablenetfxcheck";
		
		/// <summary>Setup's own switches come first; help is setup's help, and every other flag
		/// is the site manager's. Switches that only set the environment yield no option.</summary>
		public override Option getOption(System.String[] args, int idx, com.obrotro.wi.install.ActionEnvironment actEnv)
		{
			com.obrotro.wi.install.SetupActionEnvironment setupActEnv = (com.obrotro.wi.install.SetupActionEnvironment) actEnv;
			System.String canonicalFlag = getCanonicalFlag(args[idx]);
			
			if (canonicalFlag == null)
				return null;
			if (canonicalFlag.Equals(FLAG_HELP) || canonicalFlag.Equals(FLAG_HELP2))
				return new SetupHelpOption();
			if (canonicalFlag.Equals(FLAG_LAUNCH_ASC))
				return new LaunchASCOption();
			if (canonicalFlag.Equals(FLAG_COMMON_FILES_PATH))
				return new CommonFilesPathOption(getParameter(args, idx));
			if (canonicalFlag.Equals(FLAG_AUTORUN))
				return new AutorunOption();
			if (canonicalFlag.Equals(FLAG_AUTO_SWITCH_IIS))
				return new AutoSwitchIISOption();
			if (canonicalFlag.Equals(FLAG_AUTO_ENABLE_ASPNET))
				return new AutoEnableASPNEToption();
			
			if (canonicalFlag.Equals(FLAG_LANGUAGE_SYSTEM))
			{
				// The language of the system, as -l would set it
				if (actEnv.setCurrentCulture(System.Globalization.CultureInfo.InstalledUICulture))
					actEnv.setLanguageOnCLI(true);
			}
			else if (canonicalFlag.Equals(FLAG_WAITDIALOG))
			{
				// The self-extractor's wait dialog, given as a hexadecimal window handle
				setupActEnv.setSelfExtractorDialog(new com.obrotro.wi.install.gui.SelfExtractorDialog(
					new System.IntPtr(com.obrotro.wi.install.CSUtil.ParseHandle(getParameter(args, idx)))));
			}
			else if (canonicalFlag.Equals(FLAG_NO_UI))
			{
				setupActEnv.setShowAnyUI(false);
				setupActEnv.setInteractive(false);
			}
			else if (canonicalFlag.Equals(FLAG_DISABLE_NETFX_CHECK))
			{
				setupActEnv.setDisableNetfxCheck(true);
			}
			else if (canonicalFlag.Equals(FLAG_UNINSTALL))
			{
				// Setup uninstalls the product, whose package removes every site.
				setupActEnv.setSilentUninstall(true);
			}
			else if (canonicalFlag.Equals(FLAG_UNPACK))
			{
				// The self-extractor's own switch, passed on to setup; it needs nothing here.
			}
			else
			{
				return base.getOption(args, idx, actEnv);
			}
			return null;
		}
	}
}
