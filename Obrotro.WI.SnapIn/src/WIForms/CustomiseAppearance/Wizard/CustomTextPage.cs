using System.Web;
using System.Windows.Forms;


using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Custom text controls should derive from this class.
    /// </summary>
    public partial class CustomTextPage : PageBase
    {
        /// <summary>
        /// Null only when the parameterless designer constructor was used; EnableForwardButton and
        /// ParentWizard assume a page built with its wizard.
        /// </summary>
        private AddCustomTextWizard m_WizBase = null;

        /// <summary>
        /// Custom text controls should derive from this class.
        /// </summary>
        public CustomTextPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Custom text controls should derive from this class.
        /// </summary>
        /// <param name="parent"></param>
        public CustomTextPage(AddCustomTextWizard parent) : this()
        {
            m_WizBase = parent;
        }

        /// <summary>
        /// Accessor for the parent wizard
        /// </summary>
        internal AddCustomTextWizard ParentWizard
        {
            get { return m_WizBase; }
        }

        /// <summary>
        /// While the current page is active, call the overriden version of UpdateControlStates method.
        /// </summary>
        /// <param name="navigation"></param>
        public override void PageActivate(EditorNavigation navigation)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// When the page is validated for a forward or finish navigation then call the overriden version
        /// of ValidateInput method.
        /// </summary>
        /// <param name="navigation"></param>
        /// <returns>true if validated. Otherwise false.</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool isValid = true;

            // Backward navigation is never blocked, so the user can always step back past a page
            // with invalid input.
            switch (navigation)
            {
                case EditorNavigation.Forward :
                case EditorNavigation.Finish :
                isValid = ValidateInput();

                break;
            }

            return isValid;
        }
        /// <summary>
        /// Does nothing by default. It is an entry point for subclasses to update the configuration.
        /// </summary>
        /// <param name="item"></param>
        internal virtual void UpdateConfiguration(LanguageListViewItem item)
        {
        }
        /// <summary>
        /// Does nothing by default. It is an entry point for subclasses to update the configuration.
        /// </summary>
        /// <param name="customTextStore"></param>
        internal virtual void UpdateConfiguration(CustomTextStore customTextStore)
        {
        }
        /// <summary>
        /// Does nothing by default. It is an entry point for subclasses to update the UI state.
        /// </summary>
        protected virtual void UpdateControlStates()
        {
        }
        /// <summary>
        /// Should be overriden so page validation will be available.
        /// </summary>
        /// <returns>Always true unless overridden.</returns>
        protected virtual bool ValidateInput()
        {
            // Returning true lets pages with nothing to check pass forward and finish navigation.
            return true;
        }

        /// <summary>
        /// Enables or disables the next button, or the finish button when this is the last page.
        /// </summary>
        /// <param name="enable"></param>
        protected void EnableForwardButton(bool enable)
        {

            // A page with no following page gets the Finish button toggled instead of Next, so the
            // same call works for whichever page ends up last after optional pages are shown or
            // hidden.
            if (m_WizBase.NextPage(this, true) != null)
            {
                m_WizBase.EnableButton(EditorButton.Next, enable);
            }
            else
            {
                m_WizBase.EnableButton(EditorButton.Finish, enable);
            }
        }

    }
}
