/*
 * Edits two sets of navigation-link styling, one for the current link and one for the other links,
 * each through its own TextBackgdGroup control. The transaction constructor stores the transaction
 * and then loads both controls from the branding configuration. ValidateInput checks the
 * current-link box first and the other-links box only if the first passes. UpdateConfiguration
 * reuses the same four out locals for both boxes, so each set must be written to the configuration
 * before the next call overwrites them.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;
    using UITests.Support;
    /// <summary>
    /// Summary description for NavPage.
    /// </summary>
    [UITestsIgnoreMember("u_backgdLabel", IgnoreCategory.TabOrder)]
    public class NavPage : BasicPropertyPage
    {
        /// <summary>
        /// Designer-only form: no transaction is stored, so no data is loaded or saved.
        /// </summary>
        public NavPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public NavPage(ITransaction configTransaction)
            : base(c_PageID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set before PopulateFromData, because BrandingConfig dereferences it.
            m_configTransaction = configTransaction;

            PopulateFromData();
        }


        protected override bool ValidateInput()
        {
            // This initial value is always replaced by the first box's result.
            bool isValid = true;


            isValid = u_currentLinkBox.ValidateInput();

            // The other-links box is validated only if the current-link box passes, so only one
            // box's problem is reported at a time.
            if (isValid)
            {
                isValid = u_OtherLinksBox.ValidateInput();
            }


            return isValid;
        }

        protected override void UpdateConfiguration()
        {
            string fontHexName;
            bool trans;
            string bgImgURL, bgHexName;


            // Font colour, background-image flag, image URL and background colour of the current
            // link come back in that order.
            u_currentLinkBox.UpdateConfiguration(out fontHexName,
                                                 out trans,
                                                 out bgImgURL,
                                                 out bgHexName);

            BrandingConfig.NavCurrentLinkFontColor = fontHexName;
            BrandingConfig.DisplayNavCurrentLinkBgImage = trans;
            BrandingConfig.NavCurrentLinkBgImageURL = bgImgURL;
            BrandingConfig.NavCurrentLinkBgColor = bgHexName;


            // The same locals are reused; the current-link values were already copied to the
            // configuration above, so reordering these steps would lose them.
            u_OtherLinksBox.UpdateConfiguration(out fontHexName,
                                                out trans,
                                                out bgImgURL,
                                                out bgHexName);

            BrandingConfig.NavLinkFontColor = fontHexName;
            BrandingConfig.DisplayNavLinkBgImage = trans;
            BrandingConfig.NavLinkBgImageURL = bgImgURL;
            BrandingConfig.NavLinkBgColor = bgHexName;
        }

        /// <summary>
        /// Loads the current-link set first, then the other-links set, each read from four branding
        /// properties.
        /// </summary>
        private void PopulateFromData()
        {
            String currentLinkFontHexName, currentBgURL, currentBgColorName;
            bool dispBgImg;

            currentLinkFontHexName = BrandingConfig.NavCurrentLinkFontColor;
            dispBgImg = BrandingConfig.DisplayNavCurrentLinkBgImage;
            currentBgURL = BrandingConfig.NavCurrentLinkBgImageURL;
            currentBgColorName = BrandingConfig.NavCurrentLinkBgColor;

            u_currentLinkBox.PopulateFromData(currentLinkFontHexName,
                                              dispBgImg,
                                              currentBgURL,
                                              currentBgColorName);


            String barLinkFontHexName, otherBgURL, otherBgColorName;

            barLinkFontHexName = BrandingConfig.NavLinkFontColor;
            // dispBgImg is reused here and now holds the other-links flag.
            dispBgImg = BrandingConfig.DisplayNavLinkBgImage;
            otherBgURL = BrandingConfig.NavLinkBgImageURL;
            otherBgColorName = BrandingConfig.NavLinkBgColor;

            u_OtherLinksBox.PopulateFromData(barLinkFontHexName,
                                             dispBgImg,
                                             otherBgURL,
                                             otherBgColorName);
        }

        private BrandingConfiguration BrandingConfig
        {
            // Re-read from the transaction on each access; the cast throws InvalidCastException if
            // the configuration is not a WIConfiguration.
            get { return ((WIConfiguration)m_configTransaction.Configuration).BrandingConfiguration; }
        }

        /// <summary>
        /// Passes through to the base; both controls' ControlDataChanged events are wired here.
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }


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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavPage));
            this.u_currentLinkBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.u_OtherLinksBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.SuspendLayout();
            // 
            // u_currentLinkBox
            // 
            resources.ApplyResources(this.u_currentLinkBox, "u_currentLinkBox");
            this.u_currentLinkBox.Name = "u_currentLinkBox";
            this.u_currentLinkBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_OtherLinksBox
            // 
            resources.ApplyResources(this.u_OtherLinksBox, "u_OtherLinksBox");
            this.u_OtherLinksBox.Name = "u_OtherLinksBox";
            this.u_OtherLinksBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // NavPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_OtherLinksBox);
            this.Controls.Add(this.u_currentLinkBox);
            this.Name = "NavPage";
            this.ResumeLayout(false);

        }


        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Page identifier handed to the base constructor.
        /// </summary>
        private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.NAVPAGE";


        private ITransaction m_configTransaction;
        private TextBackgdGroup u_currentLinkBox;
        private TextBackgdGroup u_OtherLinksBox;
    }
}
