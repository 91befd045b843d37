/*
 * Hosts the dialog where a site's web interface layout, appearance and content are edited, all
 * through one configuration transaction supplied by the caller. The constructor fills the layout
 * and screen combo boxes from the configuration, and each change to a combo or to the checkbox
 * decides which of three preview controls is shown. Each button opens a modal dialog on the same
 * transaction and then rebuilds the combos from the changed configuration. Closing commits the
 * transaction on OK and rolls it back otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    using PropertyDialog = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PropertyDialog;
    using UITests.Support;

    [UITestsIgnoreMember("u_contentDesc", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_layoutDesc", IgnoreCategory.TabOrder)]
    public class CustomiseAppearanceForm : BasicForm
    {
        /// <summary>
        /// Shared with every property page and dialog opened from this form; its changes become
        /// final only in OnClosing.
        /// </summary>
        private ITransaction m_configTransaction;
        private string m_siteName;
        /// <summary>
        /// Created on the first Content click and reused after that.
        /// </summary>
        private ContentForm m_contentForm;

        private IContainer components;
        private GroupBox u_overviewBox;
        private GroupBox u_previewBoxOptions;
        private Label u_layoutDesc;
        private Button u_content;
        private Button u_layout;
        private Label u_contentDesc;
        private Label u_appearanceDesc;
        private Button u_appearance;
        private Label u_layoutLabel;
        private ComboBox u_layoutCombo;
        private ComboBox u_screenCombo;
        private Label u_screenLabel;
        private CheckBox u_showExample;
        private FlowLayoutPanel u_bodyPane;
        private FullOverview u_fullOverview;
        private LowOverview u_lowOverview;
        private PreLogonFullOverview u_preLogonFullOverview;

        public CustomiseAppearanceForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }
        public CustomiseAppearanceForm(string siteName, string loginUrl, ITransaction configTransaction)
            : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            // The transaction must be stored before PopulateFromData runs, because that method
            // reads the configuration from it.
            m_configTransaction = configTransaction;
            m_siteName = siteName;
            LoginUrl = loginUrl;
            PopulateFromData();
        }

        private void MaintainAccessibility()
        {
            u_layoutCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_layoutLabel.Text);
            u_screenCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_screenLabel.Text);

            u_layout.AccessibleName = UIStringsHelper.TrimAccessibleName(u_layoutDesc.Text);
            u_appearance.AccessibleName = UIStringsHelper.TrimAccessibleName(u_appearanceDesc.Text);
            u_content.AccessibleName = UIStringsHelper.TrimAccessibleName(u_contentDesc.Text);
        }

        /// <summary>
        /// Rebuilds both combos from scratch, so a changed site layout mode shows up after a dialog
        /// closes. The second screen entry is SimpleLogin when the mode is Simple and Login
        /// otherwise, and that entry is always selected, so each refresh returns the preview to the
        /// login screen.
        /// </summary>
        private void PopulateFromData()
        {
            u_layoutCombo.Items.Clear();
            u_layoutCombo.Items.Add(UILayout.Normal);
            u_layoutCombo.Items.Add(UILayout.Compact);

            u_screenCombo.Items.Clear();
            u_screenCombo.Items.Add(Screen.PreLogin);

            // The configuration must be a WIConfiguration; any other type leaves config null, and
            // the next line then throws.
            var config = m_configTransaction.Configuration as WIConfiguration;
            WIUIConfiguration uiconfig = config.UIConfiguration;
            if (uiconfig.SiteLayoutMode == LayoutMode.Simple)
            {
                u_screenCombo.Items.Add(Screen.SimpleLogin);
                u_screenCombo.SelectedItem = Screen.SimpleLogin;
            }
            else
            {
                u_screenCombo.Items.Add(Screen.Login);
                u_screenCombo.SelectedItem = Screen.Login;
            }

            u_screenCombo.Items.Add(Screen.App);
            u_screenCombo.Items.Add(Screen.Messages);

            // Only COMPACT selects the compact layout; every other value is shown as Normal.
            u_layoutCombo.SelectedItem = LayoutType == LayoutType.COMPACT ? UILayout.Compact : UILayout.Normal;

            UpdateControlStates();
        }

        /// <summary>
        /// Shows one preview: Normal with PreLogin shows the pre-logon overview, Normal with any
        /// other screen shows the full overview, and Compact shows the low overview for every
        /// screen. All three previews are updated, even the hidden ones.
        /// </summary>
        private void UpdateControlStates()
        {
            var layout = (UILayout)u_layoutCombo.SelectedItem;
            var screen = (Screen)u_screenCombo.SelectedItem;
            var showSample = u_showExample.Checked;

            u_fullOverview.Visible = layout == UILayout.Normal && screen != Screen.PreLogin;
            u_fullOverview.UpdateControlStates(screen, showSample);

            u_preLogonFullOverview.Visible = layout == UILayout.Normal && screen == Screen.PreLogin;
            u_preLogonFullOverview.UpdateControlStates(screen, showSample);

            u_lowOverview.Visible = layout == UILayout.Compact;
            u_lowOverview.UpdateControlStates(screen, showSample);
        }

        /// <summary>
        /// Commit callback given to the layout dialog. It does no work and reports success; the
        /// transaction itself is committed or rolled back only when this form closes.
        /// </summary>
        private bool Commit()
        {
            return true;
        }

        /// <summary>
        /// Builds fresh pages for each dialog, all bound to the shared transaction.
        /// </summary>
        private IList<BasicPropertyPage> BuildLayoutPages()
        {
            IList<BasicPropertyPage> pages = new List<BasicPropertyPage>();
            pages.Add(new OverallPage(m_configTransaction));
            pages.Add(new DisplaySettingsPage(m_configTransaction));
            pages.Add(new ChangeViewPage(m_configTransaction));
            pages.Add(new TabSettingsPage(m_configTransaction));

            return pages;
        }

        private IList<BasicPropertyPage> BuildAppearancePages()
        {
            IList<BasicPropertyPage> pages = new List<BasicPropertyPage>();
            pages.Add(new SiteLayoutModePage(m_configTransaction));
            pages.Add(new HeaderPage(m_configTransaction));
            pages.Add(new NavPage(m_configTransaction));
            pages.Add(new ContentPage(m_configTransaction));

            return pages;
        }

        /// <summary>
        /// Read from the transaction on every access, so it reflects changes made by the dialogs.
        /// </summary>
        private LayoutType LayoutType
        {
            get
            {
                var config = ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                return config.SiteLayout;
            }
        }

        public string LoginUrl { get; private set; }

        #region Event Handlers

        /// <summary>
        /// The checkpoint is taken after the constructor has read the configuration and before any
        /// dialog can change it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_configTransaction.CreateCheckpoint();
        }

        /// <summary>
        /// After the modal dialog closes, the combos and previews are rebuilt from the
        /// configuration, which the dialog may have changed.
        /// </summary>
        private void u_layout_Click(object sender, EventArgs e)
        {
            IList<BasicPropertyPage> pages = BuildLayoutPages();

            PropertyDialog layoutDialog = new LayoutPropertyDialog(
                Commit,
                m_configTransaction,
                pages,
                m_siteName);

            AddOwnedForm(layoutDialog);
            layoutDialog.ShowDialog();

            PopulateFromData();

            UpdateControlStates();
        }
        /// <summary>
        /// Any result other than OK rolls the transaction back. A failed commit ends the handler
        /// without rolling back and without setting e.Cancel.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Commit or rollback the current transaction
            if (DialogResult == DialogResult.OK)
            {
                if (!m_configTransaction.Commit())
                {
                    return;
                }
            }
            else
            {
                m_configTransaction.Rollback();
            }
        }
        private void u_content_Click(object sender, EventArgs e)
        {
            if (m_contentForm == null)
            {
                m_contentForm = new ContentForm(m_configTransaction);
                AddOwnedForm(m_contentForm);
            }

            // Refreshed on every open, because the other dialogs may have changed the transaction
            // since it was last shown.
            m_contentForm.PopulateFromData();
            m_contentForm.ShowDialog();

            PopulateFromData();
            UpdateControlStates();
        }
        private void u_appearance_Click(object sender, EventArgs e)
        {
            IList<BasicPropertyPage> pages = BuildAppearancePages();

            // The inline commit callback behaves like Commit.
            PropertyDialog appearanceDialog = new AppearancePropertyDialog(
                delegate()
                {
                    return true;
                },
                m_configTransaction,
                pages,
                m_siteName);

            AddOwnedForm(appearanceDialog);
            appearanceDialog.ShowDialog();

            PopulateFromData();

            UpdateControlStates();
        }

        /// <summary>
        /// Wired to the example checkbox and to both combos in InitializeComponent.
        /// </summary>
        private void OverviewDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The example checkbox starts checked, so sample content is shown until the user clears
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomiseAppearanceForm));
            this.u_overviewBox = new GroupBox();
            this.u_lowOverview = new LowOverview();
            this.u_fullOverview = new FullOverview();
            this.u_showExample = new CheckBox();
            this.u_screenCombo = new ComboBox();
            this.u_screenLabel = new Label();
            this.u_layoutCombo = new ComboBox();
            this.u_layoutLabel = new Label();
            this.u_preLogonFullOverview = new PreLogonFullOverview();
            this.u_previewBoxOptions = new GroupBox();
            this.u_appearanceDesc = new Label();
            this.u_appearance = new Button();
            this.u_contentDesc = new Label();
            this.u_layoutDesc = new Label();
            this.u_content = new Button();
            this.u_layout = new Button();
            this.u_bodyPane = new FlowLayoutPanel();
            this.u_overviewBox.SuspendLayout();
            this.u_previewBoxOptions.SuspendLayout();
            this.u_bodyPane.SuspendLayout();
            this.SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            //
            // u_overviewBox
            //
            this.u_overviewBox.Controls.Add(this.u_lowOverview);
            this.u_overviewBox.Controls.Add(this.u_fullOverview);
            this.u_overviewBox.Controls.Add(this.u_showExample);
            this.u_overviewBox.Controls.Add(this.u_screenCombo);
            this.u_overviewBox.Controls.Add(this.u_screenLabel);
            this.u_overviewBox.Controls.Add(this.u_layoutCombo);
            this.u_overviewBox.Controls.Add(this.u_layoutLabel);
            this.u_overviewBox.Controls.Add(this.u_preLogonFullOverview);
            resources.ApplyResources(this.u_overviewBox, "u_overviewBox");
            this.u_overviewBox.Name = "u_overviewBox";
            this.u_overviewBox.TabStop = false;
            //
            // u_lowOverview
            //
            resources.ApplyResources(this.u_lowOverview, "u_lowOverview");
            this.u_lowOverview.Name = "u_lowOverview";
            //
            // u_fullOverview
            //
            resources.ApplyResources(this.u_fullOverview, "u_fullOverview");
            this.u_fullOverview.Name = "u_fullOverview";
            //
            // u_showExample
            //
            resources.ApplyResources(this.u_showExample, "u_showExample");
            this.u_showExample.Checked = true;
            this.u_showExample.CheckState = CheckState.Checked;
            this.u_showExample.Name = "u_showExample";
            this.u_showExample.UseVisualStyleBackColor = true;
            this.u_showExample.CheckedChanged += new EventHandler(this.OverviewDataChanged);
            //
            // u_screenCombo
            //
            this.u_screenCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.u_screenCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_screenCombo, "u_screenCombo");
            this.u_screenCombo.Name = "u_screenCombo";
            this.u_screenCombo.SelectedIndexChanged += new EventHandler(this.OverviewDataChanged);
            //
            // u_screenLabel
            //
            resources.ApplyResources(this.u_screenLabel, "u_screenLabel");
            this.u_screenLabel.Name = "u_screenLabel";
            //
            // u_layoutCombo
            //
            this.u_layoutCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.u_layoutCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_layoutCombo, "u_layoutCombo");
            this.u_layoutCombo.Name = "u_layoutCombo";
            this.u_layoutCombo.SelectedIndexChanged += new EventHandler(this.OverviewDataChanged);
            //
            // u_layoutLabel
            //
            resources.ApplyResources(this.u_layoutLabel, "u_layoutLabel");
            this.u_layoutLabel.Name = "u_layoutLabel";
            //
            // u_preLogonFullOverview
            //
            resources.ApplyResources(this.u_preLogonFullOverview, "u_preLogonFullOverview");
            this.u_preLogonFullOverview.Name = "u_preLogonFullOverview";
            //
            // u_previewBoxOptions
            //
            this.u_previewBoxOptions.Controls.Add(this.u_appearanceDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_appearance);
            this.u_previewBoxOptions.Controls.Add(this.u_contentDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_layoutDesc);
            this.u_previewBoxOptions.Controls.Add(this.u_content);
            this.u_previewBoxOptions.Controls.Add(this.u_layout);
            resources.ApplyResources(this.u_previewBoxOptions, "u_previewBoxOptions");
            this.u_previewBoxOptions.Name = "u_previewBoxOptions";
            this.u_previewBoxOptions.TabStop = false;
            //
            // u_appearanceDesc
            //
            resources.ApplyResources(this.u_appearanceDesc, "u_appearanceDesc");
            this.u_appearanceDesc.Name = "u_appearanceDesc";
            //
            // u_appearance
            //
            resources.ApplyResources(this.u_appearance, "u_appearance");
            this.u_appearance.Name = "u_appearance";
            this.u_appearance.UseVisualStyleBackColor = true;
            this.u_appearance.Click += new EventHandler(this.u_appearance_Click);
            //
            // u_contentDesc
            //
            resources.ApplyResources(this.u_contentDesc, "u_contentDesc");
            this.u_contentDesc.Name = "u_contentDesc";
            //
            // u_layoutDesc
            //
            resources.ApplyResources(this.u_layoutDesc, "u_layoutDesc");
            this.u_layoutDesc.Name = "u_layoutDesc";
            //
            // u_content
            //
            resources.ApplyResources(this.u_content, "u_content");
            this.u_content.Name = "u_content";
            this.u_content.UseVisualStyleBackColor = true;
            this.u_content.Click += new EventHandler(this.u_content_Click);
            //
            // u_layout
            //
            resources.ApplyResources(this.u_layout, "u_layout");
            this.u_layout.Name = "u_layout";
            this.u_layout.UseVisualStyleBackColor = true;
            this.u_layout.Click += new EventHandler(this.u_layout_Click);
            //
            // u_bodyPane
            //
            this.u_bodyPane.Controls.Add(this.u_previewBoxOptions);
            this.u_bodyPane.Controls.Add(this.u_overviewBox);
            resources.ApplyResources(this.u_bodyPane, "u_bodyPane");
            this.u_bodyPane.Name = "u_bodyPane";
            //
            // CustomiseAppearanceForm
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPane);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.customizingUserExperience);
            this.Name = "CustomiseAppearanceForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPane, 0);
            this.u_overviewBox.ResumeLayout(false);
            this.u_overviewBox.PerformLayout();
            this.u_previewBoxOptions.ResumeLayout(false);
            this.u_bodyPane.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
