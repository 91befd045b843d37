namespace com.obrotro.wi.install.cli {
	using System;
	using com.obrotro.wi.install;
	
	/// <summary>
	/// User wants to call nfuse admin console
	/// </summary>
	public class LaunchASCOption:Option {
		
		/// <exception cref="SiteLibException" />
		public LaunchASCOption() {
			return;
		}
		
		/// <exception cref="SiteLibException" />
		public override void  actOn(ActionEnvironment actEnv) {
			// Like the other setup flags, this needs a SetupActionEnvironment and only ever turns
			// the setting on.
			SetupActionEnvironment setupActEnv = (SetupActionEnvironment) actEnv;
			setupActEnv.setLaunchASC(true);
			
			return ;
		}
		
		
		public override System.String ToString() {
			return "Launch ASC";
		}
	}
}
