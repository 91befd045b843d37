/*
 * Edits the refresh policy found under a PNA client configuration's request enumeration settings.
 * It covers three settings: refresh on application launch, refresh on resource enumeration, and
 * periodic polling, each with a value and a user-modifiable flag. The two-argument constructor
 * keeps the caller's configuration and copies its values into the controls. OnClosing writes them
 * back into that same configuration only when the dialog closes with OK. The polling interval is
 * stored in whole hours but edited in seconds through the duration picker, so values are scaled by
 * 3600 in each direction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;


namespace Obrotro.WI.SnapIn.WIForms.PNAAppRefresh
{
    public class AppRefreshForm : Obrotro.WI.SnapIn.WIForms.BasicForm
    {
        /// <summary>
        /// Set by the two-argument constructor and read by PopulateFromData and
        /// UpdateConfiguration.
        /// </summary>
        private Obrotro.WI.ConfigModel.PNAClientConfiguration m_Config;
		private System.Windows.Forms.Panel u_bodyPanel;
        private System.Windows.Forms.CheckBox u_pnaStart;
        private System.Windows.Forms.CheckBox u_pnaStartCustomise;
        private System.Windows.Forms.CheckBox u_periodically;
        private System.Windows.Forms.CheckBox u_periodCustomise;
        private System.Windows.Forms.Label u_intervalLabel;
        private System.Windows.Forms.CheckBox u_ResourceRequestCustomise;
        private System.Windows.Forms.CheckBox u_ResourceRequest;
        private System.Windows.Forms.GroupBox u_PeriodicallyGroup;
        private System.Windows.Forms.GroupBox u_ResourceRequestGroup;
        private System.Windows.Forms.GroupBox u_pnaStartGroup;
        private Obrotro.WI.SnapIn.Forms.Controls.DurationPicker u_intervalValue;
        private System.ComponentModel.IContainer components;

        public AppRefreshForm() : base()
        {
            InitializeComponent();
            MaintainAccessibility();

            Obrotro.WI.SnapIn.Util.ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_periodically, u_periodCustomise });

            // "intervalValue" DurationPicker has a different upper/lower limit because "u_periodically" checkbox is involved in this seting
            u_intervalValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Hours;
            // These limits are set after InitializeComponent so they replace the designer's
            // Seconds unit and zero minimum; the one-hour floor suits the hour-based storage,
            // where anything under 3600 seconds would divide down to 0 hours.
            u_intervalValue.Minimum = 3600; // 1 hour
            u_intervalValue.Maximum = Int32.MaxValue; // Max value that fits in an integer (Duration is an int)
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls and interval limits exist
        /// before PopulateFromData fills them from config.
        /// </summary>
        public AppRefreshForm(string siteName, Obrotro.WI.ConfigModel.PNAClientConfiguration config) : this()
        {
            FormTitle = Obrotro.WI.SnapIn.Util.UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_Config = config;
            PopulateFromData();
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppRefreshForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_PeriodicallyGroup = new System.Windows.Forms.GroupBox();
            this.u_intervalValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.u_periodCustomise = new System.Windows.Forms.CheckBox();
            this.u_periodically = new System.Windows.Forms.CheckBox();
            this.u_intervalLabel = new System.Windows.Forms.Label();
            this.u_ResourceRequestGroup = new System.Windows.Forms.GroupBox();
            this.u_ResourceRequestCustomise = new System.Windows.Forms.CheckBox();
            this.u_ResourceRequest = new System.Windows.Forms.CheckBox();
            this.u_pnaStartGroup = new System.Windows.Forms.GroupBox();
            this.u_pnaStartCustomise = new System.Windows.Forms.CheckBox();
            this.u_pnaStart = new System.Windows.Forms.CheckBox();
            this.u_bodyPanel.SuspendLayout();
            this.u_PeriodicallyGroup.SuspendLayout();
            this.u_ResourceRequestGroup.SuspendLayout();
            this.u_pnaStartGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_PeriodicallyGroup);
            this.u_bodyPanel.Controls.Add(this.u_ResourceRequestGroup);
            this.u_bodyPanel.Controls.Add(this.u_pnaStartGroup);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_PeriodicallyGroup
            // 
            resources.ApplyResources(this.u_PeriodicallyGroup, "u_PeriodicallyGroup");
            this.u_PeriodicallyGroup.Controls.Add(this.u_intervalValue);
            this.u_PeriodicallyGroup.Controls.Add(this.u_periodCustomise);
            this.u_PeriodicallyGroup.Controls.Add(this.u_periodically);
            this.u_PeriodicallyGroup.Controls.Add(this.u_intervalLabel);
            this.u_PeriodicallyGroup.Name = "u_PeriodicallyGroup";
            this.u_PeriodicallyGroup.TabStop = false;
            // 
            // u_intervalValue
            // 
            this.u_intervalValue.CtxAccessibilityName = "";
            this.u_intervalValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_intervalValue.Duration = 0;
            this.u_intervalValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_intervalValue, "u_intervalValue");
            this.u_intervalValue.Maximum = 2147483647;
            this.u_intervalValue.Minimum = 0;
            this.u_intervalValue.Name = "u_intervalValue";
            this.u_intervalValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // u_periodCustomise
            // 
            resources.ApplyResources(this.u_periodCustomise, "u_periodCustomise");
            this.u_periodCustomise.Name = "u_periodCustomise";
            // 
            // u_periodically
            // 
            resources.ApplyResources(this.u_periodically, "u_periodically");
            this.u_periodically.Name = "u_periodically";
            this.u_periodically.CheckedChanged += new System.EventHandler(this.u_periodically_CheckedChanged);
            // 
            // u_intervalLabel
            // 
            resources.ApplyResources(this.u_intervalLabel, "u_intervalLabel");
            this.u_intervalLabel.Name = "u_intervalLabel";
            // 
            // u_ResourceRequestGroup
            // 
            resources.ApplyResources(this.u_ResourceRequestGroup, "u_ResourceRequestGroup");
            this.u_ResourceRequestGroup.Controls.Add(this.u_ResourceRequestCustomise);
            this.u_ResourceRequestGroup.Controls.Add(this.u_ResourceRequest);
            this.u_ResourceRequestGroup.Name = "u_ResourceRequestGroup";
            this.u_ResourceRequestGroup.TabStop = false;
            // 
            // u_ResourceRequestCustomise
            // 
            resources.ApplyResources(this.u_ResourceRequestCustomise, "u_ResourceRequestCustomise");
            this.u_ResourceRequestCustomise.Name = "u_ResourceRequestCustomise";
            // 
            // u_ResourceRequest
            // 
            resources.ApplyResources(this.u_ResourceRequest, "u_ResourceRequest");
            this.u_ResourceRequest.Name = "u_ResourceRequest";
            // 
            // u_pnaStartGroup
            // 
            resources.ApplyResources(this.u_pnaStartGroup, "u_pnaStartGroup");
            this.u_pnaStartGroup.Controls.Add(this.u_pnaStartCustomise);
            this.u_pnaStartGroup.Controls.Add(this.u_pnaStart);
            this.u_pnaStartGroup.Name = "u_pnaStartGroup";
            this.u_pnaStartGroup.TabStop = false;
            // 
            // u_pnaStartCustomise
            // 
            resources.ApplyResources(this.u_pnaStartCustomise, "u_pnaStartCustomise");
            this.u_pnaStartCustomise.Name = "u_pnaStartCustomise";
            // 
            // u_pnaStart
            // 
            resources.ApplyResources(this.u_pnaStart, "u_pnaStart");
            this.u_pnaStart.Name = "u_pnaStart";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            // App refresh form . has no context sensitive help page at this moment
            u_helpExtender.SetHelpTopic(this,HelpTopic.defaultPage);
            this.Name = "AppRefreshForm";
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_PeriodicallyGroup.ResumeLayout(false);
            this.u_ResourceRequestGroup.ResumeLayout(false);
            this.u_pnaStartGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Takes the picker's accessible name from its label's text, which exists only after
        /// InitializeComponent has applied the resources.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_intervalValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_intervalLabel.Text);
        }

        private void PopulateFromData()
        {
            PNAClientConfiguration config = m_Config;

            RefreshPolicy refreshPolicy = config.RequestConfig.Enumeration.Refresh;

            u_pnaStart.Checked = refreshPolicy.OnApplicationLaunch.Value;
            u_pnaStartCustomise.Checked = refreshPolicy.OnApplicationLaunch.Modifiable;

            u_ResourceRequest.Checked = refreshPolicy.OnApplicationEnumeration.Value;
            u_ResourceRequestCustomise.Checked = refreshPolicy.OnApplicationEnumeration.Modifiable;

            u_periodically.Checked = refreshPolicy.Poll.Enabled;
            u_periodCustomise.Checked = refreshPolicy.Poll.Modifiable;
            // Period is stored in hours; for example, a Period of 2 shows as a Duration of 7200
            // seconds.
            u_intervalValue.Duration = refreshPolicy.Poll.Period * 3600;

            // The checkbox starts unchecked, so loading a false polling flag raises no
            // CheckedChanged; this call sets the interval picker's enabled state either way.
            UpdateControlState();
        }

        /// <summary>
        /// Accepts every input, so an OK close always commits the controls to the configuration.
        /// </summary>
        private bool ValidateInput()
        {
            return true;
        }

        private void UpdateConfiguration()
        {
            PNAClientConfiguration config = m_Config;
            RefreshPolicy refreshPolicy = config.RequestConfig.Enumeration.Refresh;
            
            bool launchValue = u_pnaStart.Checked;
            bool launchModifyableUI = u_pnaStartCustomise.Checked;
            refreshPolicy.OnApplicationLaunch.Value = launchValue;
            refreshPolicy.OnApplicationLaunch.Modifiable = launchModifyableUI;
            // ForceDefault is kept as the inverse of Modifiable for launch and enumeration;
            // polling sets only Enabled, Modifiable and Period.
            refreshPolicy.OnApplicationLaunch.ForceDefault = !launchModifyableUI;

            bool enumerateValue = u_ResourceRequest.Checked;
            bool enumerateModifyableUI = u_ResourceRequestCustomise.Checked;
            refreshPolicy.OnApplicationEnumeration.Value = enumerateValue;
            refreshPolicy.OnApplicationEnumeration.Modifiable = enumerateModifyableUI;
            refreshPolicy.OnApplicationEnumeration.ForceDefault = !enumerateModifyableUI;

            refreshPolicy.Poll.Enabled = u_periodically.Checked;
            refreshPolicy.Poll.Modifiable = u_periodCustomise.Checked;
            // Integer division truncates to whole hours: 5400 seconds gives a Period of 1.
            refreshPolicy.Poll.Period = u_intervalValue.Duration / 3600;
        }

        private void UpdateControlState()
        {
            // Customisation-related fields are always accessible no matter "Periodically" is enabled or disabled. So, only "interval" is contained in this method.
            u_intervalValue.Enabled = u_periodically.Checked;
        }

        private void u_periodically_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlState();
        }

        /// <summary>
        /// Only an OK close validates and saves; any other close leaves m_Config untouched, and a
        /// failed validation cancels the close so the dialog stays open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput())
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
	}
}
