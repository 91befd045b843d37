/*
 * Selects the WI authentication pages from the enabled methods. A general section is added when
 * any of five methods is enabled, Explicit adds four explicit pages, and Passthru adds the
 * Kerberos page. When Explicit is enabled, the domain restriction page's link switches to the
 * authentication type page through the base's page-change event. Ordering comes from PageKey, not
 * from the order in which the pages are added.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs
{
    /// <summary>
    /// A builder class to construct the WI ASP dialog
    /// </summary>
    public class WIASPAuthPageBuilder : AuthPageBuilder
    {
        /// <summary>
        /// Keeps the WI-typed transaction that the WI pages take.
        /// </summary>
        private ITransaction<WIConfiguration> m_configTransaction;

        #region Member Fields

        private DomainRestrictionPage m_DomRestrict;
        private AutoLoginPage m_AutoLogin;
        private ASPAuthTypePage m_AuthType;
        private WIASP2FactorPage m_2Factor;
        private WIPasswordPage m_Password;
        private SelfServicePage m_SelfService;
        private KerberosPage m_Kerberos;

        #endregion

        #region Public Methods

        public WIASPAuthPageBuilder(ITransaction<WIConfiguration> configTransaction, AuthsCollection collection)
            : base(configTransaction, collection)
        {
            m_configTransaction = configTransaction;

            // Called after the field is assigned so pages receive the transaction.
            BuildPages();
        }

        #endregion

        #region Internal Methods

        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            // Anonymous is included so that a configuration with only anonymous enabled still
            // reaches the auto-login check in AddGeneralSection.
            if (Methods.Explicit.Enabled || Methods.Passthru.Enabled ||
                Methods.Smartcard.Enabled || Methods.PassthruSmartcard.Enabled ||
                Methods.Anonymous.Enabled)
            {
                AddGeneralSection();
            }

            if (Methods.Explicit.Enabled)
            {
                AddExplicitSection();
            }

            if (Methods.Passthru.Enabled)
            {
                AddPassthruSection();
            }

            return ActivePages.Values;
        }

        #endregion

        #region Private Methods

        private void AddGeneralSection()
        {
            // Anonymous is left out here, so it alone never adds the domain restriction page.
            if (Methods.Explicit.Enabled || Methods.Passthru.Enabled ||
                Methods.Smartcard.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                m_DomRestrict = new DomainRestrictionPage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.DomRestrict, m_DomRestrict);
                if (Methods.Explicit.Enabled)
                {
                    // Wired only when Explicit is enabled, because only then does
                    // AddExplicitSection create the authentication type page.
                    m_DomRestrict.OnLinkClick += new DomainRestrictionPage.LinkClickHandler(SwitchToAuthTypePage);
                }
            }
            // Auto-login is added for passthrough or smartcard methods, or when EnabledMethods is
            // 1 and Anonymous is enabled, meaning anonymous is the single method.
            if (Methods.Passthru.Enabled ||
                Methods.Smartcard.Enabled || Methods.PassthruSmartcard.Enabled ||
                (Methods.EnabledMethods == 1 && Methods.Anonymous.Enabled))
            {
                m_AutoLogin = new AutoLoginPage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.AutoLogin, m_AutoLogin);
            }
        }

        private void AddExplicitSection()
        {
            // All four explicit pages hang under the Explicit category; the list orders them
            // AuthType, TwoFactor, Password, SelfService.
            m_AuthType = new ASPAuthTypePage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.AuthType, m_AuthType);

            m_2Factor = new WIASP2FactorPage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.TwoFactor, m_2Factor);

            m_Password = new WIPasswordPage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_Password);

            m_SelfService = new SelfServicePage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.SelfService, m_SelfService);
        }

        private void AddPassthruSection()
        {
            m_Kerberos = new KerberosPage(PassthruPage, m_configTransaction);
            ActivePages.Add(PageKey.Kerberos, m_Kerberos);
        }

        /// <summary>
        /// Raises a switch only if the authentication type page was built.
        /// </summary>
        private void SwitchToAuthTypePage()
        {
            if (m_AuthType != null)
            {
                RaiseChangePageRequest(m_AuthType);
            }
        }

        #endregion
    }
}
