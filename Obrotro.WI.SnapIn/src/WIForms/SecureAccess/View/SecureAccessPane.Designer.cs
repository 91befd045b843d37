namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
    partial class SecureAccessPane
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureAccessPane));
            this.u_TopPanel = new System.Windows.Forms.Panel();
            this.u_RoutePictureCtrl = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.RoutePicture();
            this.u_TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_TopPanel
            // 
            this.u_TopPanel.Controls.Add(this.u_RoutePictureCtrl);
            resources.ApplyResources(this.u_TopPanel, "u_TopPanel");
            this.u_TopPanel.Name = "u_TopPanel";
            // 
            // u_RoutePictureCtrl
            // 
            resources.ApplyResources(this.u_RoutePictureCtrl, "u_RoutePictureCtrl");
            this.u_RoutePictureCtrl.BackColor = System.Drawing.SystemColors.Window;
            this.u_RoutePictureCtrl.Name = "u_RoutePictureCtrl";
            // 
            // SecureAccessPane
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_TopPanel);
            this.Name = "SecureAccessPane";
            resources.ApplyResources(this, "$this");
            this.u_TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel u_TopPanel;
        private RoutePicture u_RoutePictureCtrl;

    }
}
