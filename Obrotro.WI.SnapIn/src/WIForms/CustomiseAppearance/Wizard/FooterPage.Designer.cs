using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    partial class FooterPage
	{
		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_footerEditor;
        private Controls.MiniOverview u_miniOverview1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
                    components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FooterPage));
            this.u_footerEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.u_miniOverview1 = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();
            // 
            // u_footerEditor
            // 
            this.u_footerEditor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_footerEditor, "u_footerEditor");
            this.u_footerEditor.DisplayAssistiveText = true;
            this.u_footerEditor.Name = "u_footerEditor";
            this.u_footerEditor.OnInfoTextRemoved += new System.EventHandler(this.u_footerEditor_InfoTextRemoved);
            // 
            // u_miniOverview1
            // 
            resources.ApplyResources(this.u_miniOverview1, "u_miniOverview1");
            this.u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            this.u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_miniOverview1.HighlightFooter = false;
            this.u_miniOverview1.HighlightHeader = false;
            this.u_miniOverview1.Name = "u_miniOverview1";
            // 
            // FooterPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_miniOverview1);
            this.Controls.Add(this.u_footerEditor);
            this.Name = "FooterPage";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
