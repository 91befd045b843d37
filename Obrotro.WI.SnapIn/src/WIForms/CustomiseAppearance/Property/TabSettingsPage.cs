/*
 * Lets the user pick a single-tab or multi-tab layout and reorder the standard tabs, as a property
 * page over a configuration transaction. The constructor loads the layout into the radio buttons
 * and the stored tab order into a managed list, one item per tab, each tagged with its StandardTab
 * value. Moving an item up or down, or switching radio button, goes through PageDataChanged. That
 * handler keeps the list enabled only while the multi-tab button is checked. UpdateConfiguration
 * writes the layout from the radio buttons and rebuilds the tab order from the list's current item
 * order.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    public class TabSettingsPage : Obrotro.WI.SnapIn.WIForms.BasicPropertyPage
    {
        private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.TABSETTINGSPAGE";

        private ITransaction m_configTransaction;

        private TabLayout m_tabLayout;

        private System.Windows.Forms.FlowLayoutPanel u_descriptionPanel;
        private System.Windows.Forms.FlowLayoutPanel u_radioPanel;
        private System.Windows.Forms.RadioButton u_singleRB;
        private System.Windows.Forms.RadioButton u_multiRB;
        private System.Windows.Forms.Panel u_detailsPanel;
        private Forms.Controls.ManagedList.AERUDManagedListView u_aerudManagedList;
        private Forms.Controls.TLabel tLabel1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The setter refreshes the control state only when the value actually changes.
        /// </summary>
        private TabLayout TabLayout
        {
            get { return m_tabLayout; }
            set
            {
                if (m_tabLayout != value)
                {
                    m_tabLayout = value;
                    UpdateControlsState();
                }
            }
        }

        private UIConfiguration UIConfig
        {
            get
            {
                UIConfiguration uiConfig = ((WIConfiguration)(object)m_configTransaction.Configuration).UIConfiguration;
                return uiConfig;
            }
        }
        public TabSettingsPage()
        {
            InitializeComponent();
        }

        public TabSettingsPage(ITransaction configTransaction) : base( c_PageID )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Stored before PopulateData, which reads it through UIConfig.
            m_configTransaction = configTransaction;

            // Runs after InitializeComponent so the list and its title already exist.
            MaintainAccessibility();
            PopulateData();
        }

        private void MaintainAccessibility()
        {
			u_aerudManagedList.ManagedList.AccessibleName = Util.UIStringsHelper.TrimAccessibleName(u_aerudManagedList.ListTitle);
        }

        private void PopulateData()
        {
            Obrotro.WI.ConfigModel.UI.WIUIConfiguration wiUiConfig = (Obrotro.WI.ConfigModel.UI.WIUIConfiguration) UIConfig;
            TabLayout = wiUiConfig.TabLayout;

            IList<StandardTab> list = wiUiConfig.TabOrder;

            // A layout that is neither StandardSingle nor StandardMulti leaves both buttons
            // unchecked; UpdateConfiguration would then write StandardMulti, since it only tests
            // the single-tab button.
            u_singleRB.Checked = (TabLayout == TabLayout.StandardSingle);
            u_multiRB.Checked = (TabLayout == TabLayout.StandardMulti);

            // Cleared first so a reload does not append duplicates; items are added in stored
            // order, and that order is what GetTabOrderFromList later reads back.
            u_aerudManagedList.ManagedList.Items.Clear();
            foreach (StandardTab tab in list)
            {
                u_aerudManagedList.ManagedList.Items.Add(CreateLvItem(tab));
            }
        }

        private static ListViewItem CreateLvItem(StandardTab tab)
        {
            string tabName = GetTabName(tab);
            ListViewItem item = new ListViewItem(tabName);

            // The name appears as the item text and again as a second sub-item; the Tag holds the
            // enum value used to rebuild the order.
            item.Text = tabName;
            item.SubItems.Add(tabName);
            item.Tag = tab;

            return item;
        }


        private static string GetTabName(StandardTab tab)
        {
            switch (tab)
            {
                case StandardTab.AllResources:
                    return Strings.CustomiseAppearance_TabAllResources;
                case StandardTab.Applications:
                    return Strings.CustomiseAppearance_TabApps;
                case StandardTab.Desktops:
                    return Strings.CustomiseAppearance_TabDesktops;
                case StandardTab.Content:
                    return Strings.CustomiseAppearance_TabContent;
                default:
                    // Any tab value without a case here throws, so a stored tab order containing
                    // one makes PopulateData, and with it the constructor, fail.
                    throw new InvalidEnumArgumentException("No localization key for this tab type.");
            }
        }

        private void UpdateControlsState()
        {
            // Reads the radio button rather than m_tabLayout, so the list follows what is shown:
            // checking the multi-tab button enables reordering, checking single-tab disables it.
            if (u_multiRB.Checked)
            {
                u_aerudManagedList.Enabled = true;
            }
            else
            {
                u_aerudManagedList.Enabled = false;
            }
        }


        protected override void UpdateConfiguration()
        {
            Obrotro.WI.ConfigModel.UI.WIUIConfiguration wiUiConfig = (Obrotro.WI.ConfigModel.UI.WIUIConfiguration) UIConfig;

            // Any state where the single-tab button is not checked is saved as StandardMulti.
            wiUiConfig.TabLayout = u_singleRB.Checked ? TabLayout.StandardSingle : TabLayout.StandardMulti;
            wiUiConfig.TabOrder = GetTabOrderFromList();
        }

        private IList<StandardTab> GetTabOrderFromList()
        {
            // 3 is only the starting capacity; the list grows if more items are present.
            IList<StandardTab> result = new List<StandardTab>(3);
            foreach (ListViewItem item in u_aerudManagedList.ManagedList.Items)
            {
                // Every item was created by CreateLvItem, so its Tag is a StandardTab.
                result.Add((StandardTab)item.Tag);
            }
            return result;
        }


        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // The base page is notified before the list's enabled state is refreshed.
            base.PageDataChanged (sender, e);
            UpdateControlsState();
        }


        public void TabOrderChanged(object sender, ItemManagementEventArgs e)
        {
            // Wired to the list's MoveUp and MoveDown events; the move details in e are not used,
            // since the new order is read from the list when the configuration is updated.
            PageDataChanged(sender, new System.EventArgs());
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabSettingsPage));
            this.u_descriptionPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_radioPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_singleRB = new System.Windows.Forms.RadioButton();
            this.u_multiRB = new System.Windows.Forms.RadioButton();
            this.u_detailsPanel = new System.Windows.Forms.Panel();
            this.u_aerudManagedList = new Forms.Controls.ManagedList.AERUDManagedListView();
            this.tLabel1 = new Forms.Controls.TLabel();
            this.u_descriptionPanel.SuspendLayout();
            this.u_radioPanel.SuspendLayout();
            this.u_detailsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_descriptionPanel
            // 
            resources.ApplyResources(this.u_descriptionPanel, "u_descriptionPanel");
            this.u_descriptionPanel.Controls.Add(this.tLabel1);
            this.u_descriptionPanel.Name = "u_descriptionPanel";
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.Multiline = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UntruncatedToolTipText = null;
            // 
            // u_radioPanel
            // 
            resources.ApplyResources(this.u_radioPanel, "u_radioPanel");
            this.u_radioPanel.Controls.Add(this.u_singleRB);
            this.u_radioPanel.Controls.Add(this.u_multiRB);
            this.u_radioPanel.Name = "u_radioPanel";
            // 
            // u_singleRB
            // 
            resources.ApplyResources(this.u_singleRB, "u_singleRB");
            this.u_radioPanel.SetFlowBreak(this.u_singleRB, true);
            this.u_singleRB.Name = "u_singleRB";
            this.u_singleRB.TabStop = true;
            this.u_singleRB.UseVisualStyleBackColor = true;
            this.u_singleRB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_multiRB
            // 
            resources.ApplyResources(this.u_multiRB, "u_multiRB");
            this.u_radioPanel.SetFlowBreak(this.u_multiRB, true);
            this.u_multiRB.Name = "u_multiRB";
            this.u_multiRB.TabStop = true;
            this.u_multiRB.UseVisualStyleBackColor = true;
            this.u_multiRB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_detailsPanel
            // 
            this.u_detailsPanel.Controls.Add(this.u_aerudManagedList);
            resources.ApplyResources(this.u_detailsPanel, "u_detailsPanel");
            this.u_detailsPanel.Name = "u_detailsPanel";
            // 
            // u_aerudManagedList
            // 
            resources.ApplyResources(this.u_aerudManagedList, "u_aerudManagedList");
            this.u_aerudManagedList.Name = "u_aerudManagedList";
            this.u_aerudManagedList.ShowAddEditRemove = false;
            this.u_aerudManagedList.ShowUpDown = true;
            this.u_aerudManagedList.MoveDown += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.TabOrderChanged);
            this.u_aerudManagedList.MoveUp += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.TabOrderChanged);
            // 
            // TabSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_detailsPanel);
            this.Controls.Add(this.u_radioPanel);
            this.Controls.Add(this.u_descriptionPanel);
            this.Name = "TabSettingsPage";
            this.u_descriptionPanel.ResumeLayout(false);
            this.u_radioPanel.ResumeLayout(false);
            this.u_radioPanel.PerformLayout();
            this.u_detailsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
