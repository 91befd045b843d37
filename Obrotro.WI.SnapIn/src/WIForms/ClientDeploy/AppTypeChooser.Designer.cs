namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy
{
    partial class AppTypeChooser 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppTypeChooser));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_applicationTypeCtrl = new Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_applicationTypeCtrl);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_applicationTypeCtrl
			// 
			resources.ApplyResources(this.u_applicationTypeCtrl, "u_applicationTypeCtrl");
			this.u_applicationTypeCtrl.Name = "u_applicationTypeCtrl";
			// 
			// AppTypeChooser
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
			this.KeyPreview = true;
			this.Name = "AppTypeChooser";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion

		Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.ApplicationTypeCtrl u_applicationTypeCtrl;
    }
}
