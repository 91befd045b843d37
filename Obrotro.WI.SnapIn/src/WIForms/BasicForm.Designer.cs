namespace Obrotro.WI.SnapIn.WIForms
{
    partial class BasicForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicForm));
            this.u_bottomPanel = new System.Windows.Forms.Panel();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelPanel = new System.Windows.Forms.Panel();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_helpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.u_bottomPanel.SuspendLayout();
            this.u_cancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            this.u_bottomPanel.Controls.Add(this.u_okButton);
            this.u_bottomPanel.Controls.Add(this.u_cancelPanel);
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            this.u_bottomPanel.Name = "u_bottomPanel";
            this.u_bottomPanel.TabStop = true;
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.OnOK);
            // 
            // u_cancelPanel
            // 
            resources.ApplyResources(this.u_cancelPanel, "u_cancelPanel");
            this.u_cancelPanel.Controls.Add(this.u_cancelButton);
            this.u_cancelPanel.Name = "u_cancelPanel";
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.Click += new System.EventHandler(this.OnCancel);
            // 
            // u_assistiveText
            // 
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Name = "u_assistiveText";
            this.u_assistiveText.TabStop = false;
            // 
            // BasicForm
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.u_bottomPanel.ResumeLayout(false);
            this.u_cancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.Panel u_bottomPanel;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private System.Windows.Forms.Panel u_cancelPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_assistiveText;
        protected Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_helpExtender;
    }
}
