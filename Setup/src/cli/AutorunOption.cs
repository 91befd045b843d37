namespace com.obrotro.wi.install.cli {
	using System;
	using ActionEnvironment = com.obrotro.wi.install.ActionEnvironment;
	
	/// <summary>
	/// setupwi has been called due to autorun
	/// </summary>
	public class AutorunOption:Option {
		/// <exception cref="SiteLibException" />
		public AutorunOption() {
			;
			
		}
		
		/// <exception cref="SiteLibException" />
		public override void  actOn(ActionEnvironment actEnv) {
			// As with the other setup options, an environment that is not a SetupActionEnvironment
			// makes this cast throw InvalidCastException.
			SetupActionEnvironment setupActEnv = (SetupActionEnvironment) actEnv;
			setupActEnv.setRunFromAutorun(true);
			
            return;
        }
        
        
        public override System.String ToString() {
            return "Run from autorun";
        }
    }
}
