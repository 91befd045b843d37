/*
 * Edits the smart card roaming setting and, while roaming is on, whether removing the card
 * disconnects or logs off. The two removal radio buttons share this control as their container, so
 * checking one unchecks the other. They are enabled only while the roaming check box is checked.
 * Every change runs through PageDataChanged, which refreshes those enabled states before raising
 * DataChanged.
 */
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

	using Obrotro.WI.ConfigModel;

    /// <summary>
    /// This control contains the smart card roaming option and the action to take when the smart card is removed.
    /// </summary>
    public class PNASmartcardSettingsCtrl : UserControl
    {
        private RadioButton u_logoff;
        private RadioButton u_disconnect;
        private CheckBox u_roaming;
        private Container components = null;

        public PNASmartcardSettingsCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The removal option is read only when roaming is enabled; otherwise the radio buttons
        /// keep their current state, which is LOGOFF when the control is first built.
        /// </summary>
        internal void PopulateFromData(SmartcardPromptLogon config)
        {
            u_roaming.Checked = config.EnableAutoLogon;
            if (u_roaming.Checked)
            {
                SmartcardRemovalOptions removalOption = config.OnRemove;
                // If roaming is on but OnRemove is neither value, both buttons end up unchecked,
                // and UpdateConfiguration then writes LOGOFF.
                u_disconnect.Checked = removalOption == SmartcardRemovalOptions.DISCONNECT;
                u_logoff.Checked = removalOption == SmartcardRemovalOptions.LOGOFF;
            }

            // Called directly as well as through CheckedChanged, because that event does not fire
            // when the check box already held the loaded value.
            UpdateControlStates();
        }

        internal void UpdateConfiguration(SmartcardPromptLogon config)
        {
            config.EnableAutoLogon = u_roaming.Checked;
            // OnRemove is written only while roaming is on; otherwise its stored value is kept.
            if (config.EnableAutoLogon)
            {
                if (u_disconnect.Checked)
                {
                    config.OnRemove = SmartcardRemovalOptions.DISCONNECT;
                }
                else
                {
                    config.OnRemove = SmartcardRemovalOptions.LOGOFF;
                }
            }
        }

        /// <summary>
        /// Roaming follows enableAll, but the last two assignments replace the earlier ones, so the
        /// removal buttons end up following the roaming check box.
        /// </summary>
        internal void EnableControls(bool enableAll)
        {
            this.u_roaming.Enabled = enableAll;
            this.u_disconnect.Enabled = enableAll;
            this.u_logoff.Enabled = enableAll;

            this.u_disconnect.Enabled = u_roaming.Checked;
            this.u_logoff.Enabled = u_roaming.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PNASmartcardSettingsCtrl));
            this.u_logoff = new RadioButton();
            this.u_disconnect = new RadioButton();
            this.u_roaming = new CheckBox();
            this.SuspendLayout();
            // 
            // u_logoff
            // 
            resources.ApplyResources(this.u_logoff, "u_logoff");
            this.u_logoff.Checked = true;
            this.u_logoff.Name = "u_logoff";
            this.u_logoff.TabStop = true;
            this.u_logoff.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_disconnect
            // 
            resources.ApplyResources(this.u_disconnect, "u_disconnect");
            this.u_disconnect.Name = "u_disconnect";
            this.u_disconnect.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // u_roaming
            // 
            resources.ApplyResources(this.u_roaming, "u_roaming");
            this.u_roaming.Name = "u_roaming";
            this.u_roaming.CheckedChanged += new EventHandler(this.PageDataChanged);
            // 
            // PNASmartcardSettingsCtrl
            // 
            this.Controls.Add(this.u_logoff);
            this.Controls.Add(this.u_disconnect);
            this.Controls.Add(this.u_roaming);
            this.Name = "PNASmartcardSettingsCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private void UpdateControlStates()
        {
            u_disconnect.Enabled = u_roaming.Checked;
            u_logoff.Enabled = u_roaming.Checked;
        }

        /// <summary>
        /// An event noting the data has changed.
        /// </summary>
        [Description("Fires an event when a UI control value has changed by the user"),
        Category("Action"),
        Localizable(true)]
        public event EventHandler DataChanged;

        private void PageDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }
    }
}
