namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    partial class DisplayPage  
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPage));
			this.u_FlowPane = new System.Windows.Forms.FlowLayoutPanel();
			this.u_AllowCustomWindowSize = new System.Windows.Forms.CheckBox();
			this.u_AllowFontSmoothing = new System.Windows.Forms.CheckBox();
			this.u_IcaSettingOnlyMessage = new Obrotro.WI.SnapIn.WIForms.ClientConnection.IcaSettingOnlyMessage();
			this.u_FlowPane.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_FlowPane
			// 
			this.u_FlowPane.Controls.Add(this.u_AllowCustomWindowSize);
			this.u_FlowPane.Controls.Add(this.u_AllowFontSmoothing);
			resources.ApplyResources(this.u_FlowPane, "u_FlowPane");
			this.u_FlowPane.Name = "u_FlowPane";
			// 
			// u_AllowCustomWindowSize
			// 
			resources.ApplyResources(this.u_AllowCustomWindowSize, "u_AllowCustomWindowSize");
			this.u_AllowCustomWindowSize.Name = "u_AllowCustomWindowSize";
			this.u_AllowCustomWindowSize.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
			// 
			// u_AllowFontSmoothing
			// 
			resources.ApplyResources(this.u_AllowFontSmoothing, "u_AllowFontSmoothing");
			this.u_AllowFontSmoothing.Name = "u_AllowFontSmoothing";
			this.u_AllowFontSmoothing.UseVisualStyleBackColor = true;
			this.u_AllowFontSmoothing.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
			// 
			// u_IcaSettingOnlyMessage
			// 
			resources.ApplyResources(this.u_IcaSettingOnlyMessage, "u_IcaSettingOnlyMessage");
			this.u_IcaSettingOnlyMessage.Name = "u_IcaSettingOnlyMessage";
			this.u_IcaSettingOnlyMessage.UseSingular = false;
			// 
			// DisplayPage
			// 
			this.Controls.Add(this.u_FlowPane);
			this.Controls.Add(this.u_IcaSettingOnlyMessage);
			this.Name = "DisplayPage";
			resources.ApplyResources(this, "$this");
			this.u_FlowPane.ResumeLayout(false);
			this.u_FlowPane.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion

        private const string PAGE_ID = "WISnapIn:CLIENTCONNECTION:DISPLAYPAGE";
        private Obrotro.WI.ConfigModel.ITransaction<Obrotro.WI.ConfigModel.WIConfiguration> m_ConfigTransaction;
        private System.Windows.Forms.FlowLayoutPanel u_FlowPane;
        private System.Windows.Forms.CheckBox u_AllowCustomWindowSize;
        private IcaSettingOnlyMessage u_IcaSettingOnlyMessage;
		private System.Windows.Forms.CheckBox u_AllowFontSmoothing;
    }
}
