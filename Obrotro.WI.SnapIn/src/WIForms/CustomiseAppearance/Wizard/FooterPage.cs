using System;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Controls used to modify footer text.
    /// </summary>
    public partial class FooterPage : CustomTextPage
    {
        /// <summary>
        /// Controls used to modify footer text
        /// </summary>
        public FooterPage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Controls used to modify footer text
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="customTextStore"></param>
        public FooterPage(AddCustomTextWizard parent, CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            // The footer store value is loaded after the controls exist; a null lookup leaves the
            // editor with its default text.
            PopulateFromData(customTextStore);
        }

        /// <summary>
        /// Called by the parent wizard when it wants to save the configuration.
        /// </summary>
        /// <param name="customTextStore"></param>
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // Unlike the access point messages, the footer is written whenever the wizard
            // finishes, edited or not.
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Footer, 
                CustomTextStore.CustomisableMessages.Footer, u_footerEditor.PlainMessage);
        }

        /// <summary>
        /// Validate the fields contained in this page
        /// </summary>
        /// <returns>true if the content is valid, otherwise false</returns>
        protected override bool ValidateInput()
        {
            return u_footerEditor.ValidateInput();
        }

        /// <summary>
        /// Updates the UI state with regard to what can be customised
        /// </summary>
        protected override void UpdateControlStates()
        {
            // This text editor is tied to the associated check box on this page.
            // When the check box is checked it means that the text box is containing
            // the standard message, so the forward button is disabled and focus
            // moves away from it.
            if (u_footerEditor.DisplayInformationText)
            {
                // Re-enabled only by u_footerEditor_InfoTextRemoved once the user replaces the
                // standard text.
                EnableForwardButton(false);
                // Focus moves to the page itself so it does not stay on a control that was just
                // disabled.
                this.Focus(); // To move focus away from the disabled control.
            }
        }

        /// <summary>
        /// Populate the user interface from the customisation data
        /// </summary>
        /// <param name="customTextStore"></param>
        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string footer = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.Footer, 
                CustomTextStore.CustomisableMessages.Footer);

            if (footer != null)
            {
                u_footerEditor.PlainMessage = footer;
            }

            // A null screen with the footer highlighted makes the preview emphasise only the
            // footer area.
            u_miniOverview1.Screen = null;
            u_miniOverview1.HighlightFooter = true;
        }

        /// <summary>
        /// If the user has typed into the text box, the next or finish button is enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_footerEditor_InfoTextRemoved(object sender, EventArgs e)
        {
            //message changed so we are sure we need a 'next' button
            EnableForwardButton(true);
        }
    }
}
