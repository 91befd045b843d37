/*
 * Edits a text colour and a background that is either an image URL or a colour, picked by two
 * radio buttons. Callers load values with PopulateFromData, check them with ValidateInput and read
 * them back with UpdateConfiguration. Edits to the image text box, either radio or either colour
 * button reach DataChanged. DataChanged enables only the input that matches the selected radio and
 * passes the event on through ControlDataChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using UITests.Support;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Microsoft.ManagementConsole;
using Color = System.Drawing.Color;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreMember("u_backgdLabel", IgnoreCategory.TabOrder)]
    public partial class TextBackgdGroup : UserControl
    {
        public TextBackgdGroup()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the accessible names are built from label
            // and radio texts that come from resources.
            MaintainAccessibility();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_backgdColorRadio, this.u_backgdImageRadio });
        }

        [Localizable(true), DefaultValue("Title is not initialized"), Category("Appearance"), Description("The title for the group box.")]
        public string GroupBoxTitle
        {
            get { return u_groupbox.Text; }
            set { u_groupbox.Text = value; }
        }

        [Localizable(true), DefaultValue("Title is not initialized"), Category("Appearance"), Description("The title for the group box.")]
        public string AlternateTextColorLabel
        {
            get { return u_textLabel.Text; }
            set { u_textLabel.Text = value; }
        }

        [Localizable(true), DefaultValue("Title is not initialized"), Category("Appearance"), Description("The title for the group box.")]
        public string AlternateBackgdImageLabel
        {
            get { return u_backgdImageRadio.Text; }
            set { u_backgdImageRadio.Text = value; }
        }

        [Localizable(true), DefaultValue("Title is not initialized"), Category("Appearance"), Description("The title for the group box.")]
        public string AlternateBackgdColorLabel
        {
            get { return u_backgdColorRadio.Text; }
            set { u_backgdColorRadio.Text = value; }
        }

        /// <summary>
        /// Raised with the child control that changed as sender, not this group.
        /// </summary>
        public event EventHandler ControlDataChanged;

        internal void PopulateFromData(string textColor, bool useImage, string backgdimage, string backgdColor)
        {
            u_textColor.HtmlName = textColor;

            // Both radios are set explicitly rather than relying on grouping. Any assignment here
            // that changes a radio or the image text raises its change event. So loading data can
            // itself fire ControlDataChanged.
            u_backgdImageRadio.Checked = useImage;
            u_backgdImageVal.Text = backgdimage;
            u_backgdColorRadio.Checked = !useImage;
            u_backgdColor.HtmlName = backgdColor;
        }

        internal void UpdateControlStates()
        {
            // Only the input for the selected choice stays editable, e.g. choosing the colour
            // radio disables the image URL box.
            u_backgdColor.Enabled = u_backgdColorRadio.Checked;
            u_backgdImageVal.Enabled = u_backgdImageRadio.Checked;
        }

        internal bool ValidateInput()
        {
            bool res = true;

            // Only the image URL is checked, and only when the image radio is selected. The colour
            // choice is never validated here.
            if (u_backgdImageRadio.Checked)
            {
                string img = u_backgdImageVal.Text.Trim();
                // The trimmed text must pass both URL checks; failing either one shows a single
                // warning and returns false.
                if (!Validator.IsFileNameInURL(img) || !Validator.IsValidBaseOrRelativeURL(img))
                {
                    MessageBoxHelper.WarningBox(Strings.MessageBox_CustomiseAppearance_InvalidBackgdImgURL_Message);
                    res = false;
                }
            }

            return res;
        }

        internal void UpdateConfiguration(out string textColor, out bool useImage, out string backgdimage, out string backgdColor)
        {
            textColor = u_textColor.HtmlName;
            useImage = u_backgdImageRadio.Checked;
            // Trimmed the same way as in ValidateInput, so the value returned is the string that
            // was validated.
            backgdimage = u_backgdImageVal.Text.Trim();
            backgdColor = u_backgdColor.HtmlName;
        }

        private void MaintainAccessibility()
        {
            u_textColor.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_textLabel.Text);
            u_backgdColor.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_backgdColorRadio.Text);
            u_backgdImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_backgdImageRadio.Text);
        }

        private void DataChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();

            // With no subscribers the event is skipped, but the enabled states above are still
            // refreshed.
            if (ControlDataChanged != null)
            {
                ControlDataChanged(sender, e);
            }
        }
    }
}
