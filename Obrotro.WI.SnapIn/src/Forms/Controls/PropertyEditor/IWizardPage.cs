namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// The visible portion of a wizard page.
    /// </summary>
    public interface IWizardPage : IEditorPage
    {
        /// <summary>
        /// Caption of current Wizard page.
        /// </summary>
        string WizardStepCaption { get; set; }

        /// <summary>
        /// Title of current Wizard page.
        /// </summary>
        string WizardPageTitle { get; set; }

        /// <summary>
        /// A description on the current Wizard page.
        /// </summary>
        string WizardHeaderDescription { get; set; }

        /// <summary>
        /// A description on the current Wizard page.
        /// </summary>
        string WizardPageDescription { get; set; }

        /// <summary>
        /// When true the page will open after wizard has closed, false, the page will hide after wizard has closed.
        /// </summary>
        bool DisposeOnClose { get; set; }

        /// <summary>
        /// Used to show that this page is a sub page of the previous page.
        /// </summary>
        int PageStepIndent { get; set; }

        /// <summary>
        /// Used to show that this page is a head of two or more pages.
        /// </summary>
        bool SubSectionHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the visible portion of the page is disabled.
        /// </summary>
        bool Disabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the indicator located on the steps list.
        /// </summary>
        bool IntroFinal { get; set; } // Used to show that this is the pages intro and onwards as the end.

        /// <summary>
        /// Indicates that cursor focus should be set at a specific control.
        /// </summary>
        void SetPageFocus();
    }
}
