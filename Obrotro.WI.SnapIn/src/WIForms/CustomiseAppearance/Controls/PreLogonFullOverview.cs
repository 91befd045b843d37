/*
 * Switches a preview of the pre-logon page between an example mode and a wireframe mode.
 * UpdateControlStates passes the flag to ShowExample and its negation to ShowWireFrameModel, so
 * only one set is visible: the transparent region panels with the background image, or the
 * separator bars and labels.
 */
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// An user control displaying the CustomizeAppearance example for Pre-Logon Page.
    /// </summary>
    public partial class PreLogonFullOverview : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PreLogonFullOverview()
        {
            InitializeComponent();

            // Runs after InitializeComponent so each region's tooltip repeats the localized text
            // its wireframe label got from resources.
            u_toolTips.SetToolTip(u_headerPanel, u_headerLabel.Text);
            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text);
            u_toolTips.SetToolTip(u_messagePanel, u_messageLabel.Text);
            u_toolTips.SetToolTip(u_footerPanel, u_footerTextLabel.Text);

            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text);
        }

        internal void UpdateControlStates(Screen screen, bool showExample)
        {
            ShowExample(showExample, screen);
            ShowWireFrameModel(!showExample, screen);
        }

        private void ShowExample(bool showExample, Screen screen)
        {
            Image image = null;

            // The image is set only for the example on Screen.PreLogin; wireframe mode or any
            // other screen sets null, clearing the background.
            if (showExample && screen == Screen.PreLogin)
            {
                image = Images.FullPreLogin;
            }

            u_titlePanel.Visible = showExample;
            u_footerPanel.Visible = showExample;
            u_headerPanel.Visible = showExample;
            u_messagePanel.Visible = showExample;
            u_overview.BackgroundImage = image;
        }

        private void ShowWireFrameModel(bool show, Screen screen)
        {
            u_footerBar.Visible = show;
            u_footerTextLabel.Visible = show;
            u_headerBar.Visible = show;
            u_headerLabel.Visible = show;
            u_mainLabel.Visible = show;
            u_messageLabel.Visible = show;
        }
    }
}
