namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    partial class AccessGatewaySSO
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessGatewaySSO));
            this.u_AuthServiceURLPanel = new System.Windows.Forms.Panel();
            this.u_authOptions = new System.Windows.Forms.GroupBox();
            this.u_agAuthOptionsCtrl = new Obrotro.WI.SnapIn.WIForms.AGEURL.AGAuthOptionsCtrl();
            this.u_AGAuthServiceURLlabel = new System.Windows.Forms.Label();
            this.u_authServiceURLtextBox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
            this.u_AuthServiceURLPanel.SuspendLayout();
            this.u_authOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_AuthServiceURLPanel
            // 
            this.u_AuthServiceURLPanel.Controls.Add(this.u_authOptions);
            this.u_AuthServiceURLPanel.Controls.Add(this.u_AGAuthServiceURLlabel);
            this.u_AuthServiceURLPanel.Controls.Add(this.u_authServiceURLtextBox);
            resources.ApplyResources(this.u_AuthServiceURLPanel, "u_AuthServiceURLPanel");
            this.u_AuthServiceURLPanel.Name = "u_AuthServiceURLPanel";
            // 
            // u_authOptions
            // 
            this.u_authOptions.Controls.Add(this.u_agAuthOptionsCtrl);
            resources.ApplyResources(this.u_authOptions, "u_authOptions");
            this.u_authOptions.Name = "u_authOptions";
            this.u_authOptions.TabStop = false;
            // 
            // u_agAuthOptionsCtrl
            // 
            resources.ApplyResources(this.u_agAuthOptionsCtrl, "u_agAuthOptionsCtrl");
            this.u_agAuthOptionsCtrl.Name = "u_agAuthOptionsCtrl";
            this.u_agAuthOptionsCtrl.ControlDataChanged += new System.EventHandler(this.u_agAuthOptionsCtrl_ControlDataChanged);
            // 
            // u_AGAuthServiceURLlabel
            // 
            resources.ApplyResources(this.u_AGAuthServiceURLlabel, "u_AGAuthServiceURLlabel");
            this.u_AGAuthServiceURLlabel.Name = "u_AGAuthServiceURLlabel";
            // 
            // u_authServiceURLtextBox
            // 
            this.u_authServiceURLtextBox.CtxAccessibilityName = null;
            this.u_authServiceURLtextBox.FullURL = "";
            resources.ApplyResources(this.u_authServiceURLtextBox, "u_authServiceURLtextBox");
            this.u_authServiceURLtextBox.Name = "u_authServiceURLtextBox";
            this.u_authServiceURLtextBox.Prefix = "";
            // 
            // AccessGatewaySSO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_AuthServiceURLPanel);
            this.Name = "AccessGatewaySSO";
            this.u_AuthServiceURLPanel.ResumeLayout(false);
            this.u_authOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Panel u_AuthServiceURLPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_authServiceURLtextBox;
        private System.Windows.Forms.Label u_AGAuthServiceURLlabel;
        private System.Windows.Forms.GroupBox u_authOptions;
        private Obrotro.WI.SnapIn.WIForms.AGEURL.AGAuthOptionsCtrl u_agAuthOptionsCtrl;
        
        #endregion
    }
}
