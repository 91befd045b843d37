using System.Collections.Generic;

using System.Resources;
using System.Runtime.Versioning;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// A wizard used to allow the user to set the contents of the login screen.
    /// </summary>
    /// <remarks>Extends the add custom text wizard just enough to add the locale editor.</remarks>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class EditCustomTextWizard : AddCustomTextWizard
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EditCustomTextWizard()
        {
            // Both constructors run InitializeComponent again after the base, so resources and the
            // help topic for this type replace those set by the base designer.
            InitializeComponent();
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="customisation"></param>
        /// <param name="customisedLanguages"></param>
        public EditCustomTextWizard(
            LocaleBase locale,
            CustomTextStore customisation,
            IList<LocaleBase> customisedLanguages)
            : base(locale, customisation, customisedLanguages)
        {
            // The base constructor has already built the pages; LanguagePage detects the edit case
            // through the parent's runtime type.
            InitializeComponent();
        }
    }
}
