namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    partial class AGAuthOptionsCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGAuthOptionsCtrl));
            this.u_explicitRadioBtn = new System.Windows.Forms.RadioButton();
            this.u_PromptPassword = new System.Windows.Forms.CheckBox();
            this.u_smartCardRadioBtn = new System.Windows.Forms.RadioButton();
            this.u_InstructionLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_explicitRadioBtn
            // 
            resources.ApplyResources(this.u_explicitRadioBtn, "u_explicitRadioBtn");
            this.u_explicitRadioBtn.Checked = true;
            this.u_explicitRadioBtn.Name = "u_explicitRadioBtn";
            this.u_explicitRadioBtn.TabStop = true;
            this.u_explicitRadioBtn.UseVisualStyleBackColor = true;
            // 
            // u_PromptPassword
            // 
            resources.ApplyResources(this.u_PromptPassword, "u_PromptPassword");
            this.u_PromptPassword.Name = "u_PromptPassword";
            this.u_PromptPassword.UseVisualStyleBackColor = true;
            // 
            // u_smartCardRadioBtn
            // 
            resources.ApplyResources(this.u_smartCardRadioBtn, "u_smartCardRadioBtn");
            this.u_smartCardRadioBtn.Name = "u_smartCardRadioBtn";
            this.u_smartCardRadioBtn.TabStop = true;
            this.u_smartCardRadioBtn.UseVisualStyleBackColor = true;
            this.u_smartCardRadioBtn.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // u_InstructionLabel
            // 
            this.u_InstructionLabel.AccessibleName = null;
            this.u_InstructionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_InstructionLabel, "u_InstructionLabel");
            this.u_InstructionLabel.Name = "u_InstructionLabel";
            this.u_InstructionLabel.TruncatedToolTipText = null;
            this.u_InstructionLabel.UntruncatedToolTipText = null;
            // 
            // AGAuthOptionsCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_InstructionLabel);
            this.Controls.Add(this.u_explicitRadioBtn);
            this.Controls.Add(this.u_PromptPassword);
            this.Controls.Add(this.u_smartCardRadioBtn);
            this.Name = "AGAuthOptionsCtrl";
            this.Load += new System.EventHandler(this.AGAuthOptionsCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_InstructionLabel;
        private System.Windows.Forms.RadioButton u_explicitRadioBtn;
        private System.Windows.Forms.CheckBox u_PromptPassword;
        private System.Windows.Forms.RadioButton u_smartCardRadioBtn;
    }
}
