using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
	/// <summary>
    /// Summary description for SingleRouteCtrl.
	/// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class SingleRouteCtrl : UserControl
    {
        #region Member Variables

        private bool m_Default;                         // Is this the default access method?
        private bool m_RouteEnabled;                    // Is the access method relevant?

        #endregion

        public SingleRouteCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Public Members

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Description of route")]
        public string LabelText
        {
            get
            {
                return u_RouteDescLabel.Text;
            }
            set
            {
                u_RouteDescLabel.Text = value;
            }
        }

        public Image Image
        {
            get;set;
        }

        public Image DisabledImage
        {
            get;set;
        }

        public bool RouteEnabled
        {
            get
            {
                return m_RouteEnabled;
            }

            set
            {
                m_RouteEnabled = value;
                // Set Image and DisabledImage before this property, because the picture is chosen
                // only at the moment of assignment and is not refreshed when the images change
                // later.
                u_Route.Image = (value) ? Image : DisabledImage;
            }
        }

        /// <summary>
        /// sets or gets the default attribute.
        /// </summary>
        public bool Default
        {
            get
            {
                return m_Default;
            }

            // Setting this also rebuilds AccessibleName, so a screen reader announces the default
            // route.
            set
            {
                // update the internal value
                m_Default = value;

                // and show the little checkmark if this is the default route
                if (value)
                {
                    u_DefaultPicture.Image = Images.DefaultCheckmark;
                }
                else
                {
                    u_DefaultPicture.Image = null;
                }

                // Also tweak what the AccessibleName is for this control
                MaintainAccessibility();
            }
        }

        #endregion

        #region Internal Utility Methods

        /// <summary>
        /// Updates the AccessibleName property of this Control
        /// to reflect the state of the Route
        /// </summary>
       private void MaintainAccessibility()
        {
            // Rebuilt from the label each time, so the default suffix never piles up over repeated
            // sets. Changing LabelText alone does not refresh the name until Default is set again.
            this.AccessibleName =
                UIStringsHelper.TrimAccessibleName(u_RouteDescLabel.Text);
            if(Default)
            {
                // Two spaces separate the route name from the default flag, for example "Direct
                // route  Default" when the flag text is "Default".
                string isDefault = Strings.WIForms_SecureAccessView_DefaultAccessMethod;
                //Accessible name will be userfriendly,
                //so create a gap between default flag and AccessibleName
                this.AccessibleName = this.AccessibleName + "  " + isDefault; 
            }
        }
        #endregion

        #region Clean up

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
