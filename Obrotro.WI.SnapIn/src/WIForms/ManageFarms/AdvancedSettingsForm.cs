using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// A form for configuring advanced web farm settings.
	/// </summary>
	public class AdvancedSettingsForm : BasicForm
	{
		private bool			m_UseSocketPooling;
		private int				m_ServerCommunicationAttempts;
		private int				m_TimeoutPeriod;
		private bool			m_ShowSocketPooling;
		private AdvancedSettingsCommsPanel u_AdvancedSettingsCommsPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		/// <summary>
		/// Constructs a new instance of the <see cref="AdvancedSettingsForm"/> class.
		/// </summary>
		public AdvancedSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="AdvancedSettingsForm"/> class with the supplied configuration data.
		/// </summary>
		/// <param name="useSocketPooling">if set to <c>true</c> server sockets should be distributed across multiple http sessions.</param>
		/// <param name="timeoutPeriod">The time to wait for a response in seconds.</param>
		/// <param name="retryCount">The number of times communications should be retried on a server before moving to the next server.</param>
		public AdvancedSettingsForm(bool useSocketPooling,
								   int timeoutPeriod,
								   int retryCount)
			: this(useSocketPooling, timeoutPeriod, retryCount, true)
		{
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="AdvancedSettingsForm"/> class with the supplied configuration data.
		/// </summary>
		/// <param name="useSocketPooling">if set to <c>true</c> server sockets should be distributed across multiple http sessions.</param>
		/// <param name="timeoutPeriod">The time to wait for a response in seconds.</param>
		/// <param name="communicationAttempts">The number of times communications should be retried on a server before moving to the next server.</param>
		/// <param name="showSocketPooling">if set to <c>true</c> the socket pooling value is shown.</param>
		public AdvancedSettingsForm(bool useSocketPooling,
								   int timeoutPeriod,
								   int communicationAttempts,
								   bool showSocketPooling) : this()
		{
			// The fields hold the values supplied by the caller until the dialog closes with OK.
			// The properties return them unchanged if the dialog is cancelled.
			m_UseSocketPooling = useSocketPooling;
			m_ServerCommunicationAttempts = communicationAttempts;
			m_TimeoutPeriod = timeoutPeriod;
			m_ShowSocketPooling = showSocketPooling;

			// Called only after the fields are set, because it pushes them into the panel. The
			// parameterless constructor never populates the panel.
			PopulateFromData(showSocketPooling);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the time to wait for a response in seconds.
		/// </summary>
		/// <value>The time to wait for a response in seconds.</value>
		public int TimeoutPeriod
		{
			get { return m_TimeoutPeriod; }
		}

		/// <summary>
		/// Gets the number of times communications should be retried on a server before moving to the next server.
		/// </summary>
		/// <value>The number of times communications should be retried.</value>
		public int ServerCommunicationAttempts
		{
			get { return m_ServerCommunicationAttempts; }
		}

		/// <summary>
		/// Gets a value indicating whether server sockets should be distributed across multiple http sessions.
		/// </summary>
		/// <value><c>true</c> if socket pooling is enabled; otherwise, <c>false</c>.</value>
		public bool UseSocketPooling
		{
			get { return m_UseSocketPooling; }
		}
		#endregion

		#region Clean up code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsForm));
			this.u_AdvancedSettingsCommsPanel = new AdvancedSettingsCommsPanel();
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
			// AdvancedSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_AdvancedSettingsCommsPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.advancedFarmSettings);
			this.Name = "AdvancedSettingsForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_AdvancedSettingsCommsPanel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Populates the form's controls with the values known at the time it was constructed.
		/// </summary>
		/// <param name="showSocketPooling">if set to <c>true</c> the socket pooling value is shown.</param>
		private void PopulateFromData(bool showSocketPooling)
		{
			u_AdvancedSettingsCommsPanel.PopulateFromData(m_UseSocketPooling, m_ServerCommunicationAttempts, m_TimeoutPeriod, showSocketPooling);
		}

		/// <summary>
		/// Updates the configuration of the web farm using the values supplied in the controls.
		/// </summary>
		private void UpdateConfiguration()
		{
			// The out arguments overwrite all three fields together. They are read from the panel
			// only at this point, not as the user edits.
			u_AdvancedSettingsCommsPanel.UpdateConfiguration(out m_UseSocketPooling, out m_ServerCommunicationAttempts, out m_TimeoutPeriod);
		}

		/// <summary>
		/// Called by the framework when the form is closing.
		/// </summary>
		/// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"></see> that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Values are copied back only for OK. On any other result the properties keep the
			// values supplied at construction, and the controls show them again.
			if (DialogResult == DialogResult.OK)
			{
				UpdateConfiguration();
			}
			else
			{
				PopulateFromData(m_ShowSocketPooling);
			}

			// The base handler runs after the copy, so anything it raises sees the updated
			// properties.
			base.OnClosing (e);
		}
		#endregion
	}
}
