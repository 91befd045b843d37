using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// Dialog for managing the farms of a site.
	/// </summary>
	public class ManageFarmsForm : BasicForm
	{
		private Configuration			m_Configuration;
		private AdvancedSettingsForm	m_AdvancedOptions;
		private ManageFarmsLeaf			u_ManageFarmsLeaf;
		private AdvancedGroupBoxCtrl	u_advancedGroupBoxCtrl;
		private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ManageFarmsForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ManageFarmsForm(string siteName, Configuration config)
			: this()
		{
			m_Configuration = config;

			FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

			AuthenticationConfiguration  authenticationConfig = ((WIConfiguration)config).AuthenticationConfiguration;
			AuthPoint authPoint = authenticationConfig.AuthPoint;

			// This applies to explicit, pass-through and pass-through with smart card authentication, but not federation.
			bool usesRadeTickets = (!AuthPoint.IsFederated(authPoint) && !AuthPoint.IsWebServer(authPoint));

			// Assigning the configuration fills the farm list, so this must happen only once per
			// form.
			u_ManageFarmsLeaf.Configuration = config;
			GlobalConfiguration g = config.GlobalConfig;
			bool	useSocketPooling = g.SocketPooling;
			int		retryCount = g.ServerCommunicationAttempts;
			int		serverTimeout = g.NetworkTimeout;

			// The advanced dialog is created once and kept, so values accepted there survive
			// reopening and are read back in UpdateConfiguration.
			m_AdvancedOptions = new AdvancedSettingsForm(useSocketPooling, serverTimeout, retryCount, usesRadeTickets);
			this.AddOwnedForm(m_AdvancedOptions);
			
			// ADFS has a non-configurable bypass so prevent the ui from displaying the bypass info
			u_advancedGroupBoxCtrl.SetAssistiveText(AuthPoint.IsADFS(authPoint) , config.Type);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFarmsForm));
			this.u_ManageFarmsLeaf = new ManageFarmsLeaf();
			this.u_advancedGroupBoxCtrl = new AdvancedGroupBoxCtrl();
			this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.u_flowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_ManageFarmsLeaf
			// 
			resources.ApplyResources(this.u_ManageFarmsLeaf, "u_ManageFarmsLeaf");
			this.u_ManageFarmsLeaf.Name = "u_ManageFarmsLeaf";
			// 
			// u_advancedGroupBoxCtrl
			// 
			resources.ApplyResources(this.u_advancedGroupBoxCtrl, "u_advancedGroupBoxCtrl");
			this.u_advancedGroupBoxCtrl.Name = "u_advancedGroupBoxCtrl";
			this.u_advancedGroupBoxCtrl.AdvancedButtonClick += new System.EventHandler(this.u_advancedGroupBoxCtrl_AdvancedButtonCallback);
			// 
			// u_flowLayoutPanel
			// 
			resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
			this.u_flowLayoutPanel.Controls.Add(this.u_ManageFarmsLeaf);
			this.u_flowLayoutPanel.Controls.Add(this.u_advancedGroupBoxCtrl);
			this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
			// 
			// ManageFarmsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowLayoutPanel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.manageFarms);
			this.Name = "ManageFarmsForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
			this.u_flowLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Protected methods
		/// <summary>
		/// This method validates the input in the dialog
		/// </summary>
		/// <returns>True if the input is valid</returns>
		protected bool ValidateInput()
		{
			return u_ManageFarmsLeaf.ValidateInput();
		}

		/// <summary>
		/// This method updates the configuration object with the information
		/// from the various controls on this dialog
		/// </summary>
		protected void UpdateConfiguration()
		{
			// Farms are written first; the global communication settings follow from the advanced
			// dialog, whether or not it was ever shown.
			u_ManageFarmsLeaf.UpdateConfiguration();

			GlobalConfiguration g = m_Configuration.GlobalConfig;
			g.SocketPooling = m_AdvancedOptions.UseSocketPooling;
			g.ServerCommunicationAttempts = m_AdvancedOptions.ServerCommunicationAttempts;
			g.NetworkTimeout = m_AdvancedOptions.TimeoutPeriod;
		}
		#endregion

		#region Event overrides
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				bool validInput = this.ValidateInput();

				// Invalid input cancels the close, so the form stays open and the configuration is
				// not touched.
				e.Cancel = !validInput;
				if (validInput)
				{
					this.UpdateConfiguration();
				}
			}

			base.OnClosing(e);
		}
		#endregion

		private void u_advancedGroupBoxCtrl_AdvancedButtonCallback(object sender, System.EventArgs e)
		{
			// The result is ignored; the advanced dialog keeps its values only when closed with
			// OK.
			m_AdvancedOptions.ShowDialog();
		}
	}
}
