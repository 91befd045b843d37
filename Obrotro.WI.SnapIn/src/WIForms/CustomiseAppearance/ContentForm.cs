/*
 * Lets the user keep a set of custom text messages for each of several screen areas, per locale,
 * choose one of those locales as the default, and preview the messages of a chosen area. The
 * locale list view, the default-language combo and m_customisations are kept in step by the Add,
 * Edit and Remove handlers. The list and the combo hold each locale's ToString() text, which
 * LocaleFromDisplayName turns back into a LocaleBase by reading the part between square brackets.
 * PopulateFromData must be called after construction to load the branding configuration. When the
 * dialog closes with OK, UpdateConfiguration clears the stored custom text and writes back each
 * listed locale and the chosen default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using UITests.Support;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Wizard;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance
{
    [
    UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName),
    UITestsIgnoreMember("u_noCustomisationsLabel", IgnoreCategory.TabOrder)
    ]
    public class ContentForm : Obrotro.WI.SnapIn.WIForms.BasicForm
    {
        #region Local vars

        /// <summary>
        /// Supplies the configuration this form reads and writes; BrandingConfig and UIConfig
        /// return null unless its Configuration is a WIConfiguration.
        /// </summary>
        private ITransaction m_configTransaction = null;

        /// <summary>
        /// sorted collection of customisations for each locale selected, used to hold the user input from the form
        /// </summary>
        private SortedList<LocaleBase, CustomTextStore> m_customisations = new SortedList<LocaleBase, CustomTextStore>();

        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// PreviewCustomText indexes this map directly for every message a store returns, so every
        /// CustomisableMessages value that can appear in a store needs an entry here.
        /// </summary>
        private Dictionary<CustomTextStore.CustomisableMessages, string> m_messagesEnumMap;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox u_defaultLangCombo;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_defaultDesc;
        private System.Windows.Forms.Label u_defaultLangLabel;
        private System.Windows.Forms.Panel panel1;
        private Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView u_customisedLanguagesList;
        private System.Windows.Forms.GroupBox u_PreviewGroup;
        private System.Windows.Forms.RichTextBox u_customisedText;
        private System.Windows.Forms.ComboBox u_AreaCombo;
        private System.Windows.Forms.Label u_AreaLabel;
        private System.Windows.Forms.Label u_noCustomisationsLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_compactMsg;

        #endregion

        /// <summary>
        /// Builds the controls only: m_configTransaction, m_messagesEnumMap and the Area combo
        /// items are left unset, so the data and preview methods have nothing to work on for a form
        /// built this way.
        /// </summary>
        private ContentForm()
        {
            InitializeComponent();

            u_customisedLanguagesList.UseShortcutKeySet = 1;

            // Runs after InitializeComponent because the label texts it copies are applied from
            // resources there.
            MaintainAccessibility();
        }

        /// <summary>
        /// constructor initialises the form object
        /// </summary>
        /// <param name="configTransaction"></param>
        public ContentForm(ITransaction configTransaction)
        {
            InitializeComponent();

            u_customisedLanguagesList.UseShortcutKeySet = 1;

            MaintainAccessibility();

            // Must be set before PopulateFromData, since BrandingConfig and UIConfig read through
            // it.
            m_configTransaction = configTransaction;

            // needed for displaying readable text in the preview group
            m_messagesEnumMap = new Dictionary<CustomTextStore.CustomisableMessages, string>();
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Title, Resources.Strings.CustomiseAppearance_PreLoginTitleText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Message, Resources.Strings.CustomiseAppearance_PreLoginMessageText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Button, Resources.Strings.CustomiseAppearance_PreLoginButtonText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_Title, Resources.Strings.CustomiseAppearance_LoginTitleText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_Welcome, Resources.Strings.CustomiseAppearance_LoginWelcomeText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_System, Resources.Strings.CustomiseAppearance_LoginSystemText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_Title, Resources.Strings.CustomiseAppearance_AccessPointTitleText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_Welcome, Resources.Strings.CustomiseAppearance_AccessPointWelcomeText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_System, Resources.Strings.CustomiseAppearance_AccessPointSystemText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Messages_Title, Resources.Strings.CustomiseAppearance_MessagesTitleText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Messages_Welcome, Resources.Strings.CustomiseAppearance_MessagesWelcomeText);
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Footer, Resources.Strings.CustomiseAppearance_FooterText);

            // populate the Area combo
            List<AreaComboBoxItem> areasCollection = new List<AreaComboBoxItem>();
            areasCollection.Add(new AreaComboBoxItem(Resources.Strings.CustomiseAppearance_PreLoginScreenText, CustomTextStore.CustomisableAreas.PreLogin_Screen));
            areasCollection.Add(new AreaComboBoxItem(Resources.Strings.CustomiseAppearance_LoginScreenText, CustomTextStore.CustomisableAreas.Login_Screen));
            areasCollection.Add(new AreaComboBoxItem(Resources.Strings.CustomiseAppearance_AccessPointScreenText, CustomTextStore.CustomisableAreas.AccessPoint));
            areasCollection.Add(new AreaComboBoxItem(Resources.Strings.CustomiseAppearance_MessagesScreenText, CustomTextStore.CustomisableAreas.Messages));
            areasCollection.Add(new AreaComboBoxItem(Resources.Strings.CustomiseAppearance_FooterAreaText, CustomTextStore.CustomisableAreas.Footer));
            u_AreaCombo.Items.AddRange(areasCollection.ToArray());

            u_customisedLanguagesList.ManagedList.SelectedIndexChanged += u_customisedLanguagesList_SelectedIndexChanged;
            // Setting the index raises u_AreaCombo_SelectedIndexChanged; no row exists yet, so
            // PreviewCustomText only clears the preview box.
            u_AreaCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the locales into the list and m_customisations, copies them into the default
        /// combo, selects the stored default, then sets control states and redraws the preview, in
        /// that order.
        /// </summary>
        internal void PopulateFromData()
        {
            LoadCustomisedLanguages();

            // the combo box for choosing a default locale must've been filled
            // before trying to set the default language
            BuildDefaultLangCombo(u_customisedLanguagesList.ManagedList);

            SetDefaultCustomTextLocale(u_customisedLanguagesList.ManagedList);

            UpdateControlStates(u_customisedLanguagesList);
        }

        /// <summary>
        /// Passes the shared m_customisations instance to CustomTextHelper to fill from the
        /// branding configuration, then adds one list row per key in the SortedList's key order.
        /// </summary>
        private void LoadCustomisedLanguages()
        {
            u_customisedLanguagesList.ManagedList.Items.Clear();

            // load configuration data into the m_customizations var
            CustomTextHelper ct = new CustomTextHelper(m_customisations);
            ct.LoadCustomisedText(this.BrandingConfig.CustomisedText);

            // show the configured list data
            foreach (LocaleBase l in m_customisations.Keys)
            {
                u_customisedLanguagesList.ManagedList.Items.Add(l.ToString());
            }
        }

        /// <summary>
        /// Copies each row's text into the default-language combo; that combo is Sorted, so its
        /// order follows the strings rather than the list.
        /// </summary>
        private void BuildDefaultLangCombo(ListView listView)
        {
            u_defaultLangCombo.Items.Clear();

            foreach (ListViewItem item in listView.Items)
            {
                u_defaultLangCombo.Items.Add(item.Text);
            }
        }

        #region Dispose and Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentForm));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_noCustomisationsLabel = new System.Windows.Forms.Label();
            this.u_customisedLanguagesList = new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_PreviewGroup = new System.Windows.Forms.GroupBox();
            this.u_customisedText = new System.Windows.Forms.RichTextBox();
            this.u_AreaCombo = new System.Windows.Forms.ComboBox();
            this.u_AreaLabel = new System.Windows.Forms.Label();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.u_defaultLangCombo = new System.Windows.Forms.ComboBox();
            this.u_defaultDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_defaultLangLabel = new System.Windows.Forms.Label();
            this.u_compactMsg = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_bodyPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.u_PreviewGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.panel1);
            this.u_bodyPanel.Controls.Add(this.panel2);
            this.u_bodyPanel.Controls.Add(this.u_compactMsg);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_noCustomisationsLabel);
            this.panel1.Controls.Add(this.u_customisedLanguagesList);
            this.panel1.Controls.Add(this.u_PreviewGroup);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_noCustomisationsLabel
            // 
            resources.ApplyResources(this.u_noCustomisationsLabel, "u_noCustomisationsLabel");
            this.u_noCustomisationsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_noCustomisationsLabel.Name = "u_noCustomisationsLabel";
            // 
            // u_customisedLanguagesList
            // 
            resources.ApplyResources(this.u_customisedLanguagesList, "u_customisedLanguagesList");
            this.u_customisedLanguagesList.Name = "u_customisedLanguagesList";
            this.u_customisedLanguagesList.ShowAddEditRemove = true;
            this.u_customisedLanguagesList.ShowUpDown = false;
            this.u_customisedLanguagesList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Edit);
            this.u_customisedLanguagesList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Remove);
            this.u_customisedLanguagesList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Add);
            // 
            // u_PreviewGroup
            // 
            this.u_PreviewGroup.Controls.Add(this.u_customisedText);
            this.u_PreviewGroup.Controls.Add(this.u_AreaCombo);
            this.u_PreviewGroup.Controls.Add(this.u_AreaLabel);
            resources.ApplyResources(this.u_PreviewGroup, "u_PreviewGroup");
            this.u_PreviewGroup.Name = "u_PreviewGroup";
            this.u_PreviewGroup.TabStop = false;
            // 
            // u_customisedText
            // 
            this.u_customisedText.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_customisedText, "u_customisedText");
            this.u_customisedText.Name = "u_customisedText";
            this.u_customisedText.ReadOnly = true;
            // 
            // u_AreaCombo
            // 
            resources.ApplyResources(this.u_AreaCombo, "u_AreaCombo");
            this.u_AreaCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_AreaCombo.FormattingEnabled = true;
            this.u_AreaCombo.Name = "u_AreaCombo";
            this.u_AreaCombo.SelectedIndexChanged += new System.EventHandler(this.u_AreaCombo_SelectedIndexChanged);
            // 
            // u_AreaLabel
            // 
            resources.ApplyResources(this.u_AreaLabel, "u_AreaLabel");
            this.u_AreaLabel.Name = "u_AreaLabel";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.u_defaultLangCombo);
            this.panel2.Controls.Add(this.u_defaultDesc);
            this.panel2.Controls.Add(this.u_defaultLangLabel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // u_defaultLangCombo
            // 
            resources.ApplyResources(this.u_defaultLangCombo, "u_defaultLangCombo");
            this.u_defaultLangCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_defaultLangCombo.Name = "u_defaultLangCombo";
            this.u_defaultLangCombo.Sorted = true;
            // 
            // u_defaultDesc
            // 
            this.u_defaultDesc.AccessibleName = null;
            resources.ApplyResources(this.u_defaultDesc, "u_defaultDesc");
            this.u_defaultDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_defaultDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_defaultDesc.Multiline = true;
            this.u_defaultDesc.Name = "u_defaultDesc";
            this.u_defaultDesc.TruncatedToolTipText = null;
            this.u_defaultDesc.UntruncatedToolTipText = null;
            // 
            // u_defaultLangLabel
            // 
            resources.ApplyResources(this.u_defaultLangLabel, "u_defaultLangLabel");
            this.u_defaultLangLabel.Name = "u_defaultLangLabel";
            // 
            // u_compactMsg
            // 
            resources.ApplyResources(this.u_compactMsg, "u_compactMsg");
            this.u_compactMsg.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_compactMsg.Name = "u_compactMsg";
            // 
            // ContentForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ContentForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.u_PreviewGroup.ResumeLayout(false);
            this.u_PreviewGroup.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Gives the two drop-down combos accessible names taken from their label text, trimmed by
        /// UIStringsHelper.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_defaultLangCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_defaultLangLabel.Text);
            u_AreaCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AreaLabel.Text);
        }

        /// <summary>
        /// selects the combo box item associated with the stored default locale
        /// </summary>
        /// <param name="listView"></param>
        private void SetDefaultCustomTextLocale(ListView listView)
        {
            // With no rows the combo is empty, so nothing is selected.
            if (listView.Items.Count > 0)
            {
                // get the site default locale and highlight it in combo box
                BrandingConfiguration bc = BrandingConfig;
                CustomText customText = bc.CustomisedText;
                string siteDefaultCustomisedText = customText.CustomTextDefaultLocale;

                // If the stored default name does not parse to a locale, the combo stays
                // unselected; UpdateControlStates then falls back to index 0 when rows exist.
                LocaleBase defaultLocale = CustomTextHelper.LocaleFromString(siteDefaultCustomisedText);
                if (defaultLocale != null)
                {
                    // Selection works only because the combo items were built from the same
                    // ToString() text as this string.
                    u_defaultLangCombo.SelectedItem = defaultLocale.ToString();
                }
            }
        }

        /// <summary>
        /// check if the customized text is valid. so far, don't think that we need to do anything here.
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput()
        {
            // Always returns true, so OnClosing never cancels an OK close.
            return true;
        }

        /// <summary>
        /// Writes the form's state into the configuration: when it is a WIConfiguration,
        /// CustomTextHelper first clears the stored custom text and then stores each listed
        /// locale's messages from m_customisations, using the locale parsed from each row's text.
        /// </summary>
        private void UpdateConfiguration()
        {
            if (m_configTransaction.Configuration is WIConfiguration)
            {
                WIConfiguration wic = (WIConfiguration)m_configTransaction.Configuration;
                CustomText customisedText = wic.BrandingConfiguration.CustomisedText;

                CustomTextHelper ct = new CustomTextHelper(m_customisations);
                ct.ClearCustomisations(customisedText);

                foreach (ListViewItem item in u_customisedLanguagesList.ManagedList.Items)
                {
                    ct.StoreCustomisedText(customisedText, LocaleFromDisplayName(item.Text));
                }
            }

            // always update the default locale so that if it's cleared we save it correctly
            string defaultLocale = null;
            // With no rows, defaultLocale stays null and the stored default is cleared.
            if (HasCustomText())
            {
                // UpdateControlStates picks index 0 whenever rows exist and nothing is chosen, so
                // a selection is expected here.
                string selectedLanguageText = (string)u_defaultLangCombo.SelectedItem;
                defaultLocale = CustomTextHelper.GetLocaleName(LocaleFromDisplayName(selectedLanguageText));
            }
            CustomText customisedText2 = BrandingConfig.CustomisedText;
            customisedText2.CustomTextDefaultLocale = defaultLocale;
        }

        /// <summary>
        /// Called after every list change: shows the compact notice only for the COMPACT site
        /// layout, re-sorts the list, and enables the default and preview controls only while rows
        /// exist. The preview is redrawn last so it reflects the sort and any default picked here.
        /// </summary>
        private void UpdateControlStates(AERUDManagedListView managedListView)
        {
            this.u_compactMsg.Visible = UIConfig.SiteLayout == Obrotro.WI.ConfigModel.UI.LayoutType.COMPACT;

            managedListView.ManagedList.Sort();

            bool customTextAvailable = HasCustomText();
            u_noCustomisationsLabel.Visible = !customTextAvailable;
            u_defaultLangLabel.Enabled = customTextAvailable;
            u_defaultLangCombo.Enabled = customTextAvailable;
            u_PreviewGroup.Enabled = customTextAvailable;

            // the default locale is selected by default as soon there is some content
            // otherwise the page view displayed is not in sync with the actions
            // from this screen in the internal preview window
            if (customTextAvailable && u_defaultLangCombo.SelectedItem == null)
            {
                u_defaultLangCombo.SelectedIndex = 0;
            }

            PreviewCustomText();
        }

        /// <summary>
        /// Counts rows in the list view only; m_customisations is not consulted.
        /// </summary>
        private bool HasCustomText()
        {
            return u_customisedLanguagesList.ManagedList.Items.Count > 0;
        }

        private BrandingConfiguration BrandingConfig
        {
            get
            {
                BrandingConfiguration bc = null;
                if (m_configTransaction.Configuration is WIConfiguration)
                {
                    bc = ((WIConfiguration)m_configTransaction.Configuration).BrandingConfiguration;
                }
                return bc;
            }
        }

        private UIConfiguration UIConfig
        {
            get
            {
                UIConfiguration uic = null;
                if (m_configTransaction.Configuration is WIConfiguration)
                {
                    uic = ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                return uic;
            }
        }

        /// <summary>
        /// Returns the locale named between the first '[' and the first ']'. For "English [en]",
        /// startIndex is 8 and finalIndex is 11, so Substring(9, 2) gives "en". If either bracket
        /// is missing it returns null.
        /// </summary>
        private LocaleBase LocaleFromDisplayName(string locale)
        {
            int startIndex = locale.IndexOf("[");
            int finalIndex = locale.IndexOf("]");

            if (finalIndex > -1 && startIndex > -1)
            {
                string localeName = locale.Substring(startIndex + 1, finalIndex - (startIndex + 1));
                return CustomTextHelper.LocaleFromString(localeName);
            }
            return null;
        }

        #region event handling on the UI

        /// <summary>
        /// An OK close saves to the configuration once ValidateInput passes. A Cancel close only
        /// clears the preview box, leaving both the configuration and m_customisations untouched.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult == DialogResult.OK)
            {
                bool canCloseDialog = ValidateInput();
                e.Cancel = !canCloseDialog;

                if (canCloseDialog)
                {
                    UpdateConfiguration();
                }
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                u_customisedText.Clear();
            }
        }

        /// <summary>
        /// Opens the add wizard with a fresh store and the existing locale keys. On OK, stores the
        /// new store under the chosen language, adds a list row and a combo entry, and selects only
        /// the new row. Control states are refreshed even when the wizard is cancelled.
        /// </summary>
        private void u_customisedLanguagesList_Add(object sender, ItemManagementEventArgs e)
        {
            CustomTextStore customText = new CustomTextStore();
            AddCustomTextWizard dialog = new AddCustomTextWizard(null, customText, m_customisations.Keys);
            AddOwnedForm(dialog);
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The indexer replaces any existing entry for the same locale rather than
                // throwing.
                m_customisations[dialog.Language] = customText;

                ListViewItem newItem = u_customisedLanguagesList.ManagedList.Items.Add(dialog.Language.ToString());

                // if multiple items were already selected
                // ensure only the newly added one gets selected now
                u_customisedLanguagesList.ManagedList.SelectedItems.Clear();
                // Selecting the row raises SelectedIndexChanged, which redraws the preview for it.
                newItem.Selected = true;

                u_defaultLangCombo.Items.Add(dialog.Language.ToString());
            }

            UpdateControlStates(u_customisedLanguagesList);
            // Marks the event as dealt with by this form.
            e.Handled = true;
        }

        /// <summary>
        /// Edits the first selected row only. The wizard receives that row's store and the existing
        /// locale keys.
        /// </summary>
        private void u_customisedLanguagesList_Edit(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 0) return;

            // The row is kept: a modal dialog disables this form, and the list clears its selection when disabled.
            ListViewItem selectedItem = e.ManagedList.SelectedItems[0];
            LocaleBase selectedLocale = LocaleFromDisplayName(selectedItem.Text);
            CustomTextStore customText = m_customisations[selectedLocale];
            EditCustomTextWizard dialog = new EditCustomTextWizard(selectedLocale, customText, m_customisations.Keys);
            AddOwnedForm(dialog);
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // check if language name has been changed
                if (selectedLocale != dialog.Language)
                {
                    u_defaultLangCombo.Items.Remove(selectedLocale.ToString());
                    m_customisations.Remove(selectedLocale);
                    selectedLocale = dialog.Language;
                    selectedItem.Text = selectedLocale.ToString();
                    u_defaultLangCombo.Items.Add(selectedLocale.ToString());
                }

                // Stores the edited store under the current (possibly new) locale.
                m_customisations[selectedLocale] = customText;
                // Needed because a renamed row may now sort elsewhere.
                u_customisedLanguagesList.ManagedList.Sort();
            }

            UpdateControlStates(u_customisedLanguagesList);
            e.Handled = true;
        }

        private void u_customisedLanguagesList_Remove(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count == 0) return;

            // remove in two steps so that we can loop through a copy of the selected items without affecting it
            System.Collections.ArrayList copyOfSelectedItems = new System.Collections.ArrayList(e.ManagedList.SelectedItems);
            // The selection is empty after this call, which is why the copy above is taken first.
            u_customisedLanguagesList.RemoveSelectedItems();
            foreach (ListViewItem item in copyOfSelectedItems)
            {
                // Combo entries and map keys are matched through the same row text the removed
                // rows carried.
                u_defaultLangCombo.Items.Remove(item.Text);
                LocaleBase localeToDelete = LocaleFromDisplayName(item.Text);
                m_customisations.Remove(localeToDelete);
            }

            // If the default language was removed, UpdateControlStates picks index 0 when rows
            // remain and the combo reports no selection.
            UpdateControlStates(u_customisedLanguagesList);
            e.Handled = true;
        }

        private void u_customisedLanguagesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The preview text box is enabled only while a row is selected.
            u_customisedText.Enabled = u_customisedLanguagesList.ManagedList.SelectedItems.Count > 0;

            if (u_AreaCombo.SelectedIndex < 0)
            {
                // sometimes this event fires when no area is actually selected
                // eg. when clearing the items in UpdateControlStates
                // that event shouldn't cause a preview
                u_AreaCombo.SelectedIndex = 0;
            }
            else
            {
                PreviewCustomText();
            }
        }

        /// <summary>
        /// Clears the preview, then shows the first selected row's messages for the current area.
        /// Each message adds a heading line ending in ':', then the message value, then a blank
        /// line. The heading is then made bold.
        /// </summary>
        private void PreviewCustomText()
        {
            u_customisedText.Text = String.Empty;

            if (u_customisedLanguagesList.ManagedList.SelectedItems.Count > 0)
            {
                LocaleBase selectedLocale = LocaleFromDisplayName(u_customisedLanguagesList.ManagedList.SelectedItems[0].Text);

                CustomTextStore custTextStore;
                // A row with no store in the map leaves the preview empty.
                if (m_customisations.TryGetValue(selectedLocale, out custTextStore))
                {
                    AreaComboBoxItem selectedArea = (AreaComboBoxItem)u_AreaCombo.SelectedItem;
                    CustomTextStore.CustomisableAreas area = selectedArea.Area;
                    SortedList<CustomTextStore.CustomisableMessages, String> messages = custTextStore.GetCustomisations(area);

                    // When the store has no messages for the area, a single no-customisations text
                    // is shown instead.
                    if (messages != null)
                    {
                        string messageHeader;
                        foreach (KeyValuePair<CustomTextStore.CustomisableMessages, String> message in messages)
                        {
                            messageHeader = m_messagesEnumMap[message.Key] + ":";
                            u_customisedText.AppendText(messageHeader + "\n" + message.Value + "\n\n");
                            // regardless of what preceeds this, checking the message focused
                            // will re-focus the string we want in the preview text
                            u_customisedText.Find(messageHeader);
                            u_customisedText.SelectionFont = new System.Drawing.Font(DefaultFont, System.Drawing.FontStyle.Bold);
                        }
                    }
                    else
                    {
                        u_customisedText.AppendText(Resources.Strings.CustomiseAppearance_NoCustomisations);
                    }
                }
            }
        }

        private void u_AreaCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws the preview for the newly chosen area and the current row.
            PreviewCustomText();
        }
        #endregion
    }

    /// <summary>
    /// Combo item pairing a display name with an area: ToString returns Name so the combo shows
    /// readable text, while PreviewCustomText reads Area.
    /// </summary>
    class AreaComboBoxItem
    {
        public AreaComboBoxItem(string name, CustomTextStore.CustomisableAreas area)
        {
            Name = name;
            Area = area;
        }

        public override string ToString()
        {
            return Name;
        }

        public string Name { get; set; }
        public CustomTextStore.CustomisableAreas Area { get; set; }
    }
}
