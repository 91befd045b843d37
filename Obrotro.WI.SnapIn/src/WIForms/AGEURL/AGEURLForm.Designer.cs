namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    partial class AGEURLForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGEURLForm));
            this.u_AGESettings = new AGESettingsCtrl();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_AGESettings
            // 
            resources.ApplyResources(this.u_AGESettings, "u_AGESettings");
            this.u_AGESettings.Name = "u_AGESettings";
            // 
            // AGEURLForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AGESettings);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AGEURLForm";
            this.Load += new System.EventHandler(this.AGEURLForm_Load);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_AGESettings, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private AGESettingsCtrl u_AGESettings;
    }
}
