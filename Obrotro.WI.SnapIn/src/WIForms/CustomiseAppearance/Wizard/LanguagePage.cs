using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// Provides the user with options to configure the languages file using either a standard ISO639 culture or else a user-defined one.
    /// </summary>
    public partial class LanguagePage : CustomTextPage
    {
        /// <summary>
        /// Kept so IsLanguageCodeUsed can check entries typed later against the locales already
        /// configured.
        /// </summary>
        private IList<LocaleBase> currentCustomisedLanguages;


        /// <summary>
        /// Default constructor
        /// </summary>
        public LanguagePage()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="customisedLanguages"></param>
        /// <param name="parent"></param>
        public LanguagePage(AddCustomTextWizard parent, IList<LocaleBase> customisedLanguages)
            : base(parent)
        {
            InitializeComponent();
            MaintainAccessibility();
            // Must run after base(parent), since PopulateFromData reads ParentWizard to choose
            // between add and edit.
            PopulateFromData(customisedLanguages);
        }
        /// <summary>
        /// Called by the parent wizard when it wants to save the configuration.
        /// </summary>
        /// <param name="customTextStore"></param>
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            LocaleBase locale;

            // The wizard is the place where the locale is store. It is updated
            // via one of the properties.

            if (u_standard.Checked)
            {
                // Throws if nothing is selected; UpdateStandardLangState selects index 0 whenever
                // the list has entries.
                locale = (StandardLocale) u_standardLanguages.SelectedItem;
            }
            else
            {
                // Trimmed the same way as in ValidateInput, so the locale stored is the one that
                // passed the checks.
                locale = CustomTextHelper.LocaleFromString(u_customLanguage.Text.Trim());
            }

            // The locale is handed back to the wizard through Language rather than written into
            // the store.
            ParentWizard.Language = locale;
        }

        /// <summary>
        /// Updates the UI state with regard to what can be customised.
        /// </summary>
        protected override void UpdateControlStates()
        {
            u_standardLanguages.Enabled = u_standard.Checked;
            u_customLanguage.Enabled = u_custom.Checked;

            UIControlsHelper.UpdateEnabledState(u_assistText, u_custom.Checked);
        }

        /// <summary>
        /// Checks the custom language.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            bool valid = true;

            if (u_custom.Checked)
            {
                // checking custom locale
                valid = !(UIStringsHelper.IsTrimmedEmpty(u_customLanguage.Text));

                if (!valid)
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_CustomLocaleRequired_Message);
                }
                else
                {
                    // Runs only on non-blank text, so an empty entry produces one warning, not
                    // two.
                    valid = Validator.IsValidLocale(u_customLanguage.Text.Trim());

                    if (!valid)
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidCustomLocale_Message);
                    }
                }

                // Checked even after an earlier failure, but the inner test keeps it to one
                // warning box per validation.
                if (this.IsLanguageCodeUsed(u_customLanguage.Text.Trim()))
                {
                    if (valid)
                    {
                        valid = false;
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_LocaleAlreadyDefined_Message);
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Maintain the accessibility values on the combobox containing standard languages and customtext box.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_standardLanguages.AccessibleName = UIStringsHelper.TrimAccessibleName(u_standard.Text);
            u_customLanguage.AccessibleName = UIStringsHelper.TrimAccessibleName(u_custom.Text);
        }

        /// <summary>
        /// Fill a combo with all of the currently supported culture's that have not yet been configured.
        /// </summary>
        private void PopulateFromData(IList<LocaleBase> customisedLanguages)
        {
            // Stored before the populate calls so later validation sees the same list.
            currentCustomisedLanguages = customisedLanguages;

            // There are two cases. When adding a page, the standard thing should be selected. But when editing there 
            // is a different requirement.

            if (ParentWizard is EditCustomTextWizard)
            {
                PopulateForEdit(customisedLanguages);
            }
            else
            {
                PopulateForAdd(customisedLanguages);
            }

            // Syncs the enabled states with the radio buttons just set.
            UpdateControlStates();
        }

        /// <summary>
        /// Configure the controls such that the defaults are correctly configured for adding a new custom config.
        /// </summary>
        private void PopulateForAdd(IList<LocaleBase> customisedLanguages)
        {
            BuildStandardLangCombo(customisedLanguages);

            // With no standard languages left, the custom option is forced, since the standard one
            // is disabled.
            u_standard.Checked = HasStandardLang;
            u_custom.Checked =  !HasStandardLang;
        }

        /// <summary>
        /// Configure the defaults for editing an already existing page.
        /// </summary>
        /// <param name="customisedLanguages"></param>
        private void PopulateForEdit(IList<LocaleBase> customisedLanguages)
        {
            BuildStandardLangCombo(customisedLanguages);

            LocaleBase locale = ParentWizard.Language;

            // In edit mode the item already in the combo is selected; BuildStandardLangCombo keeps
            // the locale being edited in the list.
            if (locale is StandardLocale)
            {
                u_standard.Checked = true;

                u_standardLanguages.SelectedItem = locale;
            }
            else
            {
                u_custom.Checked = true;

                // Throws if Language is null; the edit wizard is expected to be given an existing
                // locale.
                u_customLanguage.Text = locale.Name;
            }
        }

        /// <summary>
        /// Create the entries in the combobox.
        /// </summary>
        private void BuildStandardLangCombo(IList<LocaleBase> customisedLanguages)
        {
            CultureInfo[] cultures = System.Globalization.CultureInfo.GetCultures(CultureTypes.NeutralCultures);

            // The customisedLanguages are configured so their is always only one language configured for any given standard language.
            // However, when we are modifying, it ends up that the user sees the language he is currently modifying amongst
            // the list of configured langauge because it is valid as a selection too. 

            foreach (CultureInfo culture in cultures)
            {
                // The invariant culture has an empty name and cannot be offered as a language.
                if (culture.Name.Length > 0) //The Invariant culture will be removed
                {
                    StandardLocale thisStandardLocale = new StandardLocale(culture);

                    bool isCurrentCultureConfiguration = (thisStandardLocale.Equals(ParentWizard.Language));

                    bool isCurrentlyCustomised = (customisedLanguages.Contains(thisStandardLocale));

                    // Already customised languages are hidden, except the one being edited, so it
                    // can be reselected. For example, with French customised, French shows only
                    // when editing French.
                    if (isCurrentCultureConfiguration || !isCurrentlyCustomised)
                    {
                        u_standardLanguages.Items.Add(thisStandardLocale);
                    }
                }
            }

            // Set the default seletion
            UpdateStandardLangState();
        }

        /// <summary>
        /// Set default selection of this standard lang
        /// </summary>
        private void UpdateStandardLangState()
        {
            if (HasStandardLang)
            {
                u_standard.Enabled = true;
                u_standardLanguages.Enabled = true;

                // Default selection
                u_standardLanguages.SelectedIndex = 0;
            }
            else
            {
                u_standard.Enabled = false;
                u_standardLanguages.Enabled = false;
            }
        }

        /// <summary>
        /// Determines if standard langs present.
        /// </summary>
        private bool HasStandardLang
        {
            get { return (u_standardLanguages.Items.Count > 0); }
        }


        /// <summary>
        /// Check to see if language code is used
        /// </summary>
        /// <param name="langaugeCode"></param>
        /// <returns></returns>
        protected bool IsLanguageCodeUsed(string langaugeCode)
        {
            LocaleBase locale = CustomTextHelper.LocaleFromString(langaugeCode);

            // A configured code is allowed again only when it is the locale being edited, so
            // renaming to itself passes.
            if (currentCustomisedLanguages.Contains(locale) && !EditingLocale(locale))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the Locale specified is being edited.
        /// </summary>
        /// <param name="locale"></param>
        /// <returns>true if the locale is being edited, otherwise false</returns>
        protected bool EditingLocale(LocaleBase locale)
        {
            LocaleBase currentLocale = ParentWizard.Language;

            // Null while adding, when nothing is being edited, so every match counts as a clash.
            if (currentLocale == null)
            {
                return false;
            }
            // Uses CompareTo, while IsLanguageCodeUsed matches through Contains; both must agree
            // on what counts as the same locale.
            if (currentLocale.CompareTo(locale) != 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// When the'standard' radio button is checked the associated controls are enabled or disabled so as it
        /// will allow the user to customise such languages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_standard_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// When the'custom' radio button is checked the associated controls are enabled or disabled so as it
        /// will allow the user to customise such languages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_custom_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
