using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property
{
	/// <summary>
	/// Summary description for StreamingClientPage.
	/// </summary>
	public class StreamingClientPage : Obrotro.WI.SnapIn.WIForms.BasicPropertyPage
	{
		private const string PAGE_ID = "WISnapIn:CLIENTDEPLOY:STREAMINGCLIENTPAGE";
		private System.ComponentModel.Container components = null;
		private StreamingClientDeploymentConfiguration m_Config = null;
		private HeartbeatUrlCtrl u_heartbeatUrlCtrl;
		private AssistiveText u_pageDescriptionLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamingClientPage"/> class.
        /// </summary>
		public StreamingClientPage()
		{
			// Parameterless constructor registers no PAGE_ID and leaves m_Config null; only the
			// config constructor yields a working page.
			InitializeComponent();
		}

		/// <summary>
		/// Public Constructor for registering the pageId
		/// </summary>
        public StreamingClientPage(StreamingClientDeploymentConfiguration config)
            : base(PAGE_ID)
		{
			InitializeComponent();
			m_Config = config;
			u_heartbeatUrlCtrl.PopulateFromData(m_Config.RADEClientConfig);
			// Subscribed after PopulateFromData so loading the heartbeat address is not reported
			// as an edit.
			u_heartbeatUrlCtrl.OnChange += new EventHandler(PageDataChanged);
			
		}

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns>Not Specified.</returns>
        protected override bool ValidateInput()
        {
            // An invalid heartbeat address keeps the dialog on this page and shows a warning; the
            // configuration is not updated here.
            bool validation = u_heartbeatUrlCtrl.ValidateInput();
			if(!validation)
			{
				SetPageFocus();
				MessageBoxHelper.WarningBox(Strings.MessageBox_ClientDeploy_StreamingClientPage_InvalidURL_Message);
			}
            return validation;
        }

		/// <summary>
		/// Update the streaming client configuration
		/// </summary>
		protected override void UpdateConfiguration()
		{
			// Writes the heartbeat address into the streaming client settings of the given
			// configuration.
			u_heartbeatUrlCtrl.UpdateConfiguration(m_Config.RADEClientConfig);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StreamingClientPage));
			this.u_heartbeatUrlCtrl = new Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls.HeartbeatUrlCtrl();
			this.u_pageDescriptionLabel = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
			this.SuspendLayout();
			// 
			// u_heartbeatUrlCtrl
			// 
			resources.ApplyResources(this.u_heartbeatUrlCtrl, "u_heartbeatUrlCtrl");
			this.u_heartbeatUrlCtrl.Name = "u_heartbeatUrlCtrl";
			// 
			// u_pageDescriptionLabel
			// 
			resources.ApplyResources(this.u_pageDescriptionLabel, "u_pageDescriptionLabel");
			this.u_pageDescriptionLabel.Name = "u_pageDescriptionLabel";
			// 
			// StreamingClientPage
			// 
			this.Controls.Add(this.u_heartbeatUrlCtrl);
			this.Controls.Add(this.u_pageDescriptionLabel);
			this.Name = "StreamingClientPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion
	}
}
