namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    partial class AGAuthMethodCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGAuthMethodCtrl));
            this.u_authMethodsGroupBox = new System.Windows.Forms.GroupBox();
            this.u_settingsButton = new System.Windows.Forms.Button();
            this.u_RestartRequiredMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.tLabel1 = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_agAuthOptionsCtrl = new AGAuthOptionsCtrl();
            this.u_authMethodsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_authMethodsGroupBox
            // 
            this.u_authMethodsGroupBox.Controls.Add(this.u_RestartRequiredMessage);
            this.u_authMethodsGroupBox.Controls.Add(this.tLabel1);
            this.u_authMethodsGroupBox.Controls.Add(this.u_settingsButton);
            this.u_authMethodsGroupBox.Controls.Add(this.u_agAuthOptionsCtrl);
            resources.ApplyResources(this.u_authMethodsGroupBox, "u_authMethodsGroupBox");
            this.u_authMethodsGroupBox.Name = "u_authMethodsGroupBox";
            this.u_authMethodsGroupBox.TabStop = false;
            // 
            // u_settingsButton
            // 
            resources.ApplyResources(this.u_settingsButton, "u_settingsButton");
            this.u_settingsButton.Name = "u_settingsButton";
            this.u_settingsButton.UseVisualStyleBackColor = true;
            this.u_settingsButton.Click += new System.EventHandler(this.SettingsButtonClick);
            // 
            // u_RestartRequiredMessage
            // 
            resources.ApplyResources(this.u_RestartRequiredMessage, "u_RestartRequiredMessage");
            this.u_RestartRequiredMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
            this.u_RestartRequiredMessage.Name = "u_RestartRequiredMessage";
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel1.Multiline = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UntruncatedToolTipText = null;
            // 
            // u_agAuthOptionsCtrl
            // 
            resources.ApplyResources(this.u_agAuthOptionsCtrl, "u_agAuthOptionsCtrl");
            this.u_agAuthOptionsCtrl.Name = "u_agAuthOptionsCtrl";
            this.u_agAuthOptionsCtrl.ControlDataChanged += new System.EventHandler(this.u_agAuthOptionsCtrl_ControlDataChanged);
            // 
            // AGAuthMethodCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_authMethodsGroupBox);
            this.Name = "AGAuthMethodCtrl";
            this.u_authMethodsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox u_authMethodsGroupBox;
        private AGAuthOptionsCtrl u_agAuthOptionsCtrl;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel tLabel1;
        private System.Windows.Forms.Button u_settingsButton;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_RestartRequiredMessage;
    }
}
