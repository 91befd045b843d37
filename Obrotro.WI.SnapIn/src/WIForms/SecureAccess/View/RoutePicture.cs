/*
 * Shows the six client access routes (direct, alternate and translated, each with a secure gateway
 * variant) as picture controls, each with an enabled or disabled image and a default checkmark.
 * SecureAccessPane sets AccessMethodsInUse and DefaultAccessMethod from the site's routing policy,
 * and hands over the selected site item, which the edit link then uses to open the client access
 * editor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
    /// <summary>
    /// Summary description for RoutePicture.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class RoutePicture : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Set only through SelectedSiteItem and read by the link handler, so it must be assigned
        /// before the link can be clicked.
        /// </summary>
        private SiteListViewItem m_SelectedSiteItem;

        #endregion

        #region Ctor

        /// <summary>
        /// The designer gives all six route controls the direct images; these assignments replace
        /// them with the images for each route.
        /// </summary>
        public RoutePicture()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // image for direct route
            u_DirectRoute.Image = Images.Direct;
            // The picture on screen changes only when RouteEnabled is next assigned, so these
            // images show once AccessMethodsInUse is set.
            u_DirectRoute.DisabledImage = Images.DirectDis;

            // image for alternate route
            u_AlternateRoute.Image = Images.Alternate;
            u_AlternateRoute.DisabledImage = Images.AlternateDis;

            // image for translated route
            u_TranslatedRoute.Image = Images.Translated;
            u_TranslatedRoute.DisabledImage = Images.TranslatedDis;

            // image for SG direct route
            u_SGDirect.Image = Images.SGDirect;
            u_SGDirect.DisabledImage = Images.SGDirectDis;

            // image for SG alternative route
            u_SGAltRoute.Image = Images.SGAlternate;
            u_SGAltRoute.DisabledImage = Images.SGAlternateDis;

            // image for SG translated route
            u_SGTranslatedRoute.Image = Images.SGTranslated;
            u_SGTranslatedRoute.DisabledImage = Images.SGTranslatedDis;
        }

        #endregion

        #region Public Methods /Variables

        /// <summary>
        /// List of access methods being used.
        /// This controls what icons are shown as enabled.
        /// </summary>
        public IList AccessMethodsInUse
        {
            // Write-only; a null list throws. Each flag is set on its own, so any number of
            // routes, from none to all six, can show as enabled.
            set
            {
                // Contains compares with Equals, so the list must hold AccessMethod values; a
                // boxed integer of the same value does not match.
                u_DirectRoute.RouteEnabled = value.Contains(ClientAddress.AccessMethod.Direct);
                u_AlternateRoute.RouteEnabled = value.Contains(ClientAddress.AccessMethod.Alternate);
                u_TranslatedRoute.RouteEnabled = value.Contains(ClientAddress.AccessMethod.Translated);

                u_SGDirect.RouteEnabled = value.Contains(ClientAddress.AccessMethod.SGDirect);
                u_SGAltRoute.RouteEnabled = value.Contains(ClientAddress.AccessMethod.SGAlternate);
                u_SGTranslatedRoute.RouteEnabled = value.Contains(ClientAddress.AccessMethod.SGTranslated);
            }
        }

        /// <summary>
        /// The default access method for the guy
        /// </summary>
        public ClientAddress.AccessMethod DefaultAccessMethod
        {
            // Each control compares the value against its own method, so a value matching none of
            // the six clears every checkmark.
            set
            {
                u_DirectRoute.Default = (value == ClientAddress.AccessMethod.Direct);
                u_AlternateRoute.Default = (value == ClientAddress.AccessMethod.Alternate);
                u_TranslatedRoute.Default = (value == ClientAddress.AccessMethod.Translated);

                u_SGDirect.Default = (value == ClientAddress.AccessMethod.SGDirect);
                u_SGAltRoute.Default = (value == ClientAddress.AccessMethod.SGAlternate);
                u_SGTranslatedRoute.Default = (value == ClientAddress.AccessMethod.SGTranslated);
            }
        }

        public SiteListViewItem SelectedSiteItem
        {
            // Kept only so the link handler can start the site item's client access action.
            set { m_SelectedSiteItem = value; }
        }
        #endregion

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls are released by base.Dispose, which runs whether or not disposing is
            // true.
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

        void u_EditClientAddressesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Throws if SelectedSiteItem was never set; SecureAccessPane.UpdateView sets it after
            // populating the pictures.
            m_SelectedSiteItem.Action_SecureClientAccess(null,null);
        }
    }
}
