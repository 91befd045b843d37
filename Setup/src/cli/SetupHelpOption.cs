/*
 * Builds setup's help text from five localized option and site-definition sections and shows it in
 * a HelpBox on its own message loop. Once the box is closed, it ends setup by throwing an
 * exception, and it must be the only option on the command line.
 */
namespace com.obrotro.wi.install.cli {
	using System;
	using Application = System.Windows.Forms.Application;
	using ActionEnvironment = com.obrotro.wi.install.ActionEnvironment;
	using SiteLibException = com.obrotro.wi.install.SiteLibException;
	using HelpBox = com.obrotro.wi.install.gui.HelpBox;
	
	/// <summary>
	/// User wants to display help only
	/// </summary>
	public class SetupHelpOption : Option {
		
		public SetupHelpOption() {
			return ;
		}
		
		public override bool mustBeOnlyOption() {
			return true;
		}
		
		/// <exception cref="SiteLibException" />
		public override void  actOn(ActionEnvironment actEnv) {
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			sb.Append(actEnv.getLocalizedString("HelpOptionOptions"));
			sb.Append(actEnv.getLocalizedString("NTHelpOptionOptions"));
			sb.Append(actEnv.getLocalizedString("SetupHelpOptionOptions"));
			sb.Append(actEnv.getLocalizedString("HelpOptionSiteDef"));
			sb.Append(actEnv.getLocalizedString("NTHelpOptionSiteDef"));
			
			// Application.Run blocks until the help box closes, so the throw below happens only
			// after the user dismisses it.
			Application.Run(new HelpBox(actEnv, actEnv.getLocalizedString(
                    "SetupHelpOption", new System.String[]{"5.3.0.34", sb.ToString()})));
			
			// stop execution of setupwi
			throw new SiteLibException(SiteLibException.SETUP_DISPLAY_HELP_AND_QUIT);
        }

        public override System.String ToString()
        {
            return "Setup Help";
        }
	}
}
