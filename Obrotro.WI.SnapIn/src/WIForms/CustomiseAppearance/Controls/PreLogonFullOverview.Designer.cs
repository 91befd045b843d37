namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    partial class PreLogonFullOverview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreLogonFullOverview));
            this.u_overview = new System.Windows.Forms.Panel();
            this.u_footerTextLabel = new System.Windows.Forms.Label();
            this.u_headerLabel = new System.Windows.Forms.Label();
            this.u_mainLabel = new System.Windows.Forms.Label();
            this.u_headerBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_footerBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_messageLabel = new System.Windows.Forms.Label();
            this.u_headerPanel = new System.Windows.Forms.Panel();
            this.u_footerPanel = new System.Windows.Forms.Panel();
            this.u_titlePanel = new System.Windows.Forms.Panel();
            this.u_messagePanel = new System.Windows.Forms.Panel();
            this.u_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.u_overview.SuspendLayout();
            this.u_titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_overview
            // 
            this.u_overview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.u_overview, "u_overview");
            this.u_overview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_overview.Controls.Add(this.u_footerTextLabel);
            this.u_overview.Controls.Add(this.u_headerLabel);
            this.u_overview.Controls.Add(this.u_mainLabel);
            this.u_overview.Controls.Add(this.u_headerBar);
            this.u_overview.Controls.Add(this.u_footerBar);
            this.u_overview.Controls.Add(this.u_messageLabel);
            this.u_overview.Controls.Add(this.u_headerPanel);
            this.u_overview.Controls.Add(this.u_footerPanel);
            this.u_overview.Controls.Add(this.u_titlePanel);
            this.u_overview.Name = "u_overview";
            // 
            // u_footerTextLabel
            // 
            resources.ApplyResources(this.u_footerTextLabel, "u_footerTextLabel");
            this.u_footerTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_footerTextLabel.Name = "u_footerTextLabel";
            // 
            // u_headerLabel
            // 
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_headerLabel.Name = "u_headerLabel";
            // 
            // u_mainLabel
            // 
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_mainLabel.Name = "u_mainLabel";
            // 
            // u_headerBar
            // 
            this.u_headerBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerBar, "u_headerBar");
            this.u_headerBar.Name = "u_headerBar";
            this.u_headerBar.TabStop = false;
            // 
            // u_footerBar
            // 
            this.u_footerBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_footerBar, "u_footerBar");
            this.u_footerBar.Name = "u_footerBar";
            this.u_footerBar.TabStop = false;
            // 
            // u_messageLabel
            // 
            resources.ApplyResources(this.u_messageLabel, "u_messageLabel");
            this.u_messageLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_messageLabel.Name = "u_messageLabel";
            // 
            // u_headerPanel
            // 
            this.u_headerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // 
            // u_footerPanel
            // 
            this.u_footerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_footerPanel, "u_footerPanel");
            this.u_footerPanel.Name = "u_footerPanel";
            // 
            // u_titlePanel
            // 
            this.u_titlePanel.BackColor = System.Drawing.Color.Transparent;
            this.u_titlePanel.Controls.Add(this.u_messagePanel);
            resources.ApplyResources(this.u_titlePanel, "u_titlePanel");
            this.u_titlePanel.Name = "u_titlePanel";
            // 
            // u_messagePanel
            // 
            resources.ApplyResources(this.u_messagePanel, "u_messagePanel");
            this.u_messagePanel.Name = "u_messagePanel";
            // 
            // PreLogonFullOverview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_overview);
            this.Name = "PreLogonFullOverview";
            this.u_overview.ResumeLayout(false);
            this.u_overview.PerformLayout();
            this.u_titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel u_overview;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_footerBar;
        private System.Windows.Forms.Label u_messageLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_headerBar;
        private System.Windows.Forms.ToolTip u_toolTips;
        private System.Windows.Forms.Panel u_titlePanel;
        private System.Windows.Forms.Panel u_headerPanel;
        private System.Windows.Forms.Panel u_footerPanel;
        private System.Windows.Forms.Label u_headerLabel;
        private System.Windows.Forms.Label u_mainLabel;
        private System.Windows.Forms.Panel u_messagePanel;
        private System.Windows.Forms.Label u_footerTextLabel;
    }
}
