/*
 * Shows authentication type options for a configuration transaction and keeps the rest of the page
 * in step with them. The constructor loads the transaction into the embedded AuthTypeCtrl and then
 * sets control states. Every change raised by that control goes through PageDataChanged, which
 * recomputes the settings description, the settings button, the link and the NDS warning before
 * notifying the base page. The page writes the control's selections back to the transaction on
 * successful validation and also just before the settings button opens one of two lazily created
 * dialogs. Those dialogs edit the same transaction.
 */
using System;
using System.Windows.Forms;


using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

using Obrotro.WI.SnapIn.Forms.Property;


namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.HotKey)]
    public partial class ASPAuthTypePage : BasicPropertyPage
    {
        /// <summary>
        /// Identifier passed to the base page so the page can be registered under its category.
        /// </summary>
        private const String             c_PageID = "WISnapIn:MANAGEAUTH.PAGES.ASPAUTHTYPEPAGE";

        /// <summary>
        /// Shared by every step: read when populating and by the description logic, written by
        /// UpdateConfiguration, and handed to the settings dialogs.
        /// </summary>
        private ITransaction             m_configTransaction;
        
        /// <summary>
        /// Created on the first settings click for non-NDS logins and reused on later clicks, so
        /// its type is fixed by the configuration seen at that first click.
        /// </summary>
        private Form m_UPNForm;
        /// <summary>
        /// Created on the first settings click when NDS is selected and reused on later clicks.
        /// </summary>
        private NDSSettingsForm m_NDSSettingsForm;

        /// <summary>
        /// For WinForms designer use only.
        /// </summary>
        public ASPAuthTypePage()
        {
            // Populates nothing; m_configTransaction stays unset.
            InitializeComponent();
        }

        public ASPAuthTypePage(CategoryPage categoryPage, ITransaction configTransaction)
            : base(categoryPage, c_PageID)
        {
            // Controls must exist before the transaction is stored and PopulateFromData touches
            // them.
            InitializeComponent();

            m_configTransaction = configTransaction;

            // Runs after the transaction is assigned, because population and UpdateControlStates
            // both read it.
            PopulateFromData();
        }

        #region BasePropertyPage abstract functions
        protected override void UpdateConfiguration()
        {
            u_AuthTypeCtrl.UpdateConfiguration(m_configTransaction);
        }

        protected override bool ValidateInput()
        {
            bool valid = true;

            // With valid starting true, the result is exactly the control's own validation result.
            valid = valid && u_AuthTypeCtrl.ValidateInput();

            if (valid)
            {
                // The transaction is written only when validation passes, so invalid input never
                // reaches the configuration.
                UpdateConfiguration();
            }

            return valid;
        }
        #endregion

        #region Data Accessors
        private bool IsNormalLoginType
        {
            // Any login that is not NDS counts as normal.
            get { return !u_AuthTypeCtrl.NDS; }
        }

        private CredentialFormat SelectedCredentialFormat
        {
            get { return u_AuthTypeCtrl.SelectedCredentialFormat; }
        }

        /// <summary>
        /// Retrieves the single sign-on support flag from the client configuration.
        /// </summary>
        private bool SupportCredentialPassthru
        {
            get
            {
                bool supPassThru = false;

                // Transactions that are not PNA always report false, so their descriptions come
                // from the non-pass-through paths.
                if (m_configTransaction is IPNATransaction)
                {
                    Obrotro.WI.ConfigModel.PNAClient.Authentication.Logon logonClientConfig = ((IPNATransaction)m_configTransaction).ClientConfiguration.LogonConfig;
                    
                    // SingleSignOn is cast to LogonMethod to read its Enabled flag.
                    supPassThru = ((Obrotro.WI.ConfigModel.PNAClient.Authentication.LogonMethod)logonClientConfig.SingleSignOn).Enabled;
                }

                return supPassThru;
            }
        }
        #endregion

        #region Control Helpers
        private void PopulateFromData()
        {
            u_AuthTypeCtrl.Visible = true;

            u_AuthTypeCtrl.PopulateFromData(m_configTransaction);

            // States are derived from the freshly loaded control values, so this must follow the
            // control's population.
            UpdateControlStates();
        }

        private void UpdateControlStates()
        {
            UpdateSettingsDesc();
            // An empty description both hides the label and disables the button. For example, a
            // PNA configuration without pass-through, a normal login and DOMAIN_USERNAME gives an
            // empty string, so there are no settings to open.
            bool showSecName = (u_SettingsDesc.UText.Length > 0);
            
            u_SettingsDesc.Visible = showSecName;
            u_SettingsButton.Enabled = showSecName;
            
            bool showSsoControl = (SelectedCredentialFormat == CredentialFormat.DOMAIN_USERNAME 
                || SelectedCredentialFormat == CredentialFormat.ALL);
            // The link is shown only for PNA configurations, and only when the format allows
            // domain logon (DOMAIN_USERNAME or ALL).
            u_tLinkLabel.Visible = (m_configTransaction.Configuration is PNAConfiguration)
                ? showSsoControl
                : false;

            // Only display "Explicit Auth for NDS is not supported by Web Interface client" message 
            // if the user has selected to configure NDS
            u_explicitAuthNDSnotSuppDesktop.Visible = u_AuthTypeCtrl.NDS;
            u_explicitAuthNDSnotSuppDesktop.Enabled = u_AuthTypeCtrl.NDS;
        }
        
        private void UpdateSettingsDesc()
        {
            string description = string.Empty;
            // There are three description sources: PNA with pass-through, PNA without it, and
            // every non-PNA configuration.
            if (m_configTransaction.Configuration is PNAConfiguration)
            {
                if (SupportCredentialPassthru)
                {
                    description = GetPNAPassthruSettingsDesc();
                }
                else
                {
                    description = GetPNAPromptSettingsDesc();
                }
            }
            else
            {
                description = GetWISettingsDesc();
            }

            u_SettingsDesc.UText = description;
        }

        private String GetPNAPromptSettingsDesc()
        {
            String desc = String.Empty;

            if (IsNormalLoginType)
            {
                switch (SelectedCredentialFormat)
                {
                    case CredentialFormat.ALL:
                    // In prompt mode ALL shares the UPN text, while DOMAIN_USERNAME deliberately
                    // yields nothing. Any format not listed also leaves desc empty.
                    case CredentialFormat.UPN:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsUPN;
                        break;
                    case CredentialFormat.DOMAIN_USERNAME:
                        desc = String.Empty;
                        break;
                    case CredentialFormat.UNDEFINED:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsNoCredentialFormat;
                        break;
                }
            }
            else
            {
                desc = Resources.Strings.ManageAuth_SettingsDesc_PNA_NDS;
            }

            return desc;
        }

        private String GetPNAPassthruSettingsDesc()
        {
            String desc = String.Empty;

            if (IsNormalLoginType)
            {
                // Under pass-through, UNDEFINED and DOMAIN_USERNAME share one description.
                // ALL and UPN share another.
                switch (SelectedCredentialFormat)
                {
                    case CredentialFormat.ALL:
                    case CredentialFormat.UPN:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsUPN_CredentialPassthru;
                        break;
                    case CredentialFormat.UNDEFINED:
                    case CredentialFormat.DOMAIN_USERNAME:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_CredentialPassthru;
                        break;
                }
            }
            else
            {
                // NDS uses a single pass-through text, whatever the credential format.
                desc = Resources.Strings.ManageAuth_SettingsDesc_PNA_NDS_CredentialPassthru;
            }

            return desc;
        }

        private String GetWISettingsDesc()
        {
            String desc = String.Empty;

            if (IsNormalLoginType)
            {
                switch (SelectedCredentialFormat)
                {
                    case CredentialFormat.ALL:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsAll;
                        break;
                    case CredentialFormat.DOMAIN_USERNAME:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsDomain;
                        break;
                    case CredentialFormat.UPN:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsUPN;
                        break;
                    // Covers UNDEFINED and any other format value, so a normal WI login always
                    // gets a non-empty description.
                    default:
                        desc = Resources.Strings.ManageAuth_SettingsDesc_WindowsNoCredentialFormat;
                        break;
                }
            }
            else
            {
                desc = Resources.Strings.ManageAuth_SettingsDesc_WI_NDS;    
            }

            return desc;
        }
        #endregion
        
        private void u_tLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing happens when no handler is attached.
            if (OnLinkClick != null)
            {
                OnLinkClick();
            }
        }

        private void u_SettingsButton_Click(object sender, EventArgs e)
        {
            // Pushes the current selections into the transaction first, so the dialog opens on
            // what the page shows rather than on stale values.
            UpdateConfiguration();

            if (u_AuthTypeCtrl.NDS)
            {
                if (m_NDSSettingsForm == null)
                {
                    m_NDSSettingsForm = new NDSSettingsForm(m_configTransaction);
                    // Owning the dialog ties it to the parent form.
                    ParentForm.AddOwnedForm(m_NDSSettingsForm);
                }

                m_NDSSettingsForm.ShowDialog();
            }
            else
            {
                if (m_UPNForm == null)
                {
                    // A WIConfiguration gets the WI dialog. Any other configuration is cast to
                    // IPNATransaction, so that cast assumes the non-WI case is PNA.
                    if (m_configTransaction.Configuration is WIConfiguration)
                    {
                        m_UPNForm = new WIDomainUPNForm((ITransaction<WIConfiguration>)m_configTransaction);
                    }
                    else
                    {
                        m_UPNForm = new PNADomainUPNForm((IPNATransaction)m_configTransaction);
                    }
                    ParentForm.AddOwnedForm(m_UPNForm);
                }

                m_UPNForm.ShowDialog();
            }

            // The dialog may have changed the transaction, for example the single sign-on flag, so
            // the description and button states are recomputed and the change is reported.
            PageDataChanged(sender, e);
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Control states are refreshed before the base page is told the data changed.
            UpdateControlStates();
          
            base.PageDataChanged(sender, e);
        }

        /// <summary>
        /// Raised only by clicks on the link, which is shown only for PNA configurations with a
        /// domain-capable format.
        /// </summary>
        internal event LinkClickHandler OnLinkClick;
        internal delegate void LinkClickHandler();
    }
}
