using System;

using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class AGSmartCardOptionsPage : PageBase
    {
        /// <summary>
        /// Same wizard state object as the gateway page; this page only overwrites the
        /// authentication method.
        /// </summary>
        private NewSiteWizardInfo m_WizardInfo;
        private NewSiteWizard m_WizardBase;

        public AGSmartCardOptionsPage()
        {
            InitializeComponent();
        }

        public AGSmartCardOptionsPage(NewSiteWizard parent)
        {

            InitializeComponent();
            // Clicks on the help link in the enabled-users message go to the help extender, which
            // exists only once InitializeComponent has run.
            this.u_agSmartCardOptionsCtrl.EnabledUsersHelpMessage.HelpLinkClicked += new EventHandler<AssistiveTextLinkClickedEventArgs>(u_HelpExtender.AssistiveTextHelpLinkClicked);
            m_WizardInfo = parent.NewSiteWizardInfo;
            m_WizardBase = parent;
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
        /// This runs after the gateway page stored its options, so the method chosen here replaces
        /// the one set there.
        /// </summary>
        private void UpdateConfiguration()
        {
            // If the auth point is not a gateway one, the choice on this page is not saved.
            if (m_WizardInfo.AuthPoint is AuthPointAG)
            {
                AuthPointAG ag = (AuthPointAG)m_WizardInfo.AuthPoint;
                ag.AuthenticationMethod = u_agSmartCardOptionsCtrl.AuthenticationMethod;
            }
        }


        /// <summary>
        /// Method to be called when the page is to be validated
        /// </summary>
        /// <param name="navigation">how the navigation is being initiated, whether it be Back, Forward, Cancel, etc...</param>
        /// <returns>true if the navigation is valid, false otherwise (validation failed)</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool valid = true;
            // Only forward moves are checked and saved; Back and Cancel always pass and leave the
            // configuration as it is.
            if (navigation == EditorNavigation.Forward)
            {
                valid = ValidateInput();
                if (valid == true)
                {
                    UpdateConfiguration();
                }
            }
            return valid;
       
        }
        #endregion

        private bool ValidateInput()
        {
            // The control offers no input to reject, so moving forward always succeeds.
            return true;
        }

        private void UpdateControlStates()
        {
            // Next is enabled each time the page shows, because another page may have disabled it
            // before.
            m_WizardBase.EnableButton(EditorButton.Next, true);
        }
    }
}
