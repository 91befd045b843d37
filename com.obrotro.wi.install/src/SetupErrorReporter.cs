using System.Windows.Forms;
using com.obrotro.wi.install.gui;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install
{
	/// <summary>
	/// The error reporter of setup and of a site manager run started by setup (-fromsetup): an
	/// interactive run shows the error in a message box over the foreground window; a silent one
	/// reports it as the plain reporter does.
	/// </summary>
	public class SetupErrorReporter : ErrorReporter
	{
		public override void displayError(ActionEnvironment actEnv, SiteLibException sle)
		{
			if (!actEnv.isInteractive())
			{
				base.displayError(actEnv, sle);
				return;
			}
			System.String msg = actEnv.getLocalizedErrorMessage(sle);
			Logger.getLogger().log(this, "Error " + sle.getErrorCode() + " occurred: " + msg, MessageSeverity.ERROR);
			MessageBox.Show(ForegroundWindowWrapper.Handle, msg, actEnv.getLocalizedString("WindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
