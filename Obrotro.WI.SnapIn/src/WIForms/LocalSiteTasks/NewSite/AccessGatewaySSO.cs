/*
 * Wizard page that collects the authentication service URL and authentication options for an
 * access-gateway auth point in the new-site wizard. Each time the page is activated, and on each
 * change reported by the options control, it enables Next and adds or removes a smart card options
 * page that follows it. When moving forward, the URL is checked first, and only a valid URL lets
 * the URL, method and password prompt be copied into the wizard's auth point.
 */
using System;

using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    [UITests.Support.UITestsIgnoreMember("u_Prefix", UITests.Support.IgnoreCategory.AccessibleName)]
    public partial class AccessGatewaySSO : PageBase
    {
        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard m_WizBase;
        /// <summary>
        /// Created once in the wizard constructor, and that same instance is inserted and removed.
        /// The ContainsPage check keeps it from being added twice.
        /// </summary>
        private IWizardPage m_agSmartCardOptionsPage;
        
        /// <summary>
        /// This constructor leaves the wizard fields unset, so activation and forward validation
        /// depend on the other constructor.
        /// </summary>
        public AccessGatewaySSO()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public AccessGatewaySSO(NewSiteWizard parent)
        {
            InitializeComponent();
            // Called after InitializeComponent because it reads the localized label text that the
            // resources apply.
            MaintainAccessibility();
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;
            m_agSmartCardOptionsPage = new AGSmartCardOptionsPage(parent);

        }

        /// <summary>
        /// Maintains the accessibility after localization.
        /// </summary>
        private void MaintainAccessibility()
        {
            // The accessible name is the label text followed by the URL format in parentheses,
            // shortened by the helper.
            this.u_authServiceURLtextBox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(
                u_AGAuthServiceURLlabel.Text + " ("
                + u_authServiceURLtextBox.URLFormat + ")");
        }

        #region IWizardPage Member functions
        /// <summary>
        /// Method to be called when the page is activated (becomes visible)
        /// </summary>
        /// <param name="activationMode">how the page is being activated, whether from the UP or DOWN buttons</param>
        public override void PageActivate(EditorNavigation activationMode)
        {
            UpdateControlStates();
        }


        /// <summary>
        /// Method to be called when the page is to be validated
        /// </summary>
        /// <param name="navigation">how the navigation is being initiated, whether it be Back, Forward, Cancel, etc...</param>
        /// <returns>true if the navigation is valid, false otherwise (validation failed)</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool valid = true;
            // Only Forward is checked; Back and Cancel always pass and leave the auth point
            // untouched.
            if (navigation == EditorNavigation.Forward)
            {
                valid = ValidateInput();
                if (valid == true)
                {
                    // Runs only after the URL passes, so a rejected URL never reaches the
                    // configuration.
                    UpdateConfiguration();
                }
            }
            return valid;
       
        }
        #endregion

        private bool ValidateInput()
        {
            // On failure the user sees an error box, and returning false keeps the wizard on this
            // page.
            bool valid = Validator.IsValidBaseURL(u_authServiceURLtextBox.FullURL);
            if (!valid)
            {
                MessageBoxHelper.ErrorBox(Strings.MessageBox_NewSite_BadAuthServiceURL_Message);
            }
            return valid;
        }

        private void UpdateConfiguration()
        {
            // If the auth point is of any other type, nothing is written.
            if (m_WizInfo.AuthPoint is AuthPointAG )
            {
                AuthPointAG ag = (AuthPointAG)m_WizInfo.AuthPoint;
                ag.AuthServiceURL = u_authServiceURLtextBox.FullURL;
                ag.AuthenticationMethod = u_agAuthOptionsCtrl.AuthenticationMethod;
                ag.PromptPassword = u_agAuthOptionsCtrl.PromptPassword;
            }
        }

        private void UpdateControlStates()
        {
            m_WizBase.EnableButton(EditorButton.Next, true);
            if (u_agAuthOptionsCtrl.AuthenticationMethod == AGAuthenticationMethod.SmartCard)
            {
                if (!m_WizBase.ContainsPage(m_agSmartCardOptionsPage))
                {
                    // The page that NextPage reports after this one serves as the insertion point,
                    // so the smart card page joins the sequence next to this page.
                    m_WizBase.InsertPage(m_WizBase.NextPage(this, true), m_agSmartCardOptionsPage);
                }
            }
            else if (u_agAuthOptionsCtrl.AuthenticationMethod == AGAuthenticationMethod.Explicit && m_WizBase.ContainsPage(m_agSmartCardOptionsPage))
            {
                m_WizBase.RemovePage(m_agSmartCardOptionsPage);
                
            }
        }
        /// <summary>
        /// Keeps the page list in step with the selection while the page is showing, not only when
        /// it is activated.
        /// </summary>
        private void u_agAuthOptionsCtrl_ControlDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
