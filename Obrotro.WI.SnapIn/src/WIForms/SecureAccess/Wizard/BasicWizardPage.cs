using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard
{
    /// <summary>
    /// A set of helper functions should be provided by this class for all pages in the Secure Client Access wizard.
    /// </summary>
    public partial class BasicWizardPage : PageBase
	{
		#region Member Variables

		// Parent wizard that manages this page
        protected SecureClientAccessWizard m_WizBase;

        #endregion

        #region Construction

        /// <summary>
        /// Basic wizard page constructor
        /// </summary>
        public BasicWizardPage()
        {
            // The parameterless form leaves m_WizBase null, so DMZRoutingPolicy and the navigation
            // overrides throw until a wizard is supplied; it exists for the designer.
            InitializeComponent();
        }

        /// <summary>
        /// Basic wizard page constructor
        /// </summary>
        /// <param name="parent"> Parent wizard configuring client access</param>
        public BasicWizardPage(SecureClientAccessWizard parent) : this()
        {
            m_WizBase = parent;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Returns the wizard that manages this page.
        /// </summary>
        internal SecureClientAccessWizard ParentWizard
        {
            get
            {
                return m_WizBase;
            }
        }
        #endregion

        /// <summary>
        /// This is called from the owning property sheet before the 
        /// forms contents becomes visible. This should update the controls
        /// on the form according to the current state.
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Runs on every activation, so state derived from the policy is recomputed whenever a
            // page is shown again.
            UpdateControlStates();
        }

        /// <summary>
        /// This is called when the wizard is exiting.
        /// The client app must return TRUE to allow the page
        /// to be destroyed or FALSE to force the app to remain in this page.
        /// </summary>
        /// <param name="navigation">Wizard navigation type (FORWARDS, BACKWARDS, FINISH or undefined)</param>
        /// <returns>Whether the navigation operation should continue</returns>
        public sealed override bool PageValidate(EditorNavigation navigation)
        {
            // Backward and other navigation are always allowed and never write to the
            // configuration.
            bool bIsValid = true;

            switch (navigation)
            {
            case EditorNavigation.Forward:
            case EditorNavigation.Finish:
                // If the data is valid, update the configuration
                bIsValid = ValidateInput(false);
                if (bIsValid)
                {
                    UpdateConfiguration();
                }
                // Otherwise, focus should be on a control requiring attention
                break;

            default:
                // not needed validating for this case
                break;
            }
            return bIsValid;
        }

        /// <summary>
        /// Update underlying DMZRoutingPolicy with input data
        /// </summary>
        virtual internal void UpdateConfiguration()
        {
        }

        /// <summary>
        /// Update state of wizard controls based on current configuration
        /// </summary>
        virtual protected void UpdateControlStates()
        {
        }

        /// <summary>
        /// Validate user input
        /// </summary>
        /// <param name="silent">Ignore errors and try to validate anyway</param>
        /// <returns>True if validation succeeds, false otherwise</returns>
        virtual protected internal bool ValidateInput(bool silent)
        {
            // By default a page always validates; subclasses override this to block navigation.
            return true;
        }

        #region Properties

        /// <summary>
        /// Currently selected DMZRoutingPolicy
        /// </summary>
        protected ConnectionRoutingPolicy DMZRoutingPolicy
        {
            get
            {
				// Reads the wizard's current policy each time, so every page edits the same shared
				// object.
				return m_WizBase.DMZRoutingPolicy;
            }
        }

        #endregion
    }
}
