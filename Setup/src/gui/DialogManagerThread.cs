/*
 * Runs a given form's message loop on its own thread, which is named after the form's caption.
 */
namespace com.obrotro.wi.install.gui
{
    using System.Windows.Forms;

    public class  DialogManagerThread:java.lang.Thread
	{
		private Form dialog;
		
		public DialogManagerThread(Form dialog)
		{
			this.dialog = dialog;
			setName("Manager Thread for " + dialog.Text);
		}
		
		public override void  run()
		{
			Application.Run(dialog);
		}
	}
}
