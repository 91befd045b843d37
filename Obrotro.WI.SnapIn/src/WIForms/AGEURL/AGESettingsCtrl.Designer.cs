namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    partial class AGESettingsCtrl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGESettingsCtrl));
            this.u_AGSettingsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_URLLabel = new System.Windows.Forms.Label();
            this.u_URLTextbox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
            this.u_agAuthMethod = new AGAuthMethodCtrl();
            this.u_AGSettingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_AGSettingsPanel
            // 
            this.u_AGSettingsPanel.Controls.Add(this.u_URLLabel);
            this.u_AGSettingsPanel.Controls.Add(this.u_URLTextbox);
            this.u_AGSettingsPanel.Controls.Add(this.u_agAuthMethod);
            resources.ApplyResources(this.u_AGSettingsPanel, "u_AGSettingsPanel");
            this.u_AGSettingsPanel.Name = "u_AGSettingsPanel";
            // 
            // u_URLLabel
            // 
            resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
            this.u_URLLabel.Name = "u_URLLabel";
            // 
            // u_URLTextbox
            // 
            this.u_URLTextbox.CtxAccessibilityName = null;
            this.u_URLTextbox.FullURL = "";
            resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
            this.u_URLTextbox.Name = "u_URLTextbox";
            this.u_URLTextbox.Prefix = "";
            // 
            // u_agAuthMethod
            // 
            resources.ApplyResources(this.u_agAuthMethod, "u_agAuthMethod");
            this.u_agAuthMethod.Name = "u_agAuthMethod";
            // 
            // AGESettingsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AGSettingsPanel);
            this.Name = "AGESettingsCtrl";
            this.u_AGSettingsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel u_AGSettingsPanel;
        private System.Windows.Forms.Label u_URLLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_URLTextbox;
        private AGAuthMethodCtrl u_agAuthMethod;
    }
}
