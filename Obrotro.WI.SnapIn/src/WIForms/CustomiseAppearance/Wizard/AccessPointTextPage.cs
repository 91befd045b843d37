using System;
using System.Windows.Forms;


using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Controls used when customising the access point page text.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_nameTextBox", UITests.Support.IgnoreCategory.AccessibleName)]
    public partial class AccessPointTextPage : CustomTextPage
    {
        /// <summary>
        /// Controls used when customising the access point page text.
        /// </summary>
        public AccessPointTextPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controls used when customising the access point page text.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="customTextStore"></param>
        public AccessPointTextPage(AddCustomTextWizard parent, CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the editors created there.
            PopulateFromData(customTextStore);
        }

        /// <summary>
        /// Called by the parent wizard when it wants to save the configuration.
        /// </summary>
        /// <param name="customTextStore"></param>
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // if the welcome message is not being edited, then no store value should be updated.
            if (u_welcomeTextEditor.InformationTextChanged && u_welcomeTextEditor.PlainMessage != null)
            {
                // Only an edited, non-null welcome message is written, so an untouched standard
                // message never becomes a stored customisation.
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                            CustomTextStore.CustomisableMessages.AccessPoint_Welcome,
                                            u_welcomeTextEditor.PlainMessage);
            }

            // if the system message is not being edited, then no store value should be updated.
            if (u_systemTextEditor.InformationTextChanged && u_systemTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                            CustomTextStore.CustomisableMessages.AccessPoint_System,
                                            u_systemTextEditor.PlainMessage);
            }

            // the title has no default. It should always be added to the Customisations store. 
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                        CustomTextStore.CustomisableMessages.AccessPoint_Title,
                                        u_titleTextBox.PlainTitle);
        }

        /// <summary>
        /// Validate the fields contained in this page
        /// </summary>
        /// <returns>true if the content is valid, otherwise false</returns>
        protected override bool ValidateInput()
        {
            // The && stops at the first editor that fails, so the system editor is only checked
            // once the welcome message is valid.
            return u_welcomeTextEditor.ValidateInput() && u_systemTextEditor.ValidateInput();
        }

        /// <summary>
        /// Updates the UI state with regard to what can be customised
        /// </summary>
        protected override void UpdateControlStates()
        {
            // The text editors are tied to check boxes that when checked will tell the user
            // what text is being displayed in the text box. In the case that both of the
            // message are the standard messages, then the 'next'/'finish' button should be disabled.
            // Focus should pass onto the next UI element if it does actually have something to 
            // customise.
            if (u_welcomeTextEditor.DisplayInformationText
                && u_systemTextEditor.DisplayInformationText)
            {
                // Only disables; re-enabling comes from u_InfoTextRemoved when either editor or
                // the title box drops its standard text.
                EnableForwardButton(false);
                // Focus moves to the page itself so keyboard focus is not left on a control that
                // was just disabled.
                this.Focus(); // To move focus away from the disabled control.
            }
        }
        /// <summary>
        /// Populates the display fields from the customisation data.
        /// </summary>
        /// <param name="customTextStore"></param>
        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string welcomeMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                                     CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
            string systemMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                                     CustomTextStore.CustomisableMessages.AccessPoint_System);
            string title = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                            CustomTextStore.CustomisableMessages.AccessPoint_Title);

            // A null lookup means no customisation is stored, so the editor keeps its own default
            // content.
            if (welcomeMessage != null)
            {
                u_welcomeTextEditor.PlainMessage = welcomeMessage;
            }

            if (systemMessage != null)
            {
                u_systemTextEditor.PlainMessage =  systemMessage;
            }

            if (title != null)
            {
                u_titleTextBox.PlainTitle = title;
            }

            // Points the preview at the app screen so it shows the area this page customises.
            u_miniOverview1.Screen = Screen.App;
        }
        /// <summary>
        /// Enables the forward button when user modifies the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_InfoTextRemoved(object sender, System.EventArgs e)
        {
            //message changed so we are sure we need a 'next' button
            EnableForwardButton(true);
        }

        private void u_PageLoad(object sender, EventArgs e)
        {
            // Set at load rather than in the constructor, so it applies after any stored title
            // from PopulateFromData has been assigned.
            u_titleTextBox.DisplayDefaultText = true;
        }
    }
}
