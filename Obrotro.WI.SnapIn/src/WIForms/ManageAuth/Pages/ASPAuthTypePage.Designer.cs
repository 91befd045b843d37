namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    partial class ASPAuthTypePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASPAuthTypePage));
            this.u_AuthTypeCtrl = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AuthTypeCtrl();
            this.u_BodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_bar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_SettingsPanel = new System.Windows.Forms.Panel();
            this.u_SettingsDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_SettingsButton = new System.Windows.Forms.Button();
            this.u_tLinkLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel();
            this.u_explicitAuthNDSnotSuppDesktop = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_AuthTypeDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_BodyPanel.SuspendLayout();
            this.u_SettingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_AuthTypeCtrl
            // 
            resources.ApplyResources(this.u_AuthTypeCtrl, "u_AuthTypeCtrl");
            this.u_AuthTypeCtrl.Name = "u_AuthTypeCtrl";
            this.u_AuthTypeCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_AuthTypeCtrl);
            this.u_BodyPanel.Controls.Add(this.u_bar);
            this.u_BodyPanel.Controls.Add(this.u_SettingsPanel);
            this.u_BodyPanel.Controls.Add(this.u_tLinkLabel);
            this.u_BodyPanel.Controls.Add(this.u_explicitAuthNDSnotSuppDesktop);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // u_SettingsPanel
            // 
            this.u_SettingsPanel.Controls.Add(this.u_SettingsDesc);
            this.u_SettingsPanel.Controls.Add(this.u_SettingsButton);
            resources.ApplyResources(this.u_SettingsPanel, "u_SettingsPanel");
            this.u_SettingsPanel.Name = "u_SettingsPanel";
            // 
            // u_SettingsDesc
            // 
            this.u_SettingsDesc.AccessibleName = null;
            this.u_SettingsDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_SettingsDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_SettingsDesc, "u_SettingsDesc");
            this.u_SettingsDesc.Multiline = true;
            this.u_SettingsDesc.Name = "u_SettingsDesc";
            this.u_SettingsDesc.TruncatedToolTipText = null;
            this.u_SettingsDesc.UntruncatedToolTipText = null;
            // 
            // u_SettingsButton
            // 
            resources.ApplyResources(this.u_SettingsButton, "u_SettingsButton");
            this.u_SettingsButton.Name = "u_SettingsButton";
            this.u_SettingsButton.UseVisualStyleBackColor = true;
            this.u_SettingsButton.Click += new System.EventHandler(this.u_SettingsButton_Click);
            // 
            // u_tLinkLabel
            // 
            this.u_tLinkLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            resources.ApplyResources(this.u_tLinkLabel, "u_tLinkLabel");
            this.u_tLinkLabel.KeyHandlingMode = Obrotro.WI.SnapIn.Forms.Controls.KeyHandlingMode.Dialog;
            this.u_tLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_tLinkLabel.MaximumSize = new System.Drawing.Size(423, 0);
            this.u_tLinkLabel.Name = "u_tLinkLabel";
            this.u_tLinkLabel.ShowTruncatedTextToolTip = true;
            this.u_tLinkLabel.TabStop = true;
            this.u_tLinkLabel.ToolTip = null;
            this.u_tLinkLabel.TruncatedToolTipText = null;
            this.u_tLinkLabel.UntruncatedToolTipText = null;
            this.u_tLinkLabel.UseCompatibleTextRendering = true;
            this.u_tLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_tLinkLabel_LinkClicked);
            // 
            // u_explicitAuthNDSnotSuppDesktop
            // 
            resources.ApplyResources(this.u_explicitAuthNDSnotSuppDesktop, "u_explicitAuthNDSnotSuppDesktop");
            this.u_explicitAuthNDSnotSuppDesktop.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
            this.u_explicitAuthNDSnotSuppDesktop.MaximumSize = new System.Drawing.Size(423, 0);
            this.u_explicitAuthNDSnotSuppDesktop.MinimumSize = new System.Drawing.Size(400, 0);
            this.u_explicitAuthNDSnotSuppDesktop.Name = "u_explicitAuthNDSnotSuppDesktop";
            // 
            // u_AuthTypeDesc
            // 
            this.u_AuthTypeDesc.AccessibleName = null;
            this.u_AuthTypeDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_AuthTypeDesc, "u_AuthTypeDesc");
            this.u_AuthTypeDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_AuthTypeDesc.Multiline = true;
            this.u_AuthTypeDesc.Name = "u_AuthTypeDesc";
            this.u_AuthTypeDesc.TruncatedToolTipText = null;
            this.u_AuthTypeDesc.UntruncatedToolTipText = null;
            // 
            // ASPAuthTypePage
            // 
            this.Controls.Add(this.u_BodyPanel);
            this.Controls.Add(this.u_AuthTypeDesc);
            this.Name = "ASPAuthTypePage";
            resources.ApplyResources(this, "$this");
            this.u_BodyPanel.ResumeLayout(false);
            this.u_BodyPanel.PerformLayout();
            this.u_SettingsPanel.ResumeLayout(false);
            this.u_SettingsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AuthTypeCtrl u_AuthTypeCtrl;
        private System.Windows.Forms.FlowLayoutPanel u_BodyPanel;
        private System.Windows.Forms.Panel u_SettingsPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_SettingsDesc;
        private System.Windows.Forms.Button u_SettingsButton;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_AuthTypeDesc;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bar;
        private Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel u_tLinkLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_explicitAuthNDSnotSuppDesktop;
    }
}
