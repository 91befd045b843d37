/*
 * Lists the locally managed sites in an MMC form view, grouped by site type, and lets the user
 * jump from a site to its scope node. The MMC calls Initialize, which keeps the view, subscribes
 * to the snap-in's RefreshSites event and fills the list. Each later RefreshSites event rebuilds
 * the list the same way. Selecting one row puts a visit-site action in the view's selection data.
 * That action, or a double-click, goes through SelectSite, which hands the row's URL to the
 * matching sites node, selects that node and raises the snap-in's select-site event. Dispose
 * removes the RefreshSites subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.ManagementConsole;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn
{
    [UITests.Support.UITestsIgnoreClassAttribute(UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreClassAttribute(UITests.Support.IgnoreCategory.TabOrder)]
    public partial class OverviewControl : UserControl, IFormViewControl
    {
        /// <summary>
        /// Set only in Initialize. The selection and double-click handlers use it directly, so they
        /// expect Initialize to have run first.
        /// </summary>
        FormViewBase _view;

        #region Constructor

        public OverviewControl()
        {
            InitializeComponent();
            
            // The image order is fixed: PopulateListView uses index 0 for application sites and
            // index 2 for services sites.
            listView1.SmallImageList = new ImageList();
            listView1.SmallImageList.Images.Add(Resources.Images.CPSSite);
            // This image is added so that the services image lands at index 2; PopulateListView
            // never uses index 1.
            listView1.SmallImageList.Images.Add(Resources.Images.DACSite);
            listView1.SmallImageList.Images.Add(Resources.Images.PNASite);

            // Fills the host area given by the MMC form view.
            Dock = DockStyle.Fill;
        }

        #endregion

        #region IFormViewControl Members

        /// <summary>
        /// Called by the MMC to initialize an embedded UI management form
        /// </summary>
        public void Initialize(FormView view)
        {
            // OverviewNode registers FormViewBase as the view type for this control, so the cast
            // holds for views created by that node.
            _view = (FormViewBase)view;
            // The subscription lasts until Dispose removes it; without that, the snap-in would
            // keep calling back into a disposed control.
            _view.LocalSnapIn.RefreshSites += new EventHandler(OnRefreshSites);

            PopulateListView();
        }

        /// <summary>
        /// Rebuilds the list from scratch. Application sites are listed first and services
        /// sites second, and each set is sorted by display name. Sites of any other type are not
        /// listed.
        /// </summary>
        private void PopulateListView()
        {
            // Clearing first makes every refresh a full rebuild, so a refresh never appends
            // duplicate rows.
            listView1.Items.Clear();

            List<ListViewItem> appSites = new List<ListViewItem>();
            List<ListViewItem> desktopSites = new List<ListViewItem>();

            foreach (LocalSite site in WIManagement.GetInstance().Sites)
            {
                // These defaults are overwritten by both listed cases; every other type leaves the
                // loop before they are read.
                int imageIdx = 0;
                ListViewGroup group = null;
                List<ListViewItem> appItemCollection = null;

                // Group indexes follow the designer's group order. Group 0 holds application sites
                // and group 2 holds services sites.
                switch (site.Type)
                {
                    case ConfigModel.SiteType.WI:
                        imageIdx = 0;
                        group = listView1.Groups[0];
                        appItemCollection = appSites;
                        break;
                    case ConfigModel.SiteType.PNA:
                        imageIdx = 2;
                        group = listView1.Groups[2];
                        appItemCollection = desktopSites;
                        break;
                    default:
                        // Skips this site only; the loop carries on with the next one.
                        continue;
                }

                // A missing date leaves its cell blank.
                string created = "";
                string modified = "";

                DateTime? creationDateNull = site.CreationDate;
                DateTime? modifiedDateNull = site.ModificationDate;

                if (creationDateNull.HasValue)
                {
                    DateTime creationDate = creationDateNull.Value;

                    // Uses the current culture's short date pattern.
                    created = creationDate.ToShortDateString();
                }

                if (modifiedDateNull.HasValue)
                {
                    DateTime modifiedDate = modifiedDateNull.Value;

                    modified = modifiedDate.ToShortDateString();
                }

                // The cell order must match the designer's columns (name, URL, created, modified);
                // both handlers read SubItems[1] as the URL.
                ListViewItem item = new ListViewItem(new string[] { 
                    site.CompoundDisplayName,
                    site.LoginURL,
                    created,
                    modified }, 
                    imageIdx, 
                    group);

                // The handlers cast Tag back to LocalSite to find the site's node.
                item.Tag = site;
                appItemCollection.Add(item);
            }

            // Sorts on Text, the first cell (the display name), so rows named Beta and Alpha end
            // up with Alpha first.
            appSites.Sort(delegate(ListViewItem item1, ListViewItem item2)
            {
                return item1.Text.CompareTo(item2.Text);
            });

            desktopSites.Sort(delegate(ListViewItem item1, ListViewItem item2)
            {
                return item1.Text.CompareTo(item2.Text);
            });

            // Application rows are added before services rows. The group set on each item decides
            // its section, and the sort decides the order inside that section.
            listView1.Items.AddRange(appSites.ToArray());
            listView1.Items.AddRange(desktopSites.ToArray());
        }

        /// <summary>
        /// Raised through the snap-in, for example by OverviewNode.OnRefresh when the user chooses
        /// Refresh.
        /// </summary>
        void OnRefreshSites(object sender, EventArgs e)
        {
            PopulateListView();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marks the link as visited so it draws in the visited colour.
            linkLabel1.Links[0].Visited = true;

            try
            {
                // Asks the shell to open the address with its default handler. Only a
                // Win32Exception is swallowed; any other exception propagates.
                System.Diagnostics.Process.Start("http://support.vendor.example/");
            }
            catch (Win32Exception)
            {
                // No browser is registered (for example under Mono without one): nothing opens.
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = listView1.SelectedItems;

            // Only change the action pane if exactly one site is selected.
            if (selectedItems.Count != 1)
            {
                // Zero or several selected rows leave the pane without the previous site's action.
                _view.SelectionData.Clear();
                return;
            }

            ListViewItem item = selectedItems[0];
            string displayName = item.Text;
            // Column 1 holds the login URL written by PopulateListView.
            string url = item.SubItems[1].Text;

            // The changes up to EndUpdates are made as one batch.
            _view.SelectionData.BeginUpdates();
            _view.SelectionData.DisplayName = displayName;
            _view.SelectionData.Update(item, false, null, null);
            _view.SelectionData.HelpTopic = "wi-admin-wrapper-gransden.html";


            LocalSite site = (LocalSite)item.Tag;
            // The node is looked up by site type, so application and services sites each open
            // under their own sites node.
            SitesNode node = this._view.LocalSnapIn.GetSitesNode(site.Type);

            // Visit site action
            SyncAction visitSiteAction = new SyncAction(Strings.Task_VisitSite_Name,
                Strings.Task_VisitSite_Desc, -1);
            // The delegate captures this node and URL, so the action targets the site that was
            // selected when the action was built, even if the list is rebuilt later.
            visitSiteAction.Triggered += delegate(object sender1, SyncActionEventArgs e1)
            {
                SelectSite(node, url);
            };

            // Add the actions
            ActionsPaneItemCollection col = _view.SelectionData.ActionsPaneItems;
            // Clearing before adding leaves exactly one action in the pane.
            col.Clear();
            col.Add(visitSiteAction);

            _view.SelectionData.EndUpdates();
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = listView1.SelectedItems;

            // Only act if exactly one site is selected.
            if (selectedItems.Count != 1)
                return;

            ListViewItem item = selectedItems[0];
            string url = item.SubItems[1].Text;
            LocalSite site = (LocalSite)item.Tag;
            // Same lookup as the selection path, so a double-click and the visit action end at the
            // same node.
            SitesNode node = this._view.LocalSnapIn.GetSitesNode(site.Type);
            SelectSite(node, url);
        }

        private void SelectSite(SitesNode node, string url)
        {
            // The URL is stored on the node before the node is selected, and the select-site event
            // is raised last with the same URL.
            node.InitialSelectedSiteUrl = url;
            this._view.SelectScopeNode(node);
            this._view.LocalSnapIn.RaiseSelectSite(url);
        }

        #endregion
    }
}
