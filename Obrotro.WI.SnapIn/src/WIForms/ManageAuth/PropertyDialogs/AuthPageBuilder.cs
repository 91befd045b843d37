/*
 * A base class for builders that decide which authentication property pages appear in the dialog.
 * The constructor stores the methods collection and creates five category pages, which subclasses
 * pass as the parent of each page they create. A subclass's BuildPages fills ActivePages, a
 * SortedList keyed by PageKey, so its Values come back in enum declaration order whatever the
 * insertion order. Pages ask for a page switch through RaiseChangePageRequest, which forwards to
 * any ChangePageRequest subscribers; AuthPropertyDialog.OnChangePageRequest matches that handler
 * type.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs
{
    #region AuthPageBuilder
    /// <summary>
    /// Abstract class with common features for a builder used when building the AuthPropertyDialog window.
    /// Each ASP Auth page will create its own builder.
    /// </summary>
    public abstract class AuthPageBuilder
    {
        #region Internal Types

        /// <summary>
        /// Declaration order sets page order; for example, the PNA builder adds Kerberos before
        /// Password, but ActivePages.Values lists Password first. Each key can be added only once,
        /// because SortedList.Add throws on a duplicate key.
        /// </summary>
        internal enum PageKey
        {
            DomRestrict,
            AuthType,
            TwoFactor,
            Password,
            SelfService,
            Kerberos,
            Roaming,
            AutoLogin
        }

        #endregion

        #region Private Fields

        private ITransaction m_configTransaction;

        // Collection of possible authentication methods
        private AuthsCollection m_Methods;

        // List of pages actually ends up in the authentication dialogue
        private SortedList<PageKey, BasicPropertyPage> m_ActivePages;

        /// <summary>
        /// Created once per builder and shared as the parent of every page in the same category.
        /// </summary>
        private CategoryPage m_GeneralPage;
        private CategoryPage m_ExplicitPage;
        private CategoryPage m_PassthruPage;
        private CategoryPage m_SmartcardPage;
        private CategoryPage m_PromptPage;

        #endregion

        #region Internal Methods

        /// <summary>
        /// Implementations replace ActivePages with a new list and return its Values; each derived
        /// constructor calls this itself.
        /// </summary>
        internal abstract IList<BasicPropertyPage> BuildPages();

        #endregion

        #region Public Methods

        /// <summary>
        /// BuildPages is not called here, because a derived builder's own transaction field is only
        /// assigned after this constructor returns, and the pages built from it would receive null.
        /// </summary>
        public AuthPageBuilder(ITransaction configTransaction, AuthsCollection methods)
        {
            m_Methods = methods;
            m_configTransaction = configTransaction;

            // Setup categories
            m_ExplicitPage = new CategoryPage(Resources.Strings.CategoryPages_Explicit);
            m_GeneralPage = new CategoryPage(Resources.Strings.CategoryPages_General);
            m_PassthruPage = new CategoryPage(Resources.Strings.CategoryPages_Passthrough);
            m_PromptPage = new CategoryPage(Resources.Strings.CategoryPages_Prompt);
            m_SmartcardPage = new CategoryPage(Resources.Strings.CategoryPages_Smartcard);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Stays null until a subclass runs BuildPages.
        /// </summary>
        internal SortedList<PageKey, BasicPropertyPage> ActivePages
        {
            get { return m_ActivePages; }
            set { m_ActivePages = value; }
        }

        #endregion

        #region Internal Events

        internal event AuthPropertyDialog.ChangePageRequestHandler ChangePageRequest;

        #endregion

        #region Protected

        /// <summary>
        /// Allows other pages to switch the current page in dialog.
        /// </summary>
        /// <param name="page"></param>
        protected void RaiseChangePageRequest(IPropertyPage page)
        {
            // Without any subscriber the request is dropped silently.
            if (ChangePageRequest != null)
            {
                ChangePageRequest(page);
            }
        }

        protected AuthsCollection Methods
        {
            get { return m_Methods; }
        }

        protected CategoryPage ExplicitPage
        {
            get { return m_ExplicitPage; }
        }

        protected CategoryPage GeneralPage
        {
            get { return m_GeneralPage; }
        }

        protected CategoryPage PassthruPage
        {
            get { return m_PassthruPage; }
        }

        protected CategoryPage PromptPage
        {
            get { return m_PromptPage; }
        }

        protected CategoryPage SmartcardPage
        {
            get { return m_SmartcardPage; }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// A builder class to construct the PNA ASP dialog
    /// </summary>
    public class PNAASPAuthPageBuilder : AuthPageBuilder
    {
        /// <summary>
        /// Keeps the PNA-typed transaction that the PNA pages take, while the base stores the same
        /// object as a plain ITransaction.
        /// </summary>
        private IPNATransaction m_configTransaction;

        #region Member Fields
        private DomainRestrictionPage m_DomRestrictPage;
        private ASPAuthTypePage m_AuthTypePage;
        private PNAKerberosPage m_KerberosPage;
        private PNAPasswordPage m_PasswordPage;
        private RoamingPage m_RoamingPage;
        #endregion

        #region Public Methods

        public PNAASPAuthPageBuilder(IPNATransaction configTransaction, AuthsCollection collection)
            : base(configTransaction, collection)
        {
            m_configTransaction = configTransaction;
            // Runs after the field above is assigned, so every page is built with the transaction.
            BuildPages();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Pages are chosen by method: the general pages need Prompt, Passthru or
        /// PassthruSmartcard, the password page needs Prompt, and the roaming page needs Smartcard
        /// or PassthruSmartcard. For example, with only Smartcard enabled the result is the roaming
        /// page alone, and with only Passthru it is DomRestrict, AuthType and Kerberos.
        /// </summary>
        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            /*
             * General Information
             *   Domain settings 
             *   Authentication type
             *   Kerberos Constrained delegation
             * 
             * Password            -- PNAPasswordPage
             * 
             * Roaming        -- RoamingPage
             */

            if (Methods.Prompt.Enabled || Methods.Passthru.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                AddGeneralSection();
            }

            if (Methods.Prompt.Enabled)
            {
                AddPromptSection();
            }

            if (Methods.Smartcard.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                AddSmartcardSection();
            }

            return ActivePages.Values;
        }

        /// <summary>
        /// This is the handler for the link on the authentication type page; nothing happens when
        /// no domain restriction page was built.
        /// </summary>
        private void SwitchToDomainRestrictionPage()
        {
            if (m_DomRestrictPage != null)
            {
                RaiseChangePageRequest(m_DomRestrictPage);
            }
        }

        #endregion

        # region Private Methods

        private void AddGeneralSection()
        {
            // Whenever the general section runs it always adds the domain restriction page.
            m_DomRestrictPage = new DomainRestrictionPage(GeneralPage, m_configTransaction);
            ActivePages.Add(PageKey.DomRestrict, (BasicPropertyPage)m_DomRestrictPage);

            if (Methods.Prompt.Enabled || Methods.Passthru.Enabled)
            {
                m_AuthTypePage = new ASPAuthTypePage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.AuthType, m_AuthTypePage);

                if (m_DomRestrictPage != null)
                {
                    m_AuthTypePage.OnLinkClick += new ASPAuthTypePage.LinkClickHandler(SwitchToDomainRestrictionPage);
                }
            }

            // Prompt alone does not add the Kerberos page; it takes Passthru or PassthruSmartcard.
            if (Methods.Passthru.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                m_KerberosPage = new PNAKerberosPage(GeneralPage, this.m_configTransaction);
                ActivePages.Add(PageKey.Kerberos, m_KerberosPage);
            }
        }

        private void AddPromptSection()
        {
            m_PasswordPage = new PNAPasswordPage(PromptPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_PasswordPage);
        }

        private void AddSmartcardSection()
        {
            m_RoamingPage = new RoamingPage(SmartcardPage, this.m_configTransaction);
            ActivePages.Add(PageKey.Roaming, m_RoamingPage);
        }

        #endregion
    }
}
