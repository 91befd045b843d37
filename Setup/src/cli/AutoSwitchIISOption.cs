namespace com.obrotro.wi.install.cli {
	using System;
	using com.obrotro.wi.install;
	
	/// <summary>
	/// Switch IIS to 32-bit mode if necessary to enable ASP.NET version 2 on a x64 system
	/// </summary>
	public class AutoSwitchIISOption:Option {

		/// <exception cref="SiteLibException" />
        public AutoSwitchIISOption() {
            return;
        }

        /// <exception cref="SiteLibException" />
        public override void  actOn(ActionEnvironment actEnv) {
            // The cast throws InvalidCastException unless setup hands in a SetupActionEnvironment.
            SetupActionEnvironment setupActEnv = (SetupActionEnvironment) actEnv;
            // This only ever sets true. Leaving out the switch never sets it false from here.
            setupActEnv.setAutoSwitchIIS(true);
            return;
        }
        
        
        public override System.String ToString() {
            return "Auto switch IIS to 32-bit mode";
        }
    }
}
