/*
 * A dialog that edits the UPN suffix list and the passthrough credential type inside a PNA
 * configuration transaction. On load it sets a checkpoint on the transaction and fills both child
 * controls from the configuration. Closing with OK validates the input, writes it back and
 * commits, while any other dialog result rolls back to the checkpoint. The explicit UDP credential
 * format policy is read afresh at each step, and under DOMAIN_USERNAME the suffix control is
 * hidden, not populated, not validated and not written back. The passthrough control is shown only
 * when client single sign-on is enabled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    /// <summary>
    /// This provides the dialog box to perform the domain restricted UPN configuration.
    /// </summary>
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class PNADomainUPNForm : BasicForm
    {
        #region Private Fields

        /// <summary>
        /// Set only by the one-argument constructor; the parameterless constructor leaves it null,
        /// and OnLoad and every private method dereference it, so the form must be built with a
        /// transaction before it is shown.
        /// </summary>
        private IPNATransaction m_configTransaction;

        private FlowLayoutPanel u_bodyPanel;
        private UPNSuffixes u_upnSuffixes;
        private Forms.Controls.SeparatorBar u_bar;
        private Forms.Controls.IconMessage u_iconMessage;
        private PNAPassthruCredentialType u_credentialPassthru;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Public Methods

        public PNADomainUPNForm()
        {
            InitializeComponent();
            // Any UpdateUPN raised by the suffix control re-runs UpdateControlStates, so
            // visibility follows the configuration as the user edits it.
            u_upnSuffixes.UpdateUPN += new UPNSuffixes.UPNChanged(UpdateControlStates);
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent and wires the event before the transaction
        /// is stored.
        /// </summary>
        public PNADomainUPNForm(IPNATransaction configTransaction) :
            this()
        {
            this.m_configTransaction = configTransaction;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Under the DOMAIN_USERNAME credential policy the suffix control is skipped here, in
        /// UpdateConfiguration and in ValidateInput, while the passthrough control is always
        /// handled.
        /// </summary>
        private void PopulateFromData()
        {
            PNAConfiguration configuration = this.m_configTransaction.Configuration;
            ExplicitUDPAuth udpAuth = configuration.AuthenticationConfiguration.ExplicitUDP;
            bool populate = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            if (selectedFormat == CredentialFormat.DOMAIN_USERNAME)
            {
                populate = false;
            }

            if (populate)
            {
                u_upnSuffixes.PopulateFromData(udpAuth);
            }

            u_credentialPassthru.PopulateFromData(this.m_configTransaction);
            // Visibility is computed only after both controls have been filled, so it reflects the
            // loaded values.
            UpdateControlStates();
        }

        private void UpdateConfiguration()
        {
            ExplicitUDPAuth udpAuth = this.m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            bool update = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            if (selectedFormat == CredentialFormat.DOMAIN_USERNAME)
            {
                update = false;
            }

            if (update)
            {
                u_upnSuffixes.UpdateConfiguration(udpAuth);
            }

            u_credentialPassthru.UpdateConfiguration(this.m_configTransaction);
        }

        private void UpdateControlStates()
        {
            ExplicitUDPAuth udpAuth = this.m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            bool enable = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            if (selectedFormat == CredentialFormat.DOMAIN_USERNAME)
            {
                enable = false;
            }

            // The information message needs both an active suffix control and restricted domains;
            // for example, a DOMAIN_USERNAME policy with DomainsRestricted true still hides it.
            u_iconMessage.Visible = enable && udpAuth.DomainsRestricted;

            u_upnSuffixes.Visible = enable;

            // Passthrough visibility depends only on the client single sign-on setting and not on
            // the credential format policy.
            Obrotro.WI.ConfigModel.PNAClient.Authentication.Logon logonConfig = this.m_configTransaction.ClientConfiguration.LogonConfig;
            bool singleSignOnEnabled = logonConfig.SingleSignOn.Enabled;

            u_credentialPassthru.Visible = singleSignOnEnabled;
        }

        private CredentialFormat GetSelectedCredentialFormat()
        {
            AuthenticationConfiguration authenticationConfiguration = this.m_configTransaction.Configuration.AuthenticationConfiguration;
            // No value is cached, so each caller sees the policy as it currently stands in the
            // transaction.
            CredentialFormat selectedFormat = authenticationConfiguration.ExplicitUDP.CredentialFormatPolicy;
            return selectedFormat;
        }

        /// <summary>
        /// Under DOMAIN_USERNAME this returns true without running any checks, and the passthrough
        /// control is never validated here.
        /// </summary>
        private bool ValidateInput()
        {
            bool validationsPassed = true;
            bool validate = true;
            CredentialFormat selectedFormat = GetSelectedCredentialFormat();

            if (selectedFormat == CredentialFormat.DOMAIN_USERNAME)
            {
                validate = false;
            }

            if (validate)
            {
                validationsPassed = u_upnSuffixes.ValidateInput();
            }

            return validationsPassed;
        }

        #endregion

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The checkpoint is taken before populating, so Rollback in OnClosing restores the
            // configuration to its state when the dialog opened.
            this.m_configTransaction.CreateCheckpoint();

            PopulateFromData();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            bool allValidationsPassed = true;

            if (DialogResult == DialogResult.OK)
            {
                allValidationsPassed = ValidateInput();
                // A failed validation cancels the close, so the dialog stays open with the user's
                // edits; nothing is written, committed or rolled back in that case.
                e.Cancel = (allValidationsPassed == false);

                // If the validation succeeds, do the actual update and commit the changes
                if (allValidationsPassed)
                {
                    // The controls must write into the transaction before Commit, otherwise the
                    // commit would not include the user's edits.
                    UpdateConfiguration();
                    this.m_configTransaction.Commit();
                }
            }
            else
            {
                // Any result other than OK discards every change made since the checkpoint taken
                // in OnLoad.
                this.m_configTransaction.Rollback();
            }

            // The base handler runs last, so it sees e.Cancel as set above.
            base.OnClosing(e);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.WI.SnapIn.WIForms.ManageAuth.PNADomainUPNForm));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_upnSuffixes = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.UPNSuffixes();
            this.u_credentialPassthru = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.PNAPassthruCredentialType();
            this.u_bar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_iconMessage);
            this.u_bodyPanel.Controls.Add(this.u_upnSuffixes);
            this.u_bodyPanel.Controls.Add(this.u_credentialPassthru);
            this.u_bodyPanel.Controls.Add(this.u_bar);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // u_upnSuffixes
            // 
            resources.ApplyResources(this.u_upnSuffixes, "u_upnSuffixes");
            this.u_upnSuffixes.Name = "u_upnSuffixes";
            // 
            // u_credentialPassthru
            // 
            resources.ApplyResources(this.u_credentialPassthru, "u_credentialPassthru");
            this.u_credentialPassthru.Name = "u_credentialPassthru";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "PNADomainUPNForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
