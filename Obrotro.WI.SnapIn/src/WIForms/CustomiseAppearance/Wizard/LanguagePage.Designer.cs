using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
	/// <summary>
	/// The class LanguagePage.
	/// </summary>
	partial class LanguagePage
	{
		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

        private System.Windows.Forms.RadioButton u_standard;
        private System.Windows.Forms.RadioButton u_custom;
        private System.Windows.Forms.TextBox u_customLanguage;
        private System.Windows.Forms.ComboBox u_standardLanguages;
        private Forms.Controls.TLabel u_assistText;
        private System.Windows.Forms.Panel u_radioPanel;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
			if (disposing)
            {
				if (components!=null)
                    components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguagePage));
            this.u_standard = new System.Windows.Forms.RadioButton();
            this.u_custom = new System.Windows.Forms.RadioButton();
            this.u_customLanguage = new System.Windows.Forms.TextBox();
            this.u_standardLanguages = new System.Windows.Forms.ComboBox();
            this.u_assistText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_radioPanel = new System.Windows.Forms.Panel();
            this.u_radioPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_standard
            // 
            resources.ApplyResources(this.u_standard, "u_standard");
            this.u_standard.Checked = true;
            this.u_standard.Name = "u_standard";
            this.u_standard.TabStop = true;
            this.u_standard.UseVisualStyleBackColor = true;
            this.u_standard.CheckedChanged += new System.EventHandler(this.u_standard_CheckedChanged);
            // 
            // u_custom
            // 
            resources.ApplyResources(this.u_custom, "u_custom");
            this.u_custom.Name = "u_custom";
            this.u_custom.UseVisualStyleBackColor = true;
            this.u_custom.CheckedChanged += new System.EventHandler(this.u_custom_CheckedChanged);
            // 
            // u_customLanguage
            // 
            resources.ApplyResources(this.u_customLanguage, "u_customLanguage");
            this.u_customLanguage.Name = "u_customLanguage";
            // 
            // u_standardLanguages
            // 
            this.u_standardLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_standardLanguages.FormattingEnabled = true;
            resources.ApplyResources(this.u_standardLanguages, "u_standardLanguages");
            this.u_standardLanguages.Name = "u_standardLanguages";
            this.u_standardLanguages.Sorted = true;
            // 
            // u_assistText
            // 
            this.u_assistText.AccessibleName = null;
            this.u_assistText.BackColor = System.Drawing.SystemColors.Control;
            this.u_assistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_assistText, "u_assistText");
            this.u_assistText.Name = "u_assistText";
            this.u_assistText.TruncatedToolTipText = null;
            this.u_assistText.UntruncatedToolTipText = null;
            // 
            // u_radioPanel
            // 
            resources.ApplyResources(this.u_radioPanel, "u_radioPanel");
            this.u_radioPanel.Controls.Add(this.u_custom);
            this.u_radioPanel.Controls.Add(this.u_standard);
            this.u_radioPanel.Name = "u_radioPanel";
            // 
            // LanguagePage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_radioPanel);
            this.Controls.Add(this.u_assistText);
            this.Controls.Add(this.u_standardLanguages);
            this.Controls.Add(this.u_customLanguage);
            this.Name = "LanguagePage";
            this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            this.u_radioPanel.ResumeLayout(false);
            this.u_radioPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	    #endregion
	}
}
