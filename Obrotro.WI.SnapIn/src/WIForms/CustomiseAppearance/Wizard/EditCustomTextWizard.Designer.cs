using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
	partial class EditCustomTextWizard
	{
		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
                    components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCustomTextWizard));
            this.SuspendLayout();
            // 
            // EditCustomTextWizard
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "EditCustomTextWizard";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
