/*
 * A guided-configuration page that lets the user pick a site layout mode and shows a matching
 * preview image. The layout control's SelectedOption is the single source of state: changes to it
 * swap the preview image, AddPageSummary turns it into a summary line, and UpdateConfiguration
 * copies it into the WI UI configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Resources;

using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    [UITestsIgnoreMember("u_MinimalLayoutDescription", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_FullLayoutDesc", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_MinimalLayoutNote", IgnoreCategory.TabOrder)]
    public class SiteLayoutPage : PageBase, IPageSummary
    {
        #region Constructor
        public SiteLayoutPage()
        {
            InitializeComponent();
            // The designer sets SelectedOption to Simple before it attaches SelectedOptionChanged,
            // so no change event fires during initialisation. Without this call the preview would
            // keep the designer's FullLogin image while Simple is selected.
            UpdateControlStates();
        }
        #endregion

        #region Private methods
        private bool ValidateInput()
        {
            return true;
        }

        private void UpdateControlStates()
        {
            // Any other LayoutMode value leaves the current preview image in place.
            if (u_fullMinimalLayout.SelectedOption == ConfigModel.UI.LayoutMode.Advanced)
            {
                u_previewThumbnail.Image = Resources.Images.FullLogin;
            }
            else if (u_fullMinimalLayout.SelectedOption == ConfigModel.UI.LayoutMode.Simple)
            {
                u_previewThumbnail.Image = Resources.Images.FullSimpleLogin;
            }
        }

        private void u_fullMinimalLayout_SelectedOptionChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
        #endregion

        #region IPageSummary
        public void AddPageSummary(SummaryBox box)
        {
            // Stays empty when the option is neither Advanced nor Simple, so the summary entry then
            // has a blank value.
            string choice = string.Empty;
            if (u_fullMinimalLayout.SelectedOption == ConfigModel.UI.LayoutMode.Advanced)
            {
                choice = Strings.WIForms_CreateSiteSummary_FullSiteLayout;
            }
            else if (u_fullMinimalLayout.SelectedOption == ConfigModel.UI.LayoutMode.Simple)
            {
                choice = Strings.WIForms_CreateSiteSummary_MinimalSiteLayout;
            }
            box.AddEntry(Strings.WIForms_CreateSiteSummary_SiteLayoutType, choice);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Any configuration that is not a WIConfiguration is left untouched. For a WI
        /// configuration, only SiteLayoutMode is written, taking the control's current selection.
        /// </summary>
        public void UpdateConfiguration(ConfigModel.Configuration config)
        {
            if (config is ConfigModel.WIConfiguration)
            {
                ConfigModel.WIConfiguration wiConfig = (ConfigModel.WIConfiguration)config;
                ConfigModel.UI.WIUIConfiguration wiUIConfig = wiConfig.UIConfiguration;
                wiUIConfig.SiteLayoutMode = u_fullMinimalLayout.SelectedOption;
            }
        }

        #endregion Public methods

        #region Auto-generated Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteLayoutPage));
            this.u_previewThumbnail = new System.Windows.Forms.PictureBox();
            this.u_fullMinimalLayout = new Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl();
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // u_previewThumbnail
            // 
            resources.ApplyResources(this.u_previewThumbnail, "u_previewThumbnail");
            this.u_previewThumbnail.BackColor = System.Drawing.Color.Black;
            this.u_previewThumbnail.Image = global::Obrotro.WI.SnapIn.Resources.Images.FullLogin;
            this.u_previewThumbnail.Name = "u_previewThumbnail";
            this.u_previewThumbnail.TabStop = false;
            // 
            // u_fullMinimalLayout
            // 
            resources.ApplyResources(this.u_fullMinimalLayout, "u_fullMinimalLayout");
            this.u_fullMinimalLayout.Name = "u_fullMinimalLayout";
            this.u_fullMinimalLayout.SelectedOption = Obrotro.WI.ConfigModel.UI.LayoutMode.Simple;
            this.u_fullMinimalLayout.SelectedOptionChanged += new System.EventHandler(this.u_fullMinimalLayout_SelectedOptionChanged);
            // 
            // SiteLayoutPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_fullMinimalLayout);
            this.Controls.Add(this.u_previewThumbnail);
            this.Name = "SiteLayoutPage";
            this.PropertyPageDescription = null;
            this.PropertyPageTitle = null;
            ((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).EndInit();
            this.ResumeLayout(false);
        }


        private Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls.FullMinimalLayoutControl u_fullMinimalLayout;
        private System.Windows.Forms.PictureBox u_previewThumbnail;
        #endregion
    }
}
