using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard
{
    /// <summary>
    /// Wizard page that collects connection type information
    /// </summary>
    public partial class ConnectionType : BasicWizardPage
    {
        #region Construction

        /// <summary>
        /// ConnectionType constructor 
        /// </summary>
        public ConnectionType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ConnectionType constructor 
        /// </summary>
        /// <param name="parent">Wizard that manages this page</param>
        public ConnectionType(SecureClientAccessWizard parent) : base(parent)
        {
            // Initialize UI
            InitializeComponent();

            // DMZRoutingPolicy has been updated with settings entered on prior pages of the wizard.
            u_EditClientAddressesLeaf.Configuration = DMZRoutingPolicy;

            // Set up context-sensitive help
            u_AssistiveText.HelpLinkClicked +=
                new EventHandler<AssistiveTextLinkClickedEventArgs>(u_HelpExtender.AssistiveTextHelpLinkClicked);
        }

        #endregion

        /// <summary>
        /// Validate user input
        /// </summary>
        /// <param name="silent">Ignore errors and try to validate anyway</param>
        protected internal override bool ValidateInput(bool silent)
        {
            return u_EditClientAddressesLeaf.ValidateInput(silent);
        }
        
        /// <summary>
        /// Update configuration state
        /// </summary>
        override internal void UpdateConfiguration()
        {
            // The policy is updated first so the check for gateway and translation rules below
            // sees the new rules.
            u_EditClientAddressesLeaf.UpdateConfiguration();
            UpdateControlStates();
        }

        /// <summary>
        /// Update control states
        /// </summary>
        protected override void UpdateControlStates()
        {
            // Shows or hides the gateway pages and the translation page according to the rules now
            // in the policy; the order of the two updates follows the order of the pages.
            bool hasSGRoute = m_WizBase.HasSGRule;
            m_WizBase.UpdateSecureGatewayPages(hasSGRoute);
            bool hasTranslationRoute = m_WizBase.HasTranslationRule;
            m_WizBase.UpdateAddressTranslationsPage(hasTranslationRoute);
        }

        /// <summary>
        /// Some data changed on one of the UI elements
        /// </summary>
        private void DataChanged(object sender, EventArgs e)
        {
            // Each edit is applied to the policy at once, so the dependent pages appear or
            // disappear while the user is still typing.
            UpdateConfiguration();
            m_WizBase.RequiresConfirmation = true;
        }

        /// <summary>
        /// This is called from the owning property sheet before the 
        /// forms contents becomes visible. This should update the controls
        /// on the form according to the current state.
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            bool requiresConfirmation = m_WizBase.RequiresConfirmation;
            base.PageActivate(navigation);
            // Reset after the base activation, which may already have run an update; merely
            // arriving on this page does not count as a change. Coming back to it keeps the
            // state from before, so changes made on later pages still ask for confirmation.
            m_WizBase.RequiresConfirmation = navigation == EditorNavigation.Backward && requiresConfirmation;
        }
    }
}
