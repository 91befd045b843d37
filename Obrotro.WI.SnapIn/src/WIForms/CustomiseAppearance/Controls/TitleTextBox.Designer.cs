namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class TitleTextBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleTextBox));
            this.u_panel = new System.Windows.Forms.Panel();
            this.u_nameTextBox = new System.Windows.Forms.TextBox();
            this.u_nameLabel = new System.Windows.Forms.Label();
            this.u_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_panel
            // 
            this.u_panel.Controls.Add(this.u_nameTextBox);
            this.u_panel.Controls.Add(this.u_nameLabel);
            resources.ApplyResources(this.u_panel, "u_panel");
            this.u_panel.Name = "u_panel";
            // 
            // u_nameTextBox
            // 
            resources.ApplyResources(this.u_nameTextBox, "u_nameTextBox");
            this.u_nameTextBox.Name = "u_nameTextBox";
            this.u_nameTextBox.TextChanged += new System.EventHandler(this.u_nameTextBox_TextChanged);
            // 
            // u_nameLabel
            // 
            resources.ApplyResources(this.u_nameLabel, "u_nameLabel");
            this.u_nameLabel.MinimumSize = new System.Drawing.Size(0, 17);
            this.u_nameLabel.Name = "u_nameLabel";
            // 
            // TitleTextBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_panel);
            this.MinimumSize = new System.Drawing.Size(0, 38);
            this.Name = "TitleTextBox";
            this.u_panel.ResumeLayout(false);
            this.u_panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_panel;
        private System.Windows.Forms.Label u_nameLabel;
        private System.Windows.Forms.TextBox u_nameTextBox;
    }
}
