/*
 * Edits the header part of the branding configuration: whether the header is shown, the full and
 * compact header image URLs, an optional home-page link, and a background that is either a colour
 * or an image. The transaction constructor builds the controls, sets accessible names, groups the
 * buttons and then loads the data. Every input control's change event goes to PageDataChanged,
 * which refreshes enabled and visible states before the base handling. ValidateInput checks URLs
 * depending on the site layout type and stops at the first failure. UpdateConfiguration writes
 * every field back, whether or not the header is shown.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    /// <summary>
    /// Summary description for HeaderPage.
    /// </summary>
    public class HeaderPage : BasicPropertyPage
    {
        /// <summary>
        /// Initialization
        /// </summary>
        public HeaderPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The accessible names are copied from label and button text, so this must follow
            // InitializeComponent, which creates those controls.
            MaintainAccessibility();

        }

        public HeaderPage(ITransaction configTransaction) : base(c_PageID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();

            // Give all the radio buttons"Selected" behaviour.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] {
                                                          u_displayHeader
                                                  }
                                          );

            // The link check box gets a group of its own; the colour and image radio buttons are
            // grouped together in the next call.
            ButtonHandler.CreateButtonGroup(new ButtonBase[] {
                                                          u_linkCheckbox
                                                  }
                                          );

            ButtonHandler.CreateButtonGroup(new ButtonBase[] {
                                                          u_colorRadio,
                                                          u_imageRadio
                                                  }
                                          );

            // Assigned before PopulateFromData, because BrandingConfig and LayoutType both read
            // through it.
            m_configTransaction = configTransaction;

            PopulateFromData();
        }


        public override void PageActivate(Forms.Controls.PropertyEditor.EditorNavigation navigation)
        {
            // On activation only the layout type decides visibility; UpdateControlStates
            // additionally requires the header check box to be ticked.
            u_infoMessage.Visible = LayoutType == LayoutType.AUTO;
        }


        protected override bool ValidateInput()
        {
            // Every check after the first runs only while isValid is still true, so at most one
            // warning box appears per validation.
            bool isValid = true;

            // Validate all the text boxes
            if (u_displayHeader.Checked)
            {
                // The full header image is checked for every layout except COMPACT.
                if (LayoutType != LayoutType.COMPACT)
                {
                    // Validate the header image URL if and only if we're showing it
                    String headerImageURL = u_headerImageVal.Text.Trim();
                    // A URL passes only if both validators accept it, and trimmed text is tested,
                    // so " logo.gif " is checked as "logo.gif".
                    if (!Validator.IsFileNameInURL(headerImageURL) ||
                        !Validator.IsValidBaseOrRelativeURL(headerImageURL))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidHeaderImgURL_Message);
                        isValid = false;
                    }
                }


                // The compact header image is checked for every layout except NORMAL, so AUTO gets
                // both images checked.
                if (isValid && LayoutType != LayoutType.NORMAL) // If we're showing the compact header, validate it
                {
                    String compactHeaderImageURL = u_compactHeaderImageVal.Text.Trim();
                    if (!Validator.IsFileNameInURL(compactHeaderImageURL) ||
                        !Validator.IsValidBaseOrRelativeURL(compactHeaderImageURL))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidCompactHeaderImgURL_Message);
                        isValid = false;
                    }
                }


                // The link URL is checked only when the link check box is ticked.
                if (isValid && u_linkCheckbox.Checked)
                {
                    String linkURL = u_linkLocationValue.Text.Trim();
                    if (!Validator.IsFileNameInURL(linkURL) ||
                        !Validator.IsValidBaseOrRelativeURL(linkURL))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidHeaderLink_Message);
                        isValid = false;
                    }
                }

                // The background image URL is checked only in image mode; a colour choice needs no
                // check here.
                if (isValid && u_imageRadio.Checked)
                {
                    String imageURL = u_imageVal.Text.Trim();
                    if (!Validator.IsFileNameInURL(imageURL) ||
                        !Validator.IsValidBaseOrRelativeURL(imageURL))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidBrandingBgImgURL_Message);
                        isValid = false;
                    }
                }
            }
            // With the header check box cleared, true is returned without looking at any field.
            return isValid;
        }

        protected override void UpdateConfiguration()
        {
            // Unlike validation, every field is written regardless of whether the header is shown,
            // so hidden values are kept.
            BrandingConfig.DisplayHeader = u_displayHeader.Checked;

            String imageText = u_headerImageVal.Text.Trim();

            // Empty or whitespace-only text is stored as null rather than as an empty string.
            BrandingConfig.HeadingImageURL =
                (imageText.Length > 0 ? imageText : null);

            String compactImageText = u_compactHeaderImageVal.Text.Trim();

            BrandingConfig.CompactHeaderImageURL =
                (compactImageText.Length > 0 ? compactImageText : null);

            String linkText = u_linkLocationValue.Text.Trim();

            // The link is stored only while the check box is ticked; null means no link, and
            // PopulateFromData reads null back as an unticked box.
            BrandingConfig.HeadingHomePageURL =
                (u_linkCheckbox.Checked ? linkText : null);


            // Image mode is stored as the negation of the colour radio button.
            BrandingConfig.DisplayBrandingImage = !u_colorRadio.Checked;

            // The image URL is stored untrimmed, and both it and the colour below are stored
            // whichever mode is chosen, so switching modes later keeps the other value.
            BrandingConfig.BrandingImageURL = u_imageVal.Text;

            BrandingConfig.BrandingColor = u_colorVal.HtmlName;

        }


        /// <summary>
        /// Give controls appropriate accessible names
        /// </summary>
        private void MaintainAccessibility()
        {
            // Each text box takes its accessible name from the label or button beside it.
            u_headerImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_headerImageLabel.Text);
            u_compactHeaderImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_compactHeaderImageLabel.Text);
            u_linkLocationValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_linkCheckbox.Text);

            u_imageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_imageRadio.Text);
            // ColorButton exposes its accessible name through CtxAccessibleName.
            u_colorVal.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_colorRadio.Text);
        }

        /// <summary>
        /// Null URLs are shown as empty text, and a non-null home page ticks the link check box.
        /// </summary>
        private void PopulateFromData()
        {
            u_displayHeader.Checked = BrandingConfig.DisplayHeader;
            u_headerImageVal.Text = BrandingConfig.HeadingImageURL ?? "";
            u_compactHeaderImageVal.Text = BrandingConfig.CompactHeaderImageURL ?? "";

            String homePageURL = BrandingConfig.HeadingHomePageURL;
            u_linkCheckbox.Checked = (homePageURL != null);
            u_linkLocationValue.Text = homePageURL ?? "";

            // Only the colour radio is set; when it becomes false, the image radio keeps its
            // designer default of checked.
            u_colorRadio.Checked = !BrandingConfig.DisplayBrandingImage;
            u_imageVal.Text = BrandingConfig.BrandingImageURL;
            u_colorVal.HtmlName = BrandingConfig.BrandingColor;
        }

        /// <summary>
        /// Driven by change events, including those raised when PopulateFromData assigns values,
        /// because the handlers are attached in InitializeComponent first.
        /// </summary>
        private void UpdateControlStates()
        {
            u_logoGroup.Enabled = u_displayHeader.Checked;
            u_backgroundGroup.Enabled = u_displayHeader.Checked;

            // The info message needs both a shown header and the AUTO layout.
            u_infoMessage.Visible = u_displayHeader.Checked && (LayoutType == LayoutType.AUTO);

            u_linkLocationValue.Enabled = u_linkCheckbox.Checked;

            u_imageVal.Enabled = u_imageRadio.Checked;
            u_colorVal.Enabled = u_colorRadio.Checked;
        }

        private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.HEADERPAGE";

        private BrandingConfiguration BrandingConfig 
        { 
            get { return ((WIConfiguration)m_configTransaction.Configuration).BrandingConfiguration; }
        }

        private LayoutType LayoutType
        {
            get
            {
                UIConfiguration uiConfig = ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                // The stored SiteLayout value is cast straight to LayoutType.
                return (LayoutType)uiConfig.SiteLayout;
            }
        }

        private LayoutMode LayoutMode
        {
            get
            {
                WIUIConfiguration uiConfig = ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                // Reads SiteLayoutMode from the same configuration and casts it to LayoutMode.
                return (LayoutMode)uiConfig.SiteLayoutMode;
            }
        }

        private ITransaction m_configTransaction;

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Control states are refreshed before the base handler sees the change.
            UpdateControlStates();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderPage));
            this.u_displayHeader = new System.Windows.Forms.CheckBox();
            this.u_logoGroup = new System.Windows.Forms.GroupBox();
            this.u_logoPane = new System.Windows.Forms.Panel();
            this.u_compactHeaderImageVal = new System.Windows.Forms.TextBox();
            this.u_compactHeaderImageLabel = new System.Windows.Forms.Label();
            this.u_linkLocationValue = new System.Windows.Forms.TextBox();
            this.u_linkCheckbox = new System.Windows.Forms.CheckBox();
            this.u_headerImageVal = new System.Windows.Forms.TextBox();
            this.u_headerImageLabel = new System.Windows.Forms.Label();
            this.u_backgroundGroup = new System.Windows.Forms.GroupBox();
            this.u_colorVal = new Obrotro.WI.SnapIn.Forms.Controls.ColorButton();
            this.u_imageVal = new System.Windows.Forms.TextBox();
            this.u_colorRadio = new System.Windows.Forms.RadioButton();
            this.u_imageRadio = new System.Windows.Forms.RadioButton();
            this.u_infoMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_logoGroup.SuspendLayout();
            this.u_logoPane.SuspendLayout();
            this.u_backgroundGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_displayHeader
            // 
            resources.ApplyResources(this.u_displayHeader, "u_displayHeader");
            this.u_displayHeader.Name = "u_displayHeader";
            this.u_displayHeader.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_logoGroup
            // 
            this.u_logoGroup.Controls.Add(this.u_logoPane);
            resources.ApplyResources(this.u_logoGroup, "u_logoGroup");
            this.u_logoGroup.Name = "u_logoGroup";
            this.u_logoGroup.TabStop = false;
            // 
            // u_logoPane
            // 
            this.u_logoPane.Controls.Add(this.u_compactHeaderImageVal);
            this.u_logoPane.Controls.Add(this.u_compactHeaderImageLabel);
            this.u_logoPane.Controls.Add(this.u_linkLocationValue);
            this.u_logoPane.Controls.Add(this.u_linkCheckbox);
            this.u_logoPane.Controls.Add(this.u_headerImageVal);
            this.u_logoPane.Controls.Add(this.u_headerImageLabel);
            resources.ApplyResources(this.u_logoPane, "u_logoPane");
            this.u_logoPane.Name = "u_logoPane";
            // 
            // u_compactHeaderImageVal
            // 
            resources.ApplyResources(this.u_compactHeaderImageVal, "u_compactHeaderImageVal");
            this.u_compactHeaderImageVal.Name = "u_compactHeaderImageVal";
            this.u_compactHeaderImageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_compactHeaderImageLabel
            // 
            resources.ApplyResources(this.u_compactHeaderImageLabel, "u_compactHeaderImageLabel");
            this.u_compactHeaderImageLabel.Name = "u_compactHeaderImageLabel";
            // 
            // u_linkLocationValue
            // 
            resources.ApplyResources(this.u_linkLocationValue, "u_linkLocationValue");
            this.u_linkLocationValue.Name = "u_linkLocationValue";
            this.u_linkLocationValue.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_linkCheckbox
            // 
            this.u_linkCheckbox.Checked = true;
            this.u_linkCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_linkCheckbox, "u_linkCheckbox");
            this.u_linkCheckbox.Name = "u_linkCheckbox";
            this.u_linkCheckbox.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_headerImageVal
            // 
            resources.ApplyResources(this.u_headerImageVal, "u_headerImageVal");
            this.u_headerImageVal.Name = "u_headerImageVal";
            this.u_headerImageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_headerImageLabel
            // 
            resources.ApplyResources(this.u_headerImageLabel, "u_headerImageLabel");
            this.u_headerImageLabel.Name = "u_headerImageLabel";
            // 
            // u_backgroundGroup
            // 
            this.u_backgroundGroup.Controls.Add(this.u_colorVal);
            this.u_backgroundGroup.Controls.Add(this.u_imageVal);
            this.u_backgroundGroup.Controls.Add(this.u_colorRadio);
            this.u_backgroundGroup.Controls.Add(this.u_imageRadio);
            resources.ApplyResources(this.u_backgroundGroup, "u_backgroundGroup");
            this.u_backgroundGroup.Name = "u_backgroundGroup";
            this.u_backgroundGroup.TabStop = false;
            // 
            // u_colorVal
            // 
            this.u_colorVal.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_colorVal.CtxAccessibleName = "";
            this.u_colorVal.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_colorVal, "u_colorVal");
            this.u_colorVal.Name = "u_colorVal";
            this.u_colorVal.ColorChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_imageVal
            // 
            resources.ApplyResources(this.u_imageVal, "u_imageVal");
            this.u_imageVal.Name = "u_imageVal";
            this.u_imageVal.TextChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_colorRadio
            // 
            resources.ApplyResources(this.u_colorRadio, "u_colorRadio");
            this.u_colorRadio.Name = "u_colorRadio";
            this.u_colorRadio.UseVisualStyleBackColor = true;
            this.u_colorRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_imageRadio
            // 
            resources.ApplyResources(this.u_imageRadio, "u_imageRadio");
            this.u_imageRadio.Checked = true;
            this.u_imageRadio.Name = "u_imageRadio";
            this.u_imageRadio.TabStop = true;
            this.u_imageRadio.UseVisualStyleBackColor = true;
            this.u_imageRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_infoMessage
            // 
            resources.ApplyResources(this.u_infoMessage, "u_infoMessage");
            this.u_infoMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_infoMessage.Name = "u_infoMessage";
            // 
            // HeaderPage
            // 
            this.Controls.Add(this.u_infoMessage);
            this.Controls.Add(this.u_displayHeader);
            this.Controls.Add(this.u_logoGroup);
            this.Controls.Add(this.u_backgroundGroup);
            this.Name = "HeaderPage";
            resources.ApplyResources(this, "$this");
            this.u_logoGroup.ResumeLayout(false);
            this.u_logoPane.ResumeLayout(false);
            this.u_logoPane.PerformLayout();
            this.u_backgroundGroup.ResumeLayout(false);
            this.u_backgroundGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox u_displayHeader;
        private System.Windows.Forms.GroupBox u_logoGroup;
        private System.Windows.Forms.TextBox u_compactHeaderImageVal;
        private System.Windows.Forms.Label u_compactHeaderImageLabel;
        private System.Windows.Forms.TextBox u_linkLocationValue;
        private System.Windows.Forms.CheckBox u_linkCheckbox;
        private System.Windows.Forms.TextBox u_headerImageVal;
        private System.Windows.Forms.Label u_headerImageLabel;
        private System.Windows.Forms.GroupBox u_backgroundGroup;
        private Obrotro.WI.SnapIn.Forms.Controls.ColorButton u_colorVal;
        private System.Windows.Forms.TextBox u_imageVal;
        private System.Windows.Forms.RadioButton u_colorRadio;
        private System.Windows.Forms.RadioButton u_imageRadio;
        private System.Windows.Forms.Panel u_logoPane;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_infoMessage;

    }
}
