/*
 * Runs a text customisation wizard over one CustomTextStore and one locale. The constructor stores
 * both, then CreateWizard builds a page for every PageKey, hooks each page's help request to the
 * help extender, and adds the pages in enum order. The Display setters pass a page key and a flag
 * to UpdateOptionalPage. On finish, each CustomTextPage writes its values into the store before
 * the base finish runs. Language holds the locale that LanguagePage writes back when it saves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.Versioning;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard
{
    /// <summary>
    /// A wizard used to allow the user to set the contents of the login screen.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class AddCustomTextWizard : WizardBase
    {
        /// <summary>
        /// Keys into AllPagesList; CreateWizard creates and adds the pages in this same order.
        /// </summary>
        private enum PageKey
        {
            LanguagePage,
            TextSelectionPage,
            PreLoginMessagePage,
            LoginTextPage,
            AccessPointTextPage,
            MessagesTextPage,
            FooterPage,
        }

        //Main Wizard data structure containing current customisations
        private CustomTextStore m_customTextStore;
        /// <summary>
        /// LanguagePage reads this through ParentWizard to build and preselect its lists, and
        /// replaces it when saving.
        /// </summary>
        private LocaleBase m_locale;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AddCustomTextWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="customisations"></param>
        /// <param name="customisedLanguages"></param>
        public AddCustomTextWizard(
            LocaleBase locale,
            CustomTextStore customisations,
            IList<LocaleBase> customisedLanguages)
            : this()
        {
            m_locale = locale;
            m_customTextStore = customisations;

            // Must come after both fields are set, because each page constructor reads the store
            // and LanguagePage reads Language.
            CreateWizard(customisedLanguages);
        }
        /// <summary>
        /// Saves the current session data before the dialog closes.
        /// </summary>
        /// <param name="e"></param>
        /// <returns>A bool. true if the operation succeded and the wizard can close. Otherwise false.</returns>
        protected override bool OnFinish(EventArgs e)
        {
            foreach (PageBase page in m_pages)
            {
                // Pages that are not CustomTextPage are skipped; the base UpdateConfiguration does
                // nothing, so only pages that override it change the store.
                CustomTextPage ctp = page as CustomTextPage;
                if (ctp != null)
                {
                    ctp.UpdateConfiguration(m_customTextStore);
                }
            }

            return base.OnFinish(e);
        }

        #region Properties

        internal LocaleBase Language
        {
            get { return m_locale; }
            set { m_locale = value; }
        }

        /// <summary>
        /// None of these setters has a getter; the language and text selection pages have no such
        /// setter.
        /// </summary>
        internal bool DisplayPreLoginMessagePage
        {
            set { UpdateOptionalPage(PageKey.PreLoginMessagePage, value); }
        }

        internal bool DisplayFooterPage
        {
            set { UpdateOptionalPage(PageKey.FooterPage, value); }
        }

        internal bool DisplayLoginTextPage
        {
            set { UpdateOptionalPage(PageKey.LoginTextPage, value); }
        }

        internal bool DisplayAccessPointTextPage
        {
            set { UpdateOptionalPage(PageKey.AccessPointTextPage, value); }
        }

        internal bool DisplayMessagesTextPage
        {
            set { UpdateOptionalPage(PageKey.MessagesTextPage, value); }
        }
        #endregion

        private void CreateWizard(IList<LocaleBase> customisedLanguages)
        {
            // Every text page gets the same store reference, so their saved edits land in the
            // object the caller passed in.
            AllPagesList[PageKey.LanguagePage] = new LanguagePage(this, customisedLanguages);
            AllPagesList[PageKey.TextSelectionPage] = new TextSelectionPage(this, m_customTextStore);
            AllPagesList[PageKey.PreLoginMessagePage] = new PreLoginMessagePage(this, m_customTextStore);
            AllPagesList[PageKey.LoginTextPage] = new LoginTextPage(this, m_customTextStore);
            AllPagesList[PageKey.AccessPointTextPage] = new AccessPointTextPage(this, m_customTextStore);
            AllPagesList[PageKey.MessagesTextPage] = new MessagesTextPage(this, m_customTextStore);
            AllPagesList[PageKey.FooterPage] = new FooterPage(this, m_customTextStore);

            foreach (KeyValuePair<Enum, PageBase> page in AllPagesList)
            {
                // This runs before any page is added, so help requested on any page goes to the
                // wizard's help extender.
                page.Value.HelpRequested += new HelpEventHandler(u_helpExtender.form_HelpRequested);
            }

            // Add pages to the wizard
            AddPage(AllPagesList[PageKey.LanguagePage]);
            AddPage(AllPagesList[PageKey.TextSelectionPage]);
            AddPage(AllPagesList[PageKey.PreLoginMessagePage]);
            AddPage(AllPagesList[PageKey.LoginTextPage]);
            AddPage(AllPagesList[PageKey.AccessPointTextPage]);
            AddPage(AllPagesList[PageKey.MessagesTextPage]);
            AddPage(AllPagesList[PageKey.FooterPage]);
        }
    }
}
