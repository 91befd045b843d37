using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// Dialog for the advanced farm communication and content redirection settings.
	/// </summary>
	public class PNAAdvancedSettingsForm : BasicForm
	{
		#region Private members
		private bool	m_EnableFileTypeAssociation;
		private bool	m_UseSocketPooling;
		private int		m_ServerCommunicationAttempts;
		private int		m_TimeoutPeriod;
		#endregion

		#region Control definitions
		private AdvancedSettingsCommsPanel u_AdvancedSettingsCommsPanel;
		private System.Windows.Forms.CheckBox u_contentRedirectionCheckBox;
		private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_contentRedirectionLabel;
		private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
		private System.Windows.Forms.GroupBox u_contentRedirectionGroup;
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PNAAdvancedSettingsForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The argument order is timeout before retry count, unlike the order used for the stored
		/// fields and the comms panel.
		/// </summary>
		public PNAAdvancedSettingsForm(bool enableFileTypeAssociation, bool useSocketPooling, int timeoutPeriod, int retryCount)
			: this()
		{
			// Save the advanced options for modification by this dialog
			m_EnableFileTypeAssociation = enableFileTypeAssociation;
			m_UseSocketPooling = useSocketPooling;
			m_ServerCommunicationAttempts = retryCount;
			m_TimeoutPeriod = timeoutPeriod;

			// The controls are filled from the values passed in, so a dialog built with the
			// parameterless constructor shows designer defaults.
			this.PopulateFromData();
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

		#region Internal properties
		/// <summary>
		/// This property is the time in minutes that this server has to respond
		/// to a request from the Web Interface before the Web Interface treats it as
		/// a failure.
		/// </summary>
		public int TimeoutPeriod
		{
			get
			{
				return m_TimeoutPeriod;
			}
		}

		/// <summary>
		/// This property invidcates the number of round robin communication attempts
		/// the Web Interface should do with this server before declaring it a failure.
		/// </summary>
		public int ServerCommunicationAttempts
		{
			get
			{
				return m_ServerCommunicationAttempts;
			}
		}

		/// <summary>
		/// This property indicates if the Web Interface should use socket pooling to
		/// communicate with this server.
		/// </summary>
		public bool UseSocketPooling
		{
			get
			{
				return m_UseSocketPooling;
			}
		}

		/// <summary>
		/// This property indicates if the Web Interface should do content redirection
		/// </summary>
		public bool EnableContentRedirection
		{
			get
			{
				return m_EnableFileTypeAssociation;
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAAdvancedSettingsForm));
			this.u_AdvancedSettingsCommsPanel = new AdvancedSettingsCommsPanel();
			this.u_contentRedirectionGroup = new System.Windows.Forms.GroupBox();
			this.u_contentRedirectionLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_contentRedirectionCheckBox = new System.Windows.Forms.CheckBox();
			this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.u_contentRedirectionGroup.SuspendLayout();
			this.u_flowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_AdvancedSettingsCommsPanel
			// 
			resources.ApplyResources(this.u_AdvancedSettingsCommsPanel, "u_AdvancedSettingsCommsPanel");
			this.u_AdvancedSettingsCommsPanel.MinimumSize = new System.Drawing.Size(385, 0);
			this.u_AdvancedSettingsCommsPanel.Name = "u_AdvancedSettingsCommsPanel";
			// 
			// u_contentRedirectionGroup
			// 
			this.u_contentRedirectionGroup.Controls.Add(this.u_contentRedirectionLabel);
			this.u_contentRedirectionGroup.Controls.Add(this.u_contentRedirectionCheckBox);
			resources.ApplyResources(this.u_contentRedirectionGroup, "u_contentRedirectionGroup");
			this.u_contentRedirectionGroup.Name = "u_contentRedirectionGroup";
			this.u_contentRedirectionGroup.TabStop = false;
			// 
			// u_contentRedirectionLabel
			// 
			this.u_contentRedirectionLabel.AccessibleName = null;
			this.u_contentRedirectionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_contentRedirectionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			resources.ApplyResources(this.u_contentRedirectionLabel, "u_contentRedirectionLabel");
			this.u_contentRedirectionLabel.Multiline = true;
			this.u_contentRedirectionLabel.Name = "u_contentRedirectionLabel";
			this.u_contentRedirectionLabel.TruncatedToolTipText = null;
			this.u_contentRedirectionLabel.UntruncatedToolTipText = null;
			// 
			// u_contentRedirectionCheckBox
			// 
			resources.ApplyResources(this.u_contentRedirectionCheckBox, "u_contentRedirectionCheckBox");
			this.u_contentRedirectionCheckBox.Name = "u_contentRedirectionCheckBox";
			// 
			// u_flowLayoutPanel
			// 
			resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
			this.u_flowLayoutPanel.Controls.Add(this.u_contentRedirectionGroup);
			this.u_flowLayoutPanel.Controls.Add(this.u_AdvancedSettingsCommsPanel);
			this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
			// 
			// PNAAdvancedSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowLayoutPanel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.advancedFarmSettings);
			this.Name = "PNAAdvancedSettingsForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
			this.u_contentRedirectionGroup.ResumeLayout(false);
			this.u_flowLayoutPanel.ResumeLayout(false);
			this.u_flowLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Private methods
		/// <summary>
		/// This method puts the advanced options passed in to this dialog to the appropriate
		/// controls on this dialog.
		/// </summary>
		private void PopulateFromData()
		{
			u_AdvancedSettingsCommsPanel.PopulateFromData(m_UseSocketPooling, m_ServerCommunicationAttempts, m_TimeoutPeriod);
			u_contentRedirectionCheckBox.Checked = m_EnableFileTypeAssociation;
		}

		/// <summary>
		/// This method updates the advanced options with the contents of the
		/// current controls on this dialog.
		/// </summary>
		private void UpdateConfiguration()
		{
			// The stored values change only on OK, so a cancelled dialog leaves the previous
			// values for the getters and for the next showing.
			u_AdvancedSettingsCommsPanel.UpdateConfiguration(out m_UseSocketPooling, out m_ServerCommunicationAttempts, out m_TimeoutPeriod);

			m_EnableFileTypeAssociation = u_contentRedirectionCheckBox.Checked;
		}
		#endregion

		#region Event overrides
		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancel or close keeps the earlier values and shows them again in the controls;
			// nothing is validated here, so the close always proceeds.
			if (DialogResult == DialogResult.OK)
			{
				UpdateConfiguration();
			}
			else
			{
				PopulateFromData();
			}

			base.OnClosing(e);
		}
		#endregion
	}
}
