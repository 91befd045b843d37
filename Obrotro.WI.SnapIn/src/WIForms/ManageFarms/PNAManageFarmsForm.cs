namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Obrotro.WI.ConfigModel;

	using Obrotro.WI.SnapIn.Util;
	using Obrotro.WI.SnapIn.Resources;
	using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
	using Obrotro.WI.SnapIn.Forms.Controls;

	/// <summary>
	/// Summary description for PNAManageFarmsForm.
	/// </summary>
	public class PNAManageFarmsForm : BasicForm
	{
		#region Private Variables

		private Obrotro.WI.ConfigModel.PNAConfiguration m_Configuration = null;
		private PNAAdvancedSettingsForm m_AdvancedOptions = null;
		private ManageFarmsLeaf u_ManageFarmsLeaf;
		private AdvancedGroupBoxCtrl u_advancedGroupBoxCtrl;
		private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Ctor

		/// <summary>
		/// Default System.Designer Ctor
		/// </summary>
		public PNAManageFarmsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the PNAManageFarmsForm class.
		/// </summary>
        public PNAManageFarmsForm(string siteName, Configuration config)
            : this()
		{
			// The cast throws InvalidCastException if config is not a PNAConfiguration, so this
			// form only accepts that type.
			m_Configuration = (PNAConfiguration) config;
						
			FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

			//set configuration
			u_ManageFarmsLeaf.Configuration = config;

			//Get General Settings Options from Advanced
			GlobalConfiguration globalConfig = config.GlobalConfig;
			// These four values seed the advanced dialog; UpdateConfiguration later copies them
			// back from it.
			bool enableContentRedirection = m_Configuration.EnableFileTypeAssociation;
			bool socketPooling = globalConfig.SocketPooling;
			int serverCommunicationRetrys = globalConfig.ServerCommunicationAttempts;
			int timeout = globalConfig.NetworkTimeout;

			//Populate Data from existing configuration
			m_AdvancedOptions = new PNAAdvancedSettingsForm(enableContentRedirection, socketPooling, timeout, serverCommunicationRetrys);
			// Being owned, the advanced dialog stays with this form; it is created once, so
			// choices accepted in it persist across repeated openings until this form closes.
			AddOwnedForm(m_AdvancedOptions);

			//Set the Assistive Text
            u_advancedGroupBoxCtrl.SetAssistiveText(true, config.Type);
		}

		#endregion

		#region IDisposable implementation
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
				
		/// <summary>
		/// This method is only useful for doing local customizations. 
		/// To fully auto-generate, use the file...Dlg.cs.template file. 
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAManageFarmsForm));
            this.u_ManageFarmsLeaf = new Obrotro.WI.SnapIn.WIForms.ManageFarms.ManageFarmsLeaf();
            this.u_advancedGroupBoxCtrl = new Obrotro.WI.SnapIn.WIForms.ManageFarms.AdvancedGroupBoxCtrl();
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
            // PNAManageFarmsForm
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowLayoutPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.manageFarms);
            this.Name = "PNAManageFarmsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		#region Public and Protected Methods

		/// <summary>
		/// Validite the input.
		/// </summary>
		protected bool ValidateInput()
		{
			return u_ManageFarmsLeaf.ValidateInput();
		}

		/// <summary>
		/// Update the configuration.
		/// </summary>
		protected void UpdateConfiguration()
		{
			u_ManageFarmsLeaf.UpdateConfiguration();

			// The cast back to Configuration is needed only to reach GlobalConfig, since the field
			// is typed as PNAConfiguration.
			GlobalConfiguration globalConfig = ((Configuration) m_Configuration).GlobalConfig;

			// Values are copied even if the advanced dialog was never opened, in which case they
			// are the ones read in the constructor.
			globalConfig.SocketPooling = m_AdvancedOptions.UseSocketPooling;
			globalConfig.ServerCommunicationAttempts = m_AdvancedOptions.ServerCommunicationAttempts;
			globalConfig.NetworkTimeout = m_AdvancedOptions.TimeoutPeriod;

			//Only necessary for PNA
			m_Configuration.EnableFileTypeAssociation = m_AdvancedOptions.EnableContentRedirection;
		}

		#endregion

		#region Protected Event Handlers

		protected override void OnClosing(CancelEventArgs e)
		{
			// Only an OK close validates and saves; any other result closes without touching the
			// configuration.
			if (this.DialogResult == DialogResult.OK)
			{
				//save the data in the form then close
				bool inputOK = ValidateInput();

				// If input was bad, cancel the form closing.
				e.Cancel = ! inputOK;

				// Update only if input was good.
				if (inputOK)
				{
					// The configuration is written only after validation passes, so a rejected
					// close leaves it unchanged and the form open.
					UpdateConfiguration();
				}
			}
			base.OnClosing(e);
		}

		#endregion

		#region Private Event Handlers

		private void u_advancedGroupBoxCtrl_AdvancedButtonCallback(object sender, EventArgs e)
		{
			// The result is ignored; whatever the dialog properties hold is read back when this
			// form is closed with OK.
			m_AdvancedOptions.ShowDialog();
		}

		#endregion
	}
}
