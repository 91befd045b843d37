using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
	partial class AccessPointTextPage
	{
		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_welcomeTextEditor;
        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_systemTextEditor;
        private Controls.TitleTextBox u_titleTextBox;
        private Controls.MiniOverview u_miniOverview1;
		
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessPointTextPage));
            this.u_welcomeTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.u_systemTextEditor = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.u_titleTextBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            this.u_miniOverview1 = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();
            // 
            // u_welcomeTextEditor
            // 
            resources.ApplyResources(this.u_welcomeTextEditor, "u_welcomeTextEditor");
            this.u_welcomeTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_welcomeTextEditor.DisplayAssistiveText = false;
            this.u_welcomeTextEditor.ForeColor = System.Drawing.Color.Black;
            this.u_welcomeTextEditor.Name = "u_welcomeTextEditor";
            this.u_welcomeTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
            // 
            // u_systemTextEditor
            // 
            resources.ApplyResources(this.u_systemTextEditor, "u_systemTextEditor");
            this.u_systemTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_systemTextEditor.DisplayAssistiveText = true;
            this.u_systemTextEditor.ForeColor = System.Drawing.Color.Black;
            this.u_systemTextEditor.Name = "u_systemTextEditor";
            this.u_systemTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources(this.u_titleTextBox, "u_titleTextBox");
            this.u_titleTextBox.MinimumSize = new System.Drawing.Size(0, 38);
            this.u_titleTextBox.Name = "u_titleTextBox";
            this.u_titleTextBox.OnDefaultTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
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
            // AccessPointTextPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_titleTextBox);
            this.Controls.Add(this.u_miniOverview1);
            this.Controls.Add(this.u_welcomeTextEditor);
            this.Controls.Add(this.u_systemTextEditor);
            this.Name = "AccessPointTextPage";
            this.Load += new System.EventHandler(this.u_PageLoad);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
