/*
 * Edits the gateway address, port and two reliability check boxes of a ConnectionRoutingPolicy's
 * SG route. Setting Configuration stores the policy and fills the controls from the route that
 * CreateSGRoute returns. A host calls ValidateInput, then UpdateConfiguration to write the
 * controls back into the route obtained again from the policy. Every text or check change re-syncs
 * the two-tickets box with session reliability and raises DataChanged. Configuration must be set
 * before either internal method runs, since both dereference the stored policy.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings
{
    public class SGSettingsLeaf : UserControl
    {
        #region Private members

        /// <summary>
        /// Null until Configuration is set; the route is fetched from it again on each use rather
        /// than cached.
        /// </summary>
        private ConnectionRoutingPolicy m_Policy;
        
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private TextBox u_SGPort;
        private TextBox u_SGAddress;
        private Label u_SGPortLabel;
        private Label u_SGAddressLabel;
        private CheckBox u_SessionReliablility;
        private CheckBox u_TwoTickets;
        /// <summary>
        /// Backing delegate for the DataChanged event; null while nobody is subscribed.
        /// </summary>
        private EventHandler DataChangedEvent;


        /// <summary>
        /// Constructor
        /// </summary>
        public SGSettingsLeaf()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MaintainAccessibility();

            ButtonHandler.CreateButtonGroup(new ButtonBase[]{u_SessionReliablility, u_TwoTickets});
        }

        #region Properties

        /// <summary>
        /// Write-only: there is no getter, and the values are read back only through
        /// UpdateConfiguration.
        /// </summary>
        public ConnectionRoutingPolicy Configuration
        {
            set 
            {
                m_Policy = value;
                PopulateFromData(value.CreateSGRoute());
            }
        }

        #endregion


        /// <summary>
        /// This method maintains the accessibility settings
        /// </summary>
        private void MaintainAccessibility()
        {
            u_SGAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SGAddressLabel.Text);
            u_SGPort.AccessibleName = UIStringsHelper.TrimAccessibleName(u_SGPortLabel.Text);
        }

        /// <summary>
        /// Populate the controls from data
        /// </summary>
        private void PopulateFromData(SGConnectionRoute sgRoute)
        {
            u_SGAddress.Text = sgRoute.GatewayAddress;
            u_SGPort.Text = sgRoute.GatewayPort.ToString();

            u_SessionReliablility.Checked = sgRoute.EnableGatewaySessionReliablility;
            // The two-tickets box is usable only while session reliability is checked, but its
            // stored value is still shown when it is disabled.
            u_TwoTickets.Enabled = u_SessionReliablility.Checked;
            u_TwoTickets.Checked = sgRoute.EnableUseTwoTickets;
        }


        /// <summary>
        /// With silent true the same result is computed without any message box, so a caller can
        /// test the page without interrupting the user.
        /// </summary>
        internal bool ValidateInput(bool silent)
        {
            bool valid = true;

            bool hasRule = SecureClientAccessConfigHelpers.HasSGRule(m_Policy);
            string sgAddress = u_SGAddress.Text;
            bool sgAddressSupplied = !(UIStringsHelper.IsTrimmedEmpty(sgAddress));

            // Address and SG rule must go together. An address with no rule fails, a rule with no
            // address fails, and neither passes with no further checks. Only the case with both
            // goes on to the format checks.
            if (sgAddressSupplied && !hasRule)
            {
                if (!silent) MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_NotConfiguredGatewayRoute_Message);
                valid = false;
            }
            else if (!sgAddressSupplied)
            {
                if (hasRule)
                {
                    if (!silent) MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_NotConfiguredGatewaySettings_Message);
                    valid = false;
                }
            }

            // The format checks stop at the first failure, so at most one warning is shown per
            // call.
            if (valid)
            {
                if (sgAddressSupplied)
                {
                    valid = !UIStringsHelper.IsTrimmedEmpty(sgAddress) && Validator.IsValidFQDN(sgAddress);

                    if (!valid && !silent)
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_InvalidAddress_Message);
                    }

                    if (valid)
                    {
                        int portnum;
                        // The parsed number is discarded here; UpdateConfiguration parses the text
                        // again.
                        valid = Validator.IsValidPortNumber(u_SGPort.Text, out portnum);

                        if (!valid && !silent)
                        {
                            MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_InvalidSGPort_Message);
                        }
                    }
                }
            }

            return valid;
        }

        internal void UpdateConfiguration()
        {
            SGConnectionRoute sgRoute = m_Policy.CreateSGRoute();

            // Update the sg route
            sgRoute.GatewayAddress = u_SGAddress.Text.Trim();
            int portnum;
            // An invalid port text leaves the route's previous port in place instead of failing.
            if (Validator.IsValidPortNumber(u_SGPort.Text, out portnum))
            {
                sgRoute.GatewayPort = portnum;
            }
            sgRoute.EnableGatewaySessionReliablility = u_SessionReliablility.Checked;
            // Two tickets is stored as true only while session reliability is also checked,
            // whatever the disabled box still shows.
            sgRoute.EnableUseTwoTickets = (u_SessionReliablility.Checked && u_TwoTickets.Checked);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SGSettingsLeaf));
            this.u_SGPort = new System.Windows.Forms.TextBox();
            this.u_SGAddress = new System.Windows.Forms.TextBox();
            this.u_SGPortLabel = new System.Windows.Forms.Label();
            this.u_SGAddressLabel = new System.Windows.Forms.Label();
            this.u_SessionReliablility = new System.Windows.Forms.CheckBox();
            this.u_TwoTickets = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_SGPort
            // 
            resources.ApplyResources(this.u_SGPort, "u_SGPort");
            this.u_SGPort.Name = "u_SGPort";
            this.u_SGPort.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SGAddress
            // 
            resources.ApplyResources(this.u_SGAddress, "u_SGAddress");
            this.u_SGAddress.Name = "u_SGAddress";
            this.u_SGAddress.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_SGPortLabel
            // 
            resources.ApplyResources(this.u_SGPortLabel, "u_SGPortLabel");
            this.u_SGPortLabel.Name = "u_SGPortLabel";
            // 
            // u_SGAddressLabel
            // 
            resources.ApplyResources(this.u_SGAddressLabel, "u_SGAddressLabel");
            this.u_SGAddressLabel.Name = "u_SGAddressLabel";
            // 
            // u_SessionReliablility
            // 
            resources.ApplyResources(this.u_SessionReliablility, "u_SessionReliablility");
            this.u_SessionReliablility.Name = "u_SessionReliablility";
            this.u_SessionReliablility.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_TwoTickets
            // 
            resources.ApplyResources(this.u_TwoTickets, "u_TwoTickets");
            this.u_TwoTickets.Name = "u_TwoTickets";
            this.u_TwoTickets.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // SGSettingsLeaf
            // 
            this.Controls.Add(this.u_TwoTickets);
            this.Controls.Add(this.u_SessionReliablility);
            this.Controls.Add(this.u_SGAddress);
            this.Controls.Add(this.u_SGAddressLabel);
            this.Controls.Add(this.u_SGPortLabel);
            this.Controls.Add(this.u_SGPort);
            this.Name = "SGSettingsLeaf";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region DataChanged event handler
        /// <summary>
        /// An event that clients can use to be notified when a visible control has changed due to user-interaction.
        /// </summary>
        [
        Category("Action"),
        Localizable(true),
        Description("Fires an event when a UI control value has changed by the user")
        ]
        public event EventHandler DataChanged
        {
            add { DataChangedEvent += value; }
            remove { DataChangedEvent -= value; }
        }

        /// <summary>
        /// Handles every text and check change; enablement is updated before listeners are
        /// notified, so they see the current state.
        /// </summary>
        private void PageDataChanged(object sender, System.EventArgs e)
        {
            u_TwoTickets.Enabled = u_SessionReliablility.Checked;
            // The null check covers the case with no subscriber.
            if (DataChangedEvent != null)
                DataChangedEvent(sender, e);
        }

        #endregion
    }
}
