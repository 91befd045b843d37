/*
 * Lets the user edit the ICA and Rade ticket lifetimes of one farm, read from a FarmListViewItem;
 * each lifetime panel is shown only when the farm's configuration enables remote access or
 * streaming. The m_ fields hold the last accepted values. The farm constructor loads them and the
 * pickers; OnClosing copies the pickers into them on OK and copies them back into the pickers on
 * any other result. The public properties read the live controls, so after closing they return the
 * entered values on OK and the restored ones otherwise. UpdateControlStates follows every change
 * to the ticket checkbox so the lifetime controls and warning match it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
    /// <summary>
    /// A form for configuring ticketing options.
    /// </summary>
    public class ConfigureTicketingForm : BasicForm
    {
        private const string CONTROL_REMOVED = "removed";

        /// <summary>
        /// The farm whose configuration and ticket lifetimes fill the form; only the farm
        /// constructor sets it.
        /// </summary>
        private FarmListViewItem m_FarmItem;
        /// <summary>
        /// Stays false until construction finishes, so u_useTickets_CheckedChanged shows no prompt
        /// while the controls are being filled.
        /// </summary>
        private bool m_Populated;
        /// <summary>
        /// Last accepted values, with the durations in seconds; a close other than OK writes them
        /// back into the controls.
        /// </summary>
        private bool m_IcaTicketsEnabled;
        private int m_IcaTicketDuration;
        private int m_RadeTicketDuration;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private Label u_ttlLabel;
        private CheckBox u_useTickets;
        private Label u_RadeLabel;
        private PictureBox u_warning;
        private Forms.Controls.TLabel u_warningLabel;
        private Forms.Controls.DurationPicker u_ttlValue;
        private Forms.Controls.DurationPicker u_RadeTtlValue;
        private Panel u_IcaTicketPanel;
		private Panel u_IcaTicketWarningPanel;
		private Panel u_RadeTicketPanel;
		protected Forms.Controls.SeparatorBar u_bottomBar;
		private FlowLayoutPanel u_flowLayoutPanel;

        #region Constructors

        /// <summary>
        /// Constructs a new instance of the <see cref="ConfigureTicketingForm"/> class.
        /// </summary>
        public ConfigureTicketingForm()
        {
            InitializeComponent();

            MaintainAccessibility();

            // Scales the system warning icon to a 16 by 16 bitmap for the picture box.
            u_warning.Image = new Bitmap(SystemIcons.Warning.ToBitmap(),16,16);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ConfigureTicketingForm"/> class with the supplied configuration data.
        /// </summary>
        /// <param name="farmItem">The farm item used to populate the form.</param>
        public ConfigureTicketingForm(FarmListViewItem farmItem) : this()
        {
            m_FarmItem = farmItem;

            // These limits run after InitializeComponent, so they replace the designer's minimum
            // of 0; in a form built from a farm, a lifetime below one second cannot be entered.
            u_ttlValue.SmallestUnit = Forms.Controls.DurationPicker.Unit.Seconds;
            u_ttlValue.Minimum = 1;
            u_ttlValue.Maximum = Int32.MaxValue;

            u_RadeTtlValue.SmallestUnit = Forms.Controls.DurationPicker.Unit.Seconds;
            u_RadeTtlValue.Minimum = 1;
            u_RadeTtlValue.Maximum = Int32.MaxValue;

            // m_Populated is set last so that check changes made while filling the form raise no
            // confirmation prompt.
            PopulateFromData();
            UpdateControlStates();
            m_Populated = true;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether ICA tickets are enabled.
        /// </summary>
        /// <value><c>true</c> if ICA tickets are enabled; otherwise, <c>false</c>.</value>
        public bool IcaTicketsEnabled
        {
            // The getter reads the checkbox, not m_IcaTicketsEnabled; the setter only changes the
            // stored value that a close other than OK puts back into the checkbox.
            get { return u_useTickets.Checked; }
            set { m_IcaTicketsEnabled = value; }
        }

        /// <summary>
        /// Gets the refresh interval of ICA tickets in seconds.
        /// </summary>
        /// <value>The refresh interval in seconds.</value>
        public int IcaTicketsDuration
        {
            get { return u_ttlValue.Duration; }
            set { m_IcaTicketDuration = value; }
        }

        /// <summary>
        /// Gets the refresh interval of Rade tickets in seconds.
        /// </summary>
        /// <value>The refresh interval in seconds.</value>
        public int RadeTicketsDuration
        {
            get { return u_RadeTtlValue.Duration; }
            set { m_RadeTicketDuration = value; }
        }
        #endregion

        #region Protected methods

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // If validation fails, the close is cancelled and the dialog stays open with the
                // entered values.
                bool passed = ValidateInput();
                if (passed)
                {
                    // Read through the properties, so the stored values become whatever the
                    // controls show.
                    m_IcaTicketDuration = IcaTicketsDuration;
                    m_IcaTicketsEnabled = IcaTicketsEnabled;
                    m_RadeTicketDuration = RadeTicketsDuration;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Restoring the controls means that a form shown again after Cancel displays the
                // last accepted values instead of the discarded edits.
                u_ttlValue.Duration = m_IcaTicketDuration;
                u_useTickets.Checked = m_IcaTicketsEnabled;
                u_RadeTtlValue.Duration = m_RadeTicketDuration;
                UpdateControlStates();
            }

            // Runs in both branches, after e.Cancel may have been set.
            base.OnClosing(e);
        }
        #endregion

        #region Private methods
        private void PopulateFromData()
        {
            Obrotro.WI.ConfigModel.Configuration farmConfig = m_FarmItem.m_Config;

            m_IcaTicketsEnabled = true; //always enabled now, even if crent Relase farm does not support it
            // The checkbox and its warning panel are hidden in every case, so the user cannot
            // change the designer's checked state here.
            u_useTickets.Visible = false;
            u_IcaTicketWarningPanel.Visible = false;

            m_IcaTicketDuration = m_FarmItem.IcaTicketTTL;
            m_RadeTicketDuration = m_FarmItem.RadeTicketTTL;
            u_ttlValue.Duration = m_IcaTicketDuration;
            u_RadeTtlValue.Duration = m_RadeTicketDuration;

            bool streaming = farmConfig.ApplicationDeployment.StreamingEnabled;
            bool remote = farmConfig.ApplicationDeployment.RemoteEnabled;

            // A hidden panel takes no space in the flow layout, so a farm with neither feature
            // enabled shows only the bottom bar.
            if (!remote)
            {
                // hide Ica ticketing controls
                u_useTickets.Visible = false;
                u_IcaTicketWarningPanel.Visible = false;
                u_IcaTicketPanel.Visible = false;
            }
            if (!streaming)
            {
                // hide Rade ticketing controls
                u_RadeTicketPanel.Visible = false;
            }
        }

        private void UpdateControlStates()
        {
            // The lifetime controls are enabled only while tickets are checked, and the warning
            // shows only while they are unchecked.
            u_ttlLabel.Enabled = u_useTickets.Checked;
            u_ttlValue.Enabled = u_useTickets.Checked;
            u_warning.Visible = !u_useTickets.Checked;
            u_warningLabel.Visible = !u_useTickets.Checked;
        }

        /// <summary>
        /// Gets the accessibility strings right for this form
        /// </summary>
        private void MaintainAccessibility()
        {
            //We do this because otherwise JAWS ignores the "Label" and uses the max/min value as the name
            //NOTE: TrimAccessibleName removes characters like ":" or "->" from the string to make it a better name. When localizing
            //	it is better to doubble-check that the returned string is proper
            u_ttlValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_ttlLabel.Text);
            u_RadeTtlValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_RadeLabel.Text);
        }

        /// <summary>
        /// If this returned false, OnClosing would cancel an OK close.
        /// </summary>
        private bool ValidateInput()
        {
            // No longer possible to set ticket lifetimes lower that the mininum so all input is valid.
            return true;
        }
        #endregion

		
		#region Events
		private void u_useTickets_CheckedChanged(object sender, EventArgs e)
		{
            // The prompt appears only when the box is unchecked after construction; checking the
            // box goes straight to UpdateControlStates.
            if (!u_useTickets.Checked && m_Populated)
            {
                // CtxButtons is the result type returned by MessageBoxHelper.YesNoBox.
                CtxButtons result = 
                    MessageBoxHelper.YesNoBox(Strings.MessageBox_ManageFarms_ConfirmDisableTicketing_Message);
                // Yes leaves the box unchecked. No sets Checked back to true, which raises this
                // handler again on the checked path, with no prompt.
                u_useTickets.Checked = !(result == CtxButtons.Yes);
            }

			UpdateControlStates();
		}
		#endregion
		
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// disposal runs.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureTicketingForm));
			this.u_warningLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_ttlValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
			this.u_ttlLabel = new System.Windows.Forms.Label();
			this.u_useTickets = new System.Windows.Forms.CheckBox();
			this.u_warning = new System.Windows.Forms.PictureBox();
			this.u_RadeLabel = new System.Windows.Forms.Label();
			this.u_RadeTtlValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
			this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.u_IcaTicketPanel = new System.Windows.Forms.Panel();
			this.u_IcaTicketWarningPanel = new System.Windows.Forms.Panel();
			this.u_RadeTicketPanel = new System.Windows.Forms.Panel();
			this.u_bottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			((System.ComponentModel.ISupportInitialize)(this.u_warning)).BeginInit();
			this.u_flowLayoutPanel.SuspendLayout();
			this.u_IcaTicketPanel.SuspendLayout();
			this.u_IcaTicketWarningPanel.SuspendLayout();
			this.u_RadeTicketPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_warningLabel
			// 
			this.u_warningLabel.AccessibleName = null;
			resources.ApplyResources(this.u_warningLabel, "u_warningLabel");
			this.u_warningLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_warningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_warningLabel.Multiline = true;
			this.u_warningLabel.Name = "u_warningLabel";
			this.u_warningLabel.TruncatedToolTipText = null;
			this.u_warningLabel.UntruncatedToolTipText = null;
			// 
			// u_ttlValue
			// 
			this.u_ttlValue.CtxAccessibilityName = "";
			this.u_ttlValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			this.u_ttlValue.Duration = 0;
			this.u_ttlValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
			resources.ApplyResources(this.u_ttlValue, "u_ttlValue");
			this.u_ttlValue.Maximum = 2147483647;
			this.u_ttlValue.Minimum = 0;
			this.u_ttlValue.Name = "u_ttlValue";
			this.u_ttlValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			// 
			// u_ttlLabel
			// 
			resources.ApplyResources(this.u_ttlLabel, "u_ttlLabel");
			this.u_ttlLabel.Name = "u_ttlLabel";
			// 
			// u_useTickets
			// 
			resources.ApplyResources(this.u_useTickets, "u_useTickets");
			this.u_useTickets.Checked = true;
			this.u_useTickets.CheckState = System.Windows.Forms.CheckState.Checked;
			this.u_useTickets.Name = "u_useTickets";
			this.u_useTickets.CheckedChanged += new System.EventHandler(this.u_useTickets_CheckedChanged);
			// 
			// u_warning
			// 
			resources.ApplyResources(this.u_warning, "u_warning");
			this.u_warning.Name = "u_warning";
			this.u_warning.TabStop = false;
			// 
			// u_RadeLabel
			// 
			resources.ApplyResources(this.u_RadeLabel, "u_RadeLabel");
			this.u_RadeLabel.Name = "u_RadeLabel";
			// 
			// u_RadeTtlValue
			// 
			this.u_RadeTtlValue.CtxAccessibilityName = "";
			this.u_RadeTtlValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			this.u_RadeTtlValue.Duration = 0;
			this.u_RadeTtlValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
			resources.ApplyResources(this.u_RadeTtlValue, "u_RadeTtlValue");
			this.u_RadeTtlValue.Maximum = 2147483647;
			this.u_RadeTtlValue.Minimum = 0;
			this.u_RadeTtlValue.Name = "u_RadeTtlValue";
			this.u_RadeTtlValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
			// 
			// u_flowLayoutPanel
			// 
			resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
			this.u_flowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this.u_flowLayoutPanel.Controls.Add(this.u_useTickets);
			this.u_flowLayoutPanel.Controls.Add(this.u_IcaTicketPanel);
			this.u_flowLayoutPanel.Controls.Add(this.u_IcaTicketWarningPanel);
			this.u_flowLayoutPanel.Controls.Add(this.u_RadeTicketPanel);
			this.u_flowLayoutPanel.Controls.Add(this.u_bottomBar);
			this.u_flowLayoutPanel.MinimumSize = new System.Drawing.Size(302, 0);
			this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
			// 
			// u_IcaTicketPanel
			// 
			resources.ApplyResources(this.u_IcaTicketPanel, "u_IcaTicketPanel");
			this.u_IcaTicketPanel.Controls.Add(this.u_ttlLabel);
			this.u_IcaTicketPanel.Controls.Add(this.u_ttlValue);
			this.u_IcaTicketPanel.Name = "u_IcaTicketPanel";
			// 
			// u_IcaTicketWarningPanel
			// 
			this.u_IcaTicketWarningPanel.Controls.Add(this.u_warningLabel);
			this.u_IcaTicketWarningPanel.Controls.Add(this.u_warning);
			resources.ApplyResources(this.u_IcaTicketWarningPanel, "u_IcaTicketWarningPanel");
			this.u_IcaTicketWarningPanel.Name = "u_IcaTicketWarningPanel";
			// 
			// u_RadeTicketPanel
			// 
			resources.ApplyResources(this.u_RadeTicketPanel, "u_RadeTicketPanel");
			this.u_RadeTicketPanel.Controls.Add(this.u_RadeLabel);
			this.u_RadeTicketPanel.Controls.Add(this.u_RadeTtlValue);
			this.u_RadeTicketPanel.Name = "u_RadeTicketPanel";
			// 
			// u_bottomBar
			// 
			resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
			this.u_bottomBar.Name = "u_bottomBar";
			this.u_bottomBar.TabStop = false;
			// 
			// ConfigureTicketingForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowLayoutPanel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.manageFarms);
			this.Name = "ConfigureTicketingForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
			((System.ComponentModel.ISupportInitialize)(this.u_warning)).EndInit();
			this.u_flowLayoutPanel.ResumeLayout(false);
			this.u_flowLayoutPanel.PerformLayout();
			this.u_IcaTicketPanel.ResumeLayout(false);
			this.u_IcaTicketWarningPanel.ResumeLayout(false);
			this.u_RadeTicketPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
