/*
 * Loads the content-area font colour, background-image flag, background-image URL and background
 * colour from the branding configuration into one TextBackgdGroup control, and writes them back.
 * The transaction constructor stores the transaction before calling PopulateFromData, because
 * brandingConfig reads through that field. Data goes into the control at construction and comes
 * back through UpdateConfiguration's four out parameters. Validation is left wholly to the
 * control. The parameterless constructor leaves m_configTransaction null, so only the transaction
 * constructor supports loading or saving data.
 */
using System;
using System.Windows.Forms;



namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;
    using UITests.Support;
    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.UI;
    /// <summary>
    /// Summary description for ContentPage.
    /// </summary>
    [UITestsIgnoreMember("u_backgdLabel", IgnoreCategory.TabOrder)]
    public class ContentPage : BasicPropertyPage
    {
        /// <summary>
        /// Parameterless form for the Windows Forms designer: it stores no transaction and loads no
        /// data.
        /// </summary>
        public ContentPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        public ContentPage(ITransaction configTransaction)
            : base(c_PageID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must be assigned before PopulateFromData runs, since every brandingConfig access
            // dereferences this field.
            m_configTransaction = configTransaction;

            PopulateFromData();
        }


        protected override bool ValidateInput()
        {
            
            // The page's answer is exactly the control's answer; no page-level check is added.
            return u_contentLinkBox.ValidateInput();
        }

        protected override void UpdateConfiguration()
        {
            string fontHexName;
            bool trans;
            string bgImgURL, bgHexName;

            // One call returns all four values, and each is copied to its matching content field
            // below.
            u_contentLinkBox.UpdateConfiguration(out fontHexName,
                                                 out trans,
                                                 out bgImgURL,
                                                 out bgHexName);

            brandingConfig.ContentFontColor = fontHexName;
            // The flag returned in trans becomes whether the content background image is
            // displayed.
            brandingConfig.DisplayContentBgImage = trans;
            brandingConfig.ContentBgImage = bgImgURL;
            brandingConfig.ContentBgColor = bgHexName;
        }

        private void PopulateFromData()
        {
            string linkFontHexName = brandingConfig.ContentFontColor;
            bool displayBgImg = brandingConfig.DisplayContentBgImage;
            string bgImgUrl = brandingConfig.ContentBgImage;
            string bgColorName = brandingConfig.ContentBgColor;

            u_contentLinkBox.PopulateFromData(linkFontHexName,
                                              displayBgImg,
                                              bgImgUrl,
                                              bgColorName);

        }

        /// <summary>
        /// The branding section is re-read from the transaction's current configuration on every
        /// access rather than cached, and the cast throws InvalidCastException if that
        /// configuration is not a WIConfiguration.
        /// </summary>
        private BrandingConfiguration brandingConfig
        {
            get { return ((WIConfiguration)m_configTransaction.Configuration).BrandingConfiguration; }
        }

        /// <summary>
        /// Adds nothing to the base handler; it exists as the target for the control's
        /// ControlDataChanged event wired in InitializeComponent.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPage));
            this.u_contentLinkBox = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.TextBackgdGroup();
            this.SuspendLayout();
            // 
            // u_contentLinkBox
            // 
            resources.ApplyResources(this.u_contentLinkBox, "u_contentLinkBox");
            this.u_contentLinkBox.Name = "u_contentLinkBox";
            this.u_contentLinkBox.ControlDataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // ContentPage
            // 
            this.Controls.Add(this.u_contentLinkBox);
            this.Name = "ContentPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Page identifier handed to the base constructor.
        /// </summary>
        private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.CONTENTPAGE";

        private ITransaction m_configTransaction;
        private TextBackgdGroup u_contentLinkBox;
    }
}
