using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
	/// <summary>
	/// Summary description for SecureAccessPane.
	/// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreMember("u_RoutesList", UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreMember("u_AddressTranslationsTable", UITests.Support.IgnoreCategory.AccessibleName)]
	public partial class SecureAccessPane : UserControl
    {
        private Configuration m_Config;

        public SecureAccessPane()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region IWIFormsSiteCtrl members

        /// <summary>
        /// Must be called with a site item before the edit link in the picture can be used, because
        /// only this call hands the item to the picture.
        /// </summary>
        public void UpdateView(SiteListViewItem item)
        {
            // The configuration is cached so that later repopulation reads from the same site
            // without needing the item again.
            m_Config = item.Site.Configuration;
            // Populate from data
            PopulateFromData();

            // Tell routes image control about the selected site item
            u_RoutePictureCtrl.SelectedSiteItem = item;
        }

        /// <summary>
        /// Requires m_Config, so it must run only after UpdateView has set it.
        /// </summary>
        private void PopulateFromData()
        {
            ConnectionRoutingPolicy crp = m_Config.DMZRoutingPolicy;

            // Pictures
            IList routesInUse;
            // Called only for the list of routes in use; the list view items it creates are
            // discarded here.
            ClientAddress.EditClientAddressesLeaf.
                CreateClientRuleListViewItems(crp, out routesInUse);
            // Wrapping the default rule in a list item gives its access method in the same form
            // that the picture compares against.
            ClientRuleListViewItem curItem = new ClientRuleListViewItem(crp.Default);
            // Enabled states are set before the default so both reflect the same policy snapshot.
            u_RoutePictureCtrl.AccessMethodsInUse = routesInUse;
            u_RoutePictureCtrl.DefaultAccessMethod = curItem.Method;
        }

        /// <summary>
        /// Repopulates the view when the site is updated.
        /// </summary>
        private void site_SiteUpdated(object sender, EventArgs e)
        {
            // Populate from underlying data
            PopulateFromData();
        }

        #endregion

        #region Cleanup methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
