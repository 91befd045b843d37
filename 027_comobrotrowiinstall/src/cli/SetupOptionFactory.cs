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
		
	}
}
