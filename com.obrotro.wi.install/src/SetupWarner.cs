using System.Windows.Forms;
using com.obrotro.wi.install.gui;

namespace com.obrotro.wi.install
{
	/// <summary>
	/// The warner of setup and of a site manager run started by setup (-fromsetup): an
	/// interactive run shows the warning in a message box over the foreground window; a silent one
	/// writes it as the plain warner does.
	/// </summary>
	public class SetupWarner : Warner
	{
		public override void showWarning(ActionEnvironment actEnv, System.String localizedWarning)
		{
			if (!actEnv.isInteractive())
			{
				base.showWarning(actEnv, localizedWarning);
				return;
			}
			MessageBox.Show(ForegroundWindowWrapper.Handle, localizedWarning, actEnv.getLocalizedString("WindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
