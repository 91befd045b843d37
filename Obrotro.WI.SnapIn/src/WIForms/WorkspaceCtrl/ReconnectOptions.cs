/*
 * Loads reconnect settings into the form from either a site WIConfiguration or a client Reconnect
 * object, then writes them back through the matching UpdateConfiguration overload.
 * PopulateReconnectStatus turns each ReconnectOption into a reconnect checkbox plus an
 * All/Disconnect radio pair, and ReconnectStatus turns that pair back into an option. Every
 * checkbox and radio change goes to PageDataChanged, which refreshes control enablement through
 * UpdateControlsState and then raises updateApplyButton. m_allowCustom is the only state kept
 * outside the controls, and only UpdateControlsState reads it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.ConfigModel.PNAClient.UI;
using Obrotro.WI.ConfigModel.PNAClient;

namespace Obrotro.WI.SnapIn.WIForms.WorkspaceCtrl
{
    /// <summary>
    /// Edits two reconnect settings: reconnect at login and the reconnect button. Each maps to a
    /// ReconnectOption plus a flag that says whether users may customise it.
    /// </summary>
    public class ReconnectOptions : UserControl
    {
        /// <summary>
        /// Matches the EventHandler signature, so PageDataChanged can pass its own sender and
        /// arguments straight to subscribers.
        /// </summary>
        public delegate void ControlsDataChanged(object sender, EventArgs e);
        /// <summary>
        /// Raised on every checkbox or radio change. Setting Checked in code also fires
        /// CheckedChanged, so this event fires during PopulateFromData as well.
        /// </summary>
        public event ControlsDataChanged updateApplyButton;

        /// <summary>
        /// Stays false until a PopulateFromData overload sets it, so before population the
        /// customise boxes are disabled once UpdateControlsState runs.
        /// </summary>
        private bool m_allowCustom;

        /// <summary>
        /// Each group holds a reconnect checkbox, a customise checkbox and a panel of two radios.
        /// The panel makes its radios exclusive, so checking one unchecks the other.
        /// </summary>
        private System.Windows.Forms.GroupBox u_reconnectAtLoginGroup;
        private System.Windows.Forms.Panel u_atLoginPanel;
        private System.Windows.Forms.RadioButton u_atLoginDisconnect;
        private System.Windows.Forms.RadioButton u_atLoginAll;
        private System.Windows.Forms.CheckBox u_atLoginCustomise;
        private System.Windows.Forms.CheckBox u_atLogin;
        private System.Windows.Forms.GroupBox u_ReconnectButtonGroup;
        private System.Windows.Forms.Panel u_afterLoginPanel;
        private System.Windows.Forms.RadioButton u_afterLoginAll;
        private System.Windows.Forms.RadioButton u_afterLoginDisconnect;
        private System.Windows.Forms.CheckBox u_afterLoginCustomise;
        private System.Windows.Forms.CheckBox u_afterLogin;
        private System.ComponentModel.Container components = null;

        public ReconnectOptions()
        {
            // Until population, the reconnect and customise boxes and both All radios start
            // checked, so an unpopulated control writes back DISCONNECTED_AND_ACTIVE with
            // customisation allowed.
            InitializeComponent();
        }

        #region Data Retrieval methods

        /// <summary>
        /// For a site configuration, the customise checkboxes are enabled only when the site allows
        /// customised settings.
        /// </summary>
        public void PopulateFromData(WIConfiguration siteConfig)
        {
            WorkspaceControlConfiguration wsConfig = siteConfig.WorkspaceControlConfiguration;
            PopulateReconnectStatus(wsConfig.ReconnectAtLogin, wsConfig.ReconnectButton);
            PopulateCustomiseStatus(wsConfig.AllowCustomizeReconnectAtLogin, wsConfig.AllowCustomizeReconnectButton);

            // Set after the Checked changes above, so the handlers run during population still use
            // the previous value. The Load handler or a later change applies this value.
            m_allowCustom = siteConfig.AllowCustomizeSettings;
        }

        /// <summary>
        /// The Value of each setting picks the radios and its Modifiable flag sets the matching
        /// customise box.
        /// </summary>
        public void PopulateFromData(Reconnect clientConfig)
        {
            PopulateReconnectStatus(clientConfig.FromLogon.Value, clientConfig.FromButton.Value);
            PopulateCustomiseStatus(clientConfig.FromLogon.Modifiable, clientConfig.FromButton.Modifiable);

            // A client configuration always allows the customise checkboxes.
            m_allowCustom = true;
        }

        private void PopulateReconnectStatus(ReconnectOption configAtLogin, ReconnectOption configAfterLogin)
        {
            // NONE unchecks reconnect; every other value checks it.
            u_atLogin.Checked = (configAtLogin != ReconnectOption.NONE);        // reconnect
            if (u_atLogin.Checked)
            {
                // All is set before Disconnect. For DISCONNECTED, All becomes false and Disconnect
                // true. A value that matches neither comparison leaves both radios unchecked, and
                // ReconnectStatus later reads that as DISCONNECTED.
                u_atLoginAll.Checked = (configAtLogin == ReconnectOption.DISCONNECTED_AND_ACTIVE);           // all
                u_atLoginDisconnect.Checked = (configAtLogin == ReconnectOption.DISCONNECTED);   // disconnect

            }
            else
            {
                // While reconnect is off, the radio choice is ignored and NONE is written. This
                // default only decides what is offered if reconnect is turned back on.
                u_atLoginAll.Checked = true;       // set atLoginAll as default when reconnect is off
            }

            // The reconnect button setting is decoded the same way as reconnect at login.
            u_afterLogin.Checked = (configAfterLogin != ReconnectOption.NONE);    // reconnect
            if (u_afterLogin.Checked)
            {
                u_afterLoginAll.Checked = (configAfterLogin == ReconnectOption.DISCONNECTED_AND_ACTIVE);     // all
                u_afterLoginDisconnect.Checked = (configAfterLogin == ReconnectOption.DISCONNECTED); // disconnect
            }
            else
            {
                u_afterLoginAll.Checked = true;    // set afterLoginAll as default when reconnect is off
            }
        }

        /// <summary>
        /// Only Checked is copied here. Whether these boxes can be edited depends on m_allowCustom
        /// in UpdateControlsState.
        /// </summary>
        private void PopulateCustomiseStatus(bool atLogin, bool afterLogin)
        {
            u_atLoginCustomise.Checked = atLogin;
            u_afterLoginCustomise.Checked = afterLogin;
        }

        #endregion Data Retrieval methods

        #region Configuration Update methods

        public void UpdateConfiguration(WIConfiguration siteConfig)
        {
            WorkspaceControlConfiguration wsConfig = siteConfig.WorkspaceControlConfiguration;
            // Example: reconnect checked with All unchecked gives DISCONNECTED. Reconnect
            // unchecked gives NONE, whichever radio is selected.
            wsConfig.ReconnectAtLogin = ReconnectStatus(u_atLogin.Checked, u_atLoginAll.Checked);
            wsConfig.AllowCustomizeReconnectAtLogin = u_atLoginCustomise.Checked;
            wsConfig.ReconnectButton = ReconnectStatus(u_afterLogin.Checked, u_afterLoginAll.Checked);
            // The customise flags are written as checked even when m_allowCustom has disabled
            // their boxes.
            wsConfig.AllowCustomizeReconnectButton = u_afterLoginCustomise.Checked;
        }

        /// <summary>
        /// For each setting, the client overload writes three fields (Value, Modifiable and
        /// ForceDefault), where the site overload writes two.
        /// </summary>
        public void UpdateConfiguration(Reconnect clientConfig)
        {
            UserSettableReconnectOption atLogin = clientConfig.FromLogon;
            atLogin.Value = ReconnectStatus(u_atLogin.Checked, u_atLoginAll.Checked);
            atLogin.Modifiable = u_atLoginCustomise.Checked;
            // ForceDefault is always the inverse of Modifiable.
            atLogin.ForceDefault = !u_atLoginCustomise.Checked;

            UserSettableReconnectOption afterLogin = clientConfig.FromButton;
            afterLogin.Value = ReconnectStatus(u_afterLogin.Checked, u_afterLoginAll.Checked);
            afterLogin.Modifiable = u_afterLoginCustomise.Checked;
            afterLogin.ForceDefault = !u_afterLoginCustomise.Checked;
        }

        /// <summary>
        /// Off gives NONE; on with All gives DISCONNECTED_AND_ACTIVE; on without All gives DISCONNECTED. The disconnect radio
        /// is never read, because its state follows from All being unchecked.
        /// </summary>
        private ReconnectOption ReconnectStatus(bool enableReconnect, bool enableAllSessions)
        {
            ReconnectOption status;

            if (enableReconnect)
            {
                status = enableAllSessions ? ReconnectOption.DISCONNECTED_AND_ACTIVE : ReconnectOption.DISCONNECTED;
            }
            else
            {
                status = ReconnectOption.NONE;
            }
            return status;
        }

        #endregion

        #region WinForms Designer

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

        #region Designer Generated Code


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReconnectOptions));
            this.u_reconnectAtLoginGroup = new System.Windows.Forms.GroupBox();
            this.u_atLoginPanel = new System.Windows.Forms.Panel();
            this.u_atLoginDisconnect = new System.Windows.Forms.RadioButton();
            this.u_atLoginAll = new System.Windows.Forms.RadioButton();
            this.u_atLoginCustomise = new System.Windows.Forms.CheckBox();
            this.u_atLogin = new System.Windows.Forms.CheckBox();
            this.u_ReconnectButtonGroup = new System.Windows.Forms.GroupBox();
            this.u_afterLoginPanel = new System.Windows.Forms.Panel();
            this.u_afterLoginAll = new System.Windows.Forms.RadioButton();
            this.u_afterLoginDisconnect = new System.Windows.Forms.RadioButton();
            this.u_afterLoginCustomise = new System.Windows.Forms.CheckBox();
            this.u_afterLogin = new System.Windows.Forms.CheckBox();
            this.u_reconnectAtLoginGroup.SuspendLayout();
            this.u_atLoginPanel.SuspendLayout();
            this.u_ReconnectButtonGroup.SuspendLayout();
            this.u_afterLoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_reconnectAtLoginGroup
            // 
            resources.ApplyResources(this.u_reconnectAtLoginGroup, "u_reconnectAtLoginGroup");
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLoginPanel);
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLoginCustomise);
            this.u_reconnectAtLoginGroup.Controls.Add(this.u_atLogin);
            this.u_reconnectAtLoginGroup.Name = "u_reconnectAtLoginGroup";
            this.u_reconnectAtLoginGroup.TabStop = false;
            // 
            // u_atLoginPanel
            // 
            this.u_atLoginPanel.Controls.Add(this.u_atLoginDisconnect);
            this.u_atLoginPanel.Controls.Add(this.u_atLoginAll);
            resources.ApplyResources(this.u_atLoginPanel, "u_atLoginPanel");
            this.u_atLoginPanel.Name = "u_atLoginPanel";
            // 
            // u_atLoginDisconnect
            // 
            resources.ApplyResources(this.u_atLoginDisconnect, "u_atLoginDisconnect");
            this.u_atLoginDisconnect.Name = "u_atLoginDisconnect";
            this.u_atLoginDisconnect.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLoginAll
            // 
            this.u_atLoginAll.Checked = true;
            resources.ApplyResources(this.u_atLoginAll, "u_atLoginAll");
            this.u_atLoginAll.Name = "u_atLoginAll";
            this.u_atLoginAll.TabStop = true;
            this.u_atLoginAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLoginCustomise
            // 
            this.u_atLoginCustomise.Checked = true;
            this.u_atLoginCustomise.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_atLoginCustomise, "u_atLoginCustomise");
            this.u_atLoginCustomise.Name = "u_atLoginCustomise";
            this.u_atLoginCustomise.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_atLogin
            // 
            this.u_atLogin.Checked = true;
            this.u_atLogin.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_atLogin, "u_atLogin");
            this.u_atLogin.Name = "u_atLogin";
            this.u_atLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ReconnectButtonGroup
            // 
            resources.ApplyResources(this.u_ReconnectButtonGroup, "u_ReconnectButtonGroup");
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLoginPanel);
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLoginCustomise);
            this.u_ReconnectButtonGroup.Controls.Add(this.u_afterLogin);
            this.u_ReconnectButtonGroup.Name = "u_ReconnectButtonGroup";
            this.u_ReconnectButtonGroup.TabStop = false;
            // 
            // u_afterLoginPanel
            // 
            this.u_afterLoginPanel.Controls.Add(this.u_afterLoginAll);
            this.u_afterLoginPanel.Controls.Add(this.u_afterLoginDisconnect);
            resources.ApplyResources(this.u_afterLoginPanel, "u_afterLoginPanel");
            this.u_afterLoginPanel.Name = "u_afterLoginPanel";
            // 
            // u_afterLoginAll
            // 
            this.u_afterLoginAll.Checked = true;
            resources.ApplyResources(this.u_afterLoginAll, "u_afterLoginAll");
            this.u_afterLoginAll.Name = "u_afterLoginAll";
            this.u_afterLoginAll.TabStop = true;
            this.u_afterLoginAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLoginDisconnect
            // 
            resources.ApplyResources(this.u_afterLoginDisconnect, "u_afterLoginDisconnect");
            this.u_afterLoginDisconnect.Name = "u_afterLoginDisconnect";
            this.u_afterLoginDisconnect.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLoginCustomise
            // 
            this.u_afterLoginCustomise.Checked = true;
            this.u_afterLoginCustomise.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_afterLoginCustomise, "u_afterLoginCustomise");
            this.u_afterLoginCustomise.Name = "u_afterLoginCustomise";
            this.u_afterLoginCustomise.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_afterLogin
            // 
            this.u_afterLogin.Checked = true;
            this.u_afterLogin.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_afterLogin, "u_afterLogin");
            this.u_afterLogin.Name = "u_afterLogin";
            this.u_afterLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // ReconnectOptions
            // 
            this.Controls.Add(this.u_ReconnectButtonGroup);
            this.Controls.Add(this.u_reconnectAtLoginGroup);
            this.Name = "ReconnectOptions";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ReconnectOptions_Load);
            this.u_reconnectAtLoginGroup.ResumeLayout(false);
            this.u_atLoginPanel.ResumeLayout(false);
            this.u_ReconnectButtonGroup.ResumeLayout(false);
            this.u_afterLoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// The radios are usable only while their reconnect box is checked. The customise boxes
        /// follow m_allowCustom.
        /// </summary>
        private void UpdateControlsState()
        {
            // Disabling a radio keeps its Checked state, so turning reconnect back on restores the
            // earlier choice.
            u_atLoginAll.Enabled = u_atLogin.Checked;
            u_atLoginDisconnect.Enabled = u_atLogin.Checked;
            u_afterLoginAll.Enabled = u_afterLogin.Checked;
            u_afterLoginDisconnect.Enabled = u_afterLogin.Checked;

            // One flag governs both customise boxes; there is no way to enable only one of them.
            u_atLoginCustomise.Enabled = m_allowCustom;
            u_afterLoginCustomise.Enabled = m_allowCustom;
        }
        #endregion

        #region Event Handlers
        private void ReconnectOptions_Load(object sender, EventArgs e)
        {
            // Applies enablement once the control first loads. By then m_allowCustom already holds
            // the value from any population done earlier.
            UpdateControlsState();
        }

        private void PageDataChanged(object sender, EventArgs e)
        {
            // Enablement is refreshed before subscribers are notified, so they see the controls in
            // their updated state.
            UpdateControlsState();
            // With no subscribers, the change only updates enablement.
            if (updateApplyButton != null)
            {
                updateApplyButton(sender, e);
            }
        }
        #endregion

        
    }

}
