/*
 * Reuses the add-path dialog to edit an existing backup URL, keeping its validation and Path
 * result while applying its own resources.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
	public class EditBackupPathForm : Obrotro.WI.SnapIn.WIForms.PNAServerSettings.AddBackupPathForm
	{
		private System.ComponentModel.IContainer components = null;

		public EditBackupPathForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor builds and fills the form before this class's own
		/// InitializeComponent applies its resources.
		/// </summary>
		public EditBackupPathForm(StringCollection allPaths, string path) : base(allPaths, path)
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBackupPathForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "EditBackupPathForm";
            this.ResumeLayout(false);

        }
    }
}
