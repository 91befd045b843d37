using System;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard
{
    /// <summary>
    /// Wizard page that allows the user to configure IP address translations
    /// </summary>
    public partial class AddressTranslations : BasicWizardPage
	{
        #region Construction

        /// <summary>
        /// AddressTranslations constructor
        /// </summary>
        public AddressTranslations()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AddressTranslations constructor
        /// </summary>
        /// <param name="parent">Wizard that manages this page</param>
        public AddressTranslations(SecureClientAccessWizard parent) : base(parent)
        {
            // Initialize UI
            InitializeComponent();

            // DMZRoutingPolicy has been updated with settings entered on prior pages of the wizard.
            u_TranslationsLeaf.Configuration = DMZRoutingPolicy;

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
            return u_TranslationsLeaf.ValidateInput(silent);
        }
        
        /// <summary>
        /// Update configuration state
        /// </summary>
        override internal void UpdateConfiguration()
        {
            u_TranslationsLeaf.UpdateConfiguration();
        }

        /// <summary>
        /// Some data changed on one of the UI elements
        /// </summary>
        private void DataChanged(object sender, EventArgs e)
        {
            // Any edit marks the wizard as needing confirmation before it closes. Unlike the
            // connection type page, the configuration is not written until navigation.
            m_WizBase.RequiresConfirmation = true;
        }
    }
}
