using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// A panel containing controls for configuring the communications between the
	/// web farm and a farm's servers.
	/// </summary>
	public class AdvancedSettingsCommsPanel : UserControl
	{
		private GroupBox		u_SocketPoolingGroup;
		private Forms.Controls.TLabel	u_PoolingAssistiveText;
		private CheckBox		u_socPoolingCheckbox;
		private GroupBox		u_ConnectionsGroup;
		private Forms.Controls.DurationPicker	u_timeoutValue;
		private Label			u_RetriesLabel;
		private Label			u_timeoutLabel;
		private Forms.Controls.IntegerUpDown	u_attemptsValue;
		private Forms.Controls.TLabel	u_ConnectionsAssistiveText;
		private Panel			u_ConnectionsPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		#region Constructors
		/// <summary>
		/// Constructs a new instance of the <see cref="AdvancedSettingsCommsPanel"/> class.
		/// </summary>
		public AdvancedSettingsCommsPanel()
		{
			InitializeComponent();

			// Runs after InitializeComponent, because the label texts it reads are only applied
			// from resources there.
			MaintainAccessibility();

			// The constructor narrows the range the designer set and must run after
			// InitializeComponent, which would otherwise overwrite these limits. The timeout may
			// be zero.
			u_timeoutValue.Minimum = 0;
			// 2147483 is Int32.MaxValue divided by 1000 and rounded down, so a timeout in seconds
			// still fits an int when multiplied by 1000.
			u_timeoutValue.Maximum = 2147483;
			
			// At least one attempt is always required, so a server is always tried once before
			// moving on.
			u_attemptsValue.Minimum = 1;
			u_attemptsValue.Maximum = Int32.MaxValue;
		}
		#endregion


		#region Public and Internal methods
		/// <summary>
		/// Populates the communications controls using the supplied values.
		/// </summary>
		/// <param name="useSocketPooling">if set to <c>true</c> server sockets should be distributed across multiple http sessions.</param>
		/// <param name="retryCount">The number of times communications should be retried on a server before moving to the next server.</param>
		/// <param name="timeoutPeriod">The time to wait for a response in seconds.</param>
		internal void PopulateFromData(bool useSocketPooling,
									   int retryCount,
									   int timeoutPeriod)
		{
			PopulateFromData(useSocketPooling, retryCount, timeoutPeriod, true);
		}

		/// <summary>
		/// Populates the communications controls using the supplied values.
		/// </summary>
		/// <param name="useSocketPooling">if set to <c>true</c> server sockets should be distributed across multiple http sessions.</param>
		/// <param name="attemptsCount">The number of times communications should be retried on a server before moving to the next server.</param>
		/// <param name="timeoutPeriod">The time to wait for a response in seconds.</param>
		/// <param name="showSocketPooling">if set to <c>true</c> the socket pooling controls are displayed./></param>
		internal void PopulateFromData(bool useSocketPooling,
									   int attemptsCount,
									   int timeoutPeriod,
									   bool showSocketPooling)
		{
			u_socPoolingCheckbox.Checked = useSocketPooling;
			// The value is clamped to the control's minimum, so a stored count below 1 is shown
			// as the lowest count the control accepts.
			u_attemptsValue.Value = Math.Max(u_attemptsValue.Minimum, attemptsCount);
			u_timeoutValue.Duration = timeoutPeriod;

			// Hiding the group only affects the display. UpdateConfiguration still reports the
			// checkbox state, which keeps the value that was passed in.
			u_SocketPoolingGroup.Visible = showSocketPooling;
		}

		/// <summary>
		/// Updates the appropriate settings with the values entered in the controls.
		/// </summary>
		/// <param name="useSocketPooling">if set to <c>true</c> server sockets should be distributed across multiple http sessions.</param>
		/// <param name="retryCount">The number of times communications should be retried on a server before moving to the next server.</param>
		/// <param name="timeoutPeriod">The time to wait for a response in seconds.</param>
		internal void UpdateConfiguration(out bool useSocketPooling,
										  out int retryCount,
										  out int timeoutPeriod)
		{
			useSocketPooling = u_socPoolingCheckbox.Checked;
			// The up-down value is held as a decimal. Its range is capped at Int32.MaxValue, so
			// the conversion cannot overflow.
			retryCount = Convert.ToInt32(u_attemptsValue.Value);
			timeoutPeriod = u_timeoutValue.Duration;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Gets the accessibility strings right for this form
		/// </summary>
		private void MaintainAccessibility()
		{
			//We do this because otherwise JAWS ignores the "Label" and uses the max/min value as the name
			//NOTE: TrimAccessibleName removes characters like ":" or "->" from the string to make it a better name. When localizing
			//	it is better to doubble-check that the returned string is proper
			u_timeoutValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_timeoutLabel.Text);
			// An IntegerUpDown uses the standard AccessibleName, while the DurationPicker above
			// has its own property for this.
			u_attemptsValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_RetriesLabel.Text);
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingsCommsPanel));
			this.u_ConnectionsGroup = new System.Windows.Forms.GroupBox();
			this.u_ConnectionsAssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_timeoutValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
			this.u_RetriesLabel = new System.Windows.Forms.Label();
			this.u_timeoutLabel = new System.Windows.Forms.Label();
			this.u_attemptsValue = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
			this.u_SocketPoolingGroup = new System.Windows.Forms.GroupBox();
			this.u_PoolingAssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_socPoolingCheckbox = new System.Windows.Forms.CheckBox();
			this.u_ConnectionsPanel = new System.Windows.Forms.Panel();
			this.u_ConnectionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_attemptsValue)).BeginInit();
			this.u_SocketPoolingGroup.SuspendLayout();
			this.u_ConnectionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_ConnectionsGroup
			// 
			this.u_ConnectionsGroup.Controls.Add(this.u_ConnectionsAssistiveText);
			this.u_ConnectionsGroup.Controls.Add(this.u_timeoutValue);
			this.u_ConnectionsGroup.Controls.Add(this.u_RetriesLabel);
			this.u_ConnectionsGroup.Controls.Add(this.u_timeoutLabel);
			this.u_ConnectionsGroup.Controls.Add(this.u_attemptsValue);
			resources.ApplyResources(this.u_ConnectionsGroup, "u_ConnectionsGroup");
			this.u_ConnectionsGroup.Name = "u_ConnectionsGroup";
			this.u_ConnectionsGroup.TabStop = false;
			// 
			// u_ConnectionsAssistiveText
			// 
			this.u_ConnectionsAssistiveText.AccessibleName = null;
			resources.ApplyResources(this.u_ConnectionsAssistiveText, "u_ConnectionsAssistiveText");
			this.u_ConnectionsAssistiveText.BackColor = System.Drawing.SystemColors.Control;
			this.u_ConnectionsAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_ConnectionsAssistiveText.Multiline = true;
			this.u_ConnectionsAssistiveText.Name = "u_ConnectionsAssistiveText";
			this.u_ConnectionsAssistiveText.TruncatedToolTipText = null;
			this.u_ConnectionsAssistiveText.UntruncatedToolTipText = null;
			// 
			// u_timeoutValue
			// 
			this.u_timeoutValue.CtxAccessibilityName = "";
			this.u_timeoutValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			this.u_timeoutValue.Duration = 0;
			this.u_timeoutValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Hours;
			resources.ApplyResources(this.u_timeoutValue, "u_timeoutValue");
			this.u_timeoutValue.Maximum = 2147483;
			this.u_timeoutValue.Minimum = 0;
			this.u_timeoutValue.Name = "u_timeoutValue";
			this.u_timeoutValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			// 
			// u_RetriesLabel
			// 
			resources.ApplyResources(this.u_RetriesLabel, "u_RetriesLabel");
			this.u_RetriesLabel.Name = "u_RetriesLabel";
			// 
			// u_timeoutLabel
			// 
			resources.ApplyResources(this.u_timeoutLabel, "u_timeoutLabel");
			this.u_timeoutLabel.Name = "u_timeoutLabel";
			// 
			// u_attemptsValue
			// 
			resources.ApplyResources(this.u_attemptsValue, "u_attemptsValue");
			this.u_attemptsValue.GalretiaAccessibilityName = "";
			this.u_attemptsValue.Name = "u_attemptsValue";
			// 
			// u_SocketPoolingGroup
			// 
			this.u_SocketPoolingGroup.Controls.Add(this.u_PoolingAssistiveText);
			this.u_SocketPoolingGroup.Controls.Add(this.u_socPoolingCheckbox);
			resources.ApplyResources(this.u_SocketPoolingGroup, "u_SocketPoolingGroup");
			this.u_SocketPoolingGroup.Name = "u_SocketPoolingGroup";
			this.u_SocketPoolingGroup.TabStop = false;
			// 
			// u_PoolingAssistiveText
			// 
			this.u_PoolingAssistiveText.AccessibleName = null;
			resources.ApplyResources(this.u_PoolingAssistiveText, "u_PoolingAssistiveText");
			this.u_PoolingAssistiveText.BackColor = System.Drawing.SystemColors.Control;
			this.u_PoolingAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_PoolingAssistiveText.Multiline = true;
			this.u_PoolingAssistiveText.Name = "u_PoolingAssistiveText";
			this.u_PoolingAssistiveText.TruncatedToolTipText = null;
			this.u_PoolingAssistiveText.UntruncatedToolTipText = null;
			// 
			// u_socPoolingCheckbox
			// 
			resources.ApplyResources(this.u_socPoolingCheckbox, "u_socPoolingCheckbox");
			this.u_socPoolingCheckbox.Name = "u_socPoolingCheckbox";
			// 
			// u_ConnectionsPanel
			// 
			this.u_ConnectionsPanel.Controls.Add(this.u_ConnectionsGroup);
			resources.ApplyResources(this.u_ConnectionsPanel, "u_ConnectionsPanel");
			this.u_ConnectionsPanel.Name = "u_ConnectionsPanel";
			// 
			// AdvancedSettingsCommsPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_ConnectionsPanel);
			this.Controls.Add(this.u_SocketPoolingGroup);
			this.MinimumSize = new System.Drawing.Size(385, 0);
			this.Name = "AdvancedSettingsCommsPanel";
			this.u_ConnectionsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_attemptsValue)).EndInit();
			this.u_SocketPoolingGroup.ResumeLayout(false);
			this.u_ConnectionsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
