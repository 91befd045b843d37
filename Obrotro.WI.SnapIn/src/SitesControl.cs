/*
 * Shows the sites of one type (WI or PNA) in a list on the left and a summary of the selected
 * site's configuration on the right, inside a management console form view. Initialize must run
 * first: it binds the control to its view, subscribes to the snap-in's refresh and selection
 * events, fills the list and selects a site. Selecting a site triggers UpdateWorkPane, which
 * either shows a message or fills the Summary tab and the Secure Client Access pane. The property
 * list is rebuilt only when the farm count or the presence of an authentication-methods row
 * changes; otherwise only its values are rewritten.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;
using Obrotro.WI.SnapIn.WIForms.ManageFarms;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.View;
using Microsoft.ManagementConsole;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// Hosted by a FormViewBase. The snap-in drives it through five events, and the user drives it
    /// through selection, label edits and context-menu gestures on the site list.
    /// </summary>
    internal sealed class SitesControl : UserControl, IFormViewControl
    {
        /// <summary>
        /// Identifies a work-pane tab for the snap-in's SelectTab event; OnSelectTab maps each
        /// value to its TabPage.
        /// </summary>
        public enum Tab
        {
            Summary,
            SecureClientAccess
        }

        private FormViewBase _view = null;
        /// <summary>
        /// Number of farm groups in the property list when it was last built. It starts at -1 so
        /// that the first UpdatePropertyValues call always builds the list, since no real count can
        /// equal -1.
        /// </summary>
        private int _numFarms = -1;
        /// <summary>
        /// Set once in Initialize from the scope node. It decides which sites are listed and
        /// whether the Clients row and the client-deployment group title appear.
        /// </summary>
        private SiteType _siteType;
        /// <summary>
        /// Authentication point in force when the property list was last built.
        /// UpdatePropertyValues compares against it to decide whether the Authentication Methods
        /// row has to be added or removed.
        /// </summary>
        private AuthPoint _authPoint;

        private IContainer components;
        private HeaderControl _resultPaneHeader;
        private TableLayoutPanel _resultPaneLayoutPanel;
        private SplitContainer _mainSplitContainer;
        private ColumnHeader _siteNameColumnHeader;
        private TableLayoutPanel _workPaneLayoutPanel;
        private HeaderControl _workPaneHeader;
        private ImageList _smallImageList;
        private ListViewEx _resultPaneListView;
        private Label _noSelectionLabel;
        private TabControl _workPaneTabControl;
        private TabPage tabPageSummary;
        private ListViewEx _propertyListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private TabPage tabPageSecureClientAccess;
        private SecureAccessPane _secureAccessPane;
        private ColumnHeader _siteUrlColumnHeader;

        /// <summary>
        /// The control stays hidden until Initialize has filled the list and made a selection,
        /// which then makes it visible.
        /// </summary>
        public SitesControl()
        {
            InitializeComponent();

            LayoutHelper.InitializeResultPaneHeader(_resultPaneHeader);
            LayoutHelper.InitializeWorkPaneHeader(_workPaneHeader);

            Visible = false;
            Dock = DockStyle.Fill;

        }

        /// <summary>
        /// This method is invoked by the runtime when the form is being displayed.
        /// Use this method to do any initialization of your control.
        /// </summary>
        /// <param name="view">The result pane view that is hosting this control.</param>
        /// <remarks>Called by the framework.</remarks>
        public void Initialize(FormView view)
        {
            // The view must be stored first, because PopulateListView and UpdateWorkPane reach the
            // snap-in and the selection data through it.
            _view = (FormViewBase)view;

            _resultPaneHeader.HeaderImage = view.SnapIn.SmallImages[view.ScopeNode.ImageIndex];
            _resultPaneHeader.HeaderTitle = view.ScopeNode.DisplayName;

            SitesNode node = view.ScopeNode as SitesNode;
            _siteType = node.SiteType;

            Image imageSiteType = getImageForSiteType(_siteType);
            // The list items get ImageIndex 0 in PopulateListView, and the work-pane header later
            // reads the image at that index from the same image list.
            _resultPaneListView.SmallImageList.Images.Add(imageSiteType);

            // Dispose removes these handlers again when _view is set, so the snap-in stops calling
            // into the control after disposal.
            _view.LocalSnapIn.RefreshSites += OnRefreshSites;
            _view.LocalSnapIn.RefreshActions += OnRefreshActions;
            _view.LocalSnapIn.RefreshSettings += OnRefreshSettings;
            _view.LocalSnapIn.SelectTab += OnSelectTab;
            _view.LocalSnapIn.SelectSite += OnSelectSite;

            PopulateListView();

            // A site URL requested before the view existed is consumed here. It is cleared once
            // matched, so a later Initialize falls back to selecting the first item. The loop does
            // not stop at the first match.
            string siteUrl = node.InitialSelectedSiteUrl;
            bool selected = false;
            if (siteUrl != null)
            {
                foreach (SiteListViewItem item in _resultPaneListView.Items)
                {
                    if (item.Site.LoginURL == siteUrl)
                    {
                        selected = true;
                        item.Selected = true;
                        node.InitialSelectedSiteUrl = null;
                    }
                }
            }

            // Selecting an item raises ItemSelectionChanged, which brings the work pane up to
            // date. With an empty list nothing is selected and the pane keeps the state
            // PopulateListView gave it.
            if (!selected)
            {
                if (_resultPaneListView.Items.Count > 0)
                {
                    _resultPaneListView.Items[0].Selected = true;
                }
            }

            Visible = true;

            // Mono reports a selection made before the list's window exists as an empty one and
            // does not repeat it when the window is made, so the work pane is brought up to date here.
            if (Type.GetType("Mono.Runtime") != null)
            {
                UpdateWorkPane();
            }
        }

        private Image getImageForSiteType(SiteType siteType)
        {
            Image image = null;

            switch (_siteType)
            {
                case SiteType.WI:
                    image = Images.CPSSite;
                    break;
                case SiteType.PNA:
                    image = Images.PNASite;
                    break;
                case SiteType.DAC:
                    image = Images.DACSite;
                    break;
            }
            return image;
        }

        /// <summary>
        /// Called when a new set of Sites is available.
        /// </summary>
        private void OnRefreshSites(object sender, EventArgs e)
        {
            PopulateListView();
        }

        /// <summary>
        /// Called when a new selection of Sites is available.
        /// </summary>
        private void OnRefreshActions(object sender, EventArgs e)
        {
            // The actions pane lists only actions for a single site. With no selection or more
            // than one, the existing items are left as they are.
            ListView.SelectedListViewItemCollection selectedItems = _resultPaneListView.SelectedItems;

            if (selectedItems.Count == 1)
            {
                SiteListViewItem siteItem = (SiteListViewItem)selectedItems[0];
                siteItem.ConfigureActions(_view.SelectionData.ActionsPaneItems);
            }
        }

        /// <summary>
        /// Called when a new configuration (Settings) is available.
        /// </summary>
        private void OnRefreshSettings(object sender, EventArgs e)
        {
            UpdateWorkPane();
        }

        /// <summary>
        /// Called when the Snap-In requests a new Tab is to be selected.
        /// </summary>
        private void OnSelectTab(object sender, SelectTabEventArgs e)
        {
            TabPage tabPage = null;

            // Tab values with no matching page leave the current tab unchanged.
            switch (e.Tab)
            {
                case Tab.Summary:
                    tabPage = tabPageSummary;
                    break;
                case Tab.SecureClientAccess:
                    tabPage = tabPageSecureClientAccess;
                    break;
            }
            if (tabPage != null)
            {
                _workPaneTabControl.SelectedTab = tabPage;
            }

        }

        /// <summary>
        /// Called when the Snap-In requests that a Site should be selected.
        /// </summary>
        private void OnSelectSite(object sender, SelectSiteEventArgs e)
        {
            string siteUrl = e.Url;

            ListView.ListViewItemCollection items = _resultPaneListView.Items;
            foreach (SiteListViewItem item in items)
            {
                // Sites are matched on their login URL. The list is focused before selecting, and
                // the loop stops at the first match. Because MultiSelect is false, the new
                // selection replaces the old one.
                if (siteUrl == item.Site.LoginURL)
                {
                    _resultPaneListView.Focus();
                    item.Selected = true;
                    break;
                }
            }
        }

        public void PopulateListView()
        {
            // The list is rebuilt from the current site collection on every call. This also runs
            // after the snap-in reports new sites, so any previous selection is lost.
            _resultPaneListView.Items.Clear();

            List<ListViewItem> items = new List<ListViewItem>();

            foreach (LocalSite site in WIManagement.GetInstance().Sites)
            {
                ListViewItem siteListItem = null;
                // Only WI and PNA sites get list items. A DAC node therefore
                // always shows an empty list, even though other methods handle DAC.
                if (_siteType == SiteType.WI && site.Type == SiteType.WI)
                {
                    siteListItem = new WISiteListViewItem(_view.LocalSnapIn, site);
                }
                else if (_siteType == SiteType.PNA && site.Type == SiteType.PNA)
                {
                    siteListItem = new PNASiteListViewItem(_view.LocalSnapIn, site);
                }
                if (siteListItem != null)
                {
                    siteListItem.Text = site.CompoundDisplayName;
                    siteListItem.SubItems.Add(site.LoginURL);

                    siteListItem.ImageIndex = 0;

                    items.Add(siteListItem);
                }
            }

            // Orders the items by display text with culture-aware string comparison. For example,
            // "Alpha" sorts before "beta".
            items.Sort(delegate(ListViewItem item1, ListViewItem item2)
            {
                return item1.Text.CompareTo(item2.Text);
            });

            _resultPaneListView.Items.AddRange(items.ToArray());
          
            // After a rebuild no item is selected yet, so this call shows a status message. That
            // is either the no-selection message or, if one applies, the unavailable or error
            // message.
            UpdateWorkPane();
        }

        private void ResultPaneListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateWorkPane();
        }

        /// <summary>
        /// Chooses one outcome in priority order. First come WI not available (inaccessible or not
        /// installed) and a site-manager error; then a selection count other than one, a site with
        /// no configuration, and a shared configuration. Only otherwise are the tabs shown. For a
        /// single selected site whose settings cannot be shown, the selection data and actions are
        /// still set up below, but the tab control stays hidden.
        /// </summary>
        private void UpdateWorkPane()
        {
            SiteListViewItem selectedItem = null;
            bool multipleFarms = false;

            if (!_view.LocalSnapIn.WIAvailable)
            {
                // WI was not found locally
                if (WIManagement.GetInstance().Inaccessible)
                {
                    HideWorkPaneTabControl(Strings.WIForms_SitesControl_WIInaccessibleTitle,
                        Strings.WIForms_SitesControl_WIInaccessibleMessage);
                }
                else
                {
                    HideWorkPaneTabControl(Strings.WIForms_SitesControl_WINotInstalledTitle,
                        Strings.WIForms_SitesControl_WINotInstalledMessage);
                }
            }
            else if (_view.LocalSnapIn.SiteMgrException)
            {
                // There was an exception while reading the WI configuration
                HideWorkPaneTabControl(Strings.WIForms_SitesControl_SiteMgrErrorTitle,
                    Strings.WIForms_SitesControl_SiteMgrErrorMessage);
            }
            else
            {
                // Show the tabbed properties UI
                ListView.SelectedListViewItemCollection selectedItems = _resultPaneListView.SelectedItems;
                if (_resultPaneListView.SelectedItems.Count != 1)
                {
                    HideWorkPaneTabControl(Strings.WIForms_SitesControl_NoSelectionTitle,
                        Strings.WIForms_SitesControl_NoSelectionMessage);
                }
                else
                {
                    selectedItem = (SiteListViewItem)selectedItems[0];
                    if (selectedItem.Site.Configuration == null)
                    {
                        HideWorkPaneTabControl(Strings.WIForms_SitesControl_NoConfigTitle,
                            Strings.WIForms_SitesControl_NoConfigMessage);
                    }
                    else if (selectedItem.Site.IsSharedConfiguration)
                    {
                        HideWorkPaneTabControl(Strings.WIForms_SitesControl_SharedConfigTitle,
                            Strings.WIForms_SitesControl_SharedConfigMessage);
                    }
                    else
                    {
                        multipleFarms = true;
                    }
                }
            }

            // Reached with no selected item for every message case except missing or shared
            // configuration. The selection data was already cleared by HideWorkPaneTabControl.
            if (selectedItem == null)
            {
                return;
            }

            // Groups the name, selection, help topic and action changes into one update of the
            // console's selection data.
            _view.SelectionData.BeginUpdates();

            _view.SelectionData.DisplayName = AbbreviatedSiteName(selectedItem.Text);
            _view.SelectionData.Update(selectedItem, false, null, (WritableSharedData)null);
            _view.SelectionData.HelpTopic = "wi-admin-wrapper-gransden.html";

            selectedItem.ConfigureActions(_view.SelectionData.ActionsPaneItems);

            _view.SelectionData.EndUpdates();

            // This flag is set only in the branch where the site has its own, non-shared
            // configuration, so the panes below can rely on Site.Configuration being present.
            if (multipleFarms)
            {
                _secureAccessPane.UpdateView(selectedItem);
                ShowWorkPaneTabControl(selectedItem);
            }
        }

        /// <summary>
        /// Keeps the last path segment of the name and appends the edit-settings text. For example,
        /// "Farm/Apps/Store/" is trimmed to "Farm/Apps/Store"; the last '/' is at index 9, giving
        /// "Store - " followed by that text. A name with no '/' is used whole.
        /// </summary>
        private string AbbreviatedSiteName(string siteName)
        {
            siteName = siteName.TrimEnd(new char[] { '/' });
            int n = siteName.LastIndexOf("/");
            siteName = (n == -1) ? siteName : siteName.Substring(n + 1);
            siteName = String.Format("{0} - {1}", siteName, Strings.WIForms_SitesControl_EditSettings);
            return siteName;
        }

        /// <summary>
        /// Clears the console's selection data, keeps the result-pane image in the header, and
        /// swaps the tab control for a message label.
        /// </summary>
        private void HideWorkPaneTabControl(string title, string message)
        {
            _view.SelectionData.Clear();

            _workPaneHeader.HeaderImage = _resultPaneHeader.HeaderImage;
            _workPaneHeader.HeaderTitle = title;

            _workPaneTabControl.Visible = false;
            _noSelectionLabel.Text = message;
            _noSelectionLabel.Visible = true;
        }

        /// <summary>
        /// Order matters here: the property values are written before the tab control is made
        /// visible. The Secure Client Access page is present only while remote applications are
        /// enabled for the site.
        /// </summary>
        private void ShowWorkPaneTabControl(SiteListViewItem item)
        {
            _workPaneHeader.HeaderImage = _smallImageList.Images[item.ImageIndex];
            _workPaneHeader.HeaderTitle = item.Text;

            _noSelectionLabel.Visible = false;

            UpdatePropertyValues(item);

            bool remoteAppsEnabled = item.Site.Configuration.ApplicationDeployment.RemoteEnabled;

            if (remoteAppsEnabled && !_workPaneTabControl.TabPages.Contains(tabPageSecureClientAccess))
            {
                // Inserting at index 1 keeps the Secure Client Access page directly after Summary.
                _workPaneTabControl.TabPages.Insert(1, tabPageSecureClientAccess);
            }
            else if (!remoteAppsEnabled && _workPaneTabControl.TabPages.Contains(tabPageSecureClientAccess))
            {
                // Mono's TabControl keeps the index of a removed selected page, which is then out of range.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    _workPaneTabControl.SelectedIndex = 0;
                }
                _workPaneTabControl.TabPages.Remove(tabPageSecureClientAccess);
            }

            _workPaneTabControl.Visible = true;
        }

        /// <summary>
        /// Lays out the property list as one group per farm, then Authentication, then Application
        /// Types. For example, with two farms the groups are 0 and 1 for farms, 2 for
        /// Authentication and 3 for Application Types, and items 0 to 5 hold the farm rows. The
        /// index-based writes in UpdateFarmValues rely on farm rows coming first, three per farm.
        /// </summary>
        private void BuildPropertyNames(AuthenticationConfiguration authConfig, int numFarms)
        {
            _propertyListView.Groups.Clear();
            _propertyListView.Items.Clear();

            List<ListViewGroup> groups = new List<ListViewGroup>();

            // Server Farm group(s)
            int i;
            for (i = 0; i < numFarms; i++)
            {
                // UpdateFarmValues later sets each of these group headers to the matching farm's
                // name.
                groups.Add(new ListViewGroup("<placeholder>", HorizontalAlignment.Left));
            }

            // Authentication group

            string groupName = Strings.WIForms_SitesControl_Group_Authentication;
            groups.Add(new ListViewGroup(groupName, HorizontalAlignment.Left));

            // Application types group

            groupName = (_siteType == SiteType.WI || _siteType == SiteType.DAC) ?
                Strings.WIForms_SitesControl_Group_AppTypesAndClientDeployment : Strings.WIForms_SitesControl_Group_AppTypes;
            groups.Add(new ListViewGroup(groupName, HorizontalAlignment.Left));

            _propertyListView.Groups.AddRange(groups.ToArray());

            int groupIndex = 0;

            string name;

            // Server Farms
            for (int tempCount = 0; tempCount < numFarms; tempCount++)
            {
                name = Strings.WIForms_SitesControl_Prop_XMLServers;
                AddPropertyName(groupIndex, name);

                name = Strings.WIForms_SitesControl_Prop_XMLPort;
                AddPropertyName(groupIndex, name);

                name = Strings.WIForms_SitesControl_Prop_XMLTransport;
                AddPropertyName(groupIndex, name);

                groupIndex++;
            }

            // Authentication

            name = Strings.WIForms_SitesControl_Prop_AuthPoint;
            AddPropertyName(groupIndex, name);

            // This condition must match the one in UpdatePropertyValues and UpdateAuthValues, or
            // the name-based writes would look up a row that was never added.
            if (authConfig.AuthPoint is AuthPointWI || authConfig.AuthPoint is AuthPointAG)
            {
                // Multiple authentication methods are supported when the AuthPoint is WI or AG
                name = Strings.WIForms_SitesControl_Prop_AuthMethods;
                AddPropertyName(groupIndex, name);
            }
            groupIndex++;

            name = Strings.WIForms_SitesControl_Prop_AppTypes;
            AddPropertyName(groupIndex, name);

            // Like the group title above, the Clients row exists only for WI and DAC site types.
            // UpdateAppTypesAndClientDeploymentValues writes it under the same condition.
            if (_siteType == SiteType.WI || _siteType == SiteType.DAC)
            {
                name = Strings.WIForms_SitesControl_Prop_Clients;
                AddPropertyName(groupIndex, name);
            }

            groupIndex++;
        }

        /// <summary>
        /// The display text doubles as the item Name, so UpdatePropertyValue can later find the row
        /// by the same localized string. Every row starts with an empty value column so that
        /// SubItems[1] exists.
        /// </summary>
        private void AddPropertyName(int groupIndex, string name)
        {
            ListViewItem item = new ListViewItem();
            item.Text = name;
            item.Name = name;
            item.SubItems.Add(String.Empty);
            item.Group = _propertyListView.Groups[groupIndex];
            _propertyListView.Items.Add(item);
        }

        /// <summary>
        ///  Show the attribute values for a config item in the Properties box
        /// </summary>
        private void UpdatePropertyValues(SiteListViewItem item)
        {
            // Only WI and PNA configurations are summarized. Any other configuration type leaves
            // the property list as it was.
            Configuration config = item.Site.Configuration;

            WIConfiguration wiConfig = config as WIConfiguration;
            PNAConfiguration pnaConfig = config as PNAConfiguration;

            if (wiConfig == null && pnaConfig == null)
            {
                return;
            }

            AuthenticationConfiguration authConfig = (wiConfig != null) ?
                wiConfig.AuthenticationConfiguration : pnaConfig.AuthenticationConfiguration;

            int count = IEnumerableHelper.Count(config.MPSFarmConfigs);

            bool hadAuthMethods = _authPoint is AuthPointWI || _authPoint is AuthPointAG;
            bool hasAuthMethods = authConfig.AuthPoint is AuthPointWI || authConfig.AuthPoint is AuthPointAG;

            // A full rebuild clears and re-creates the groups and rows. When only values change,
            // the existing rows are reused and just their value column is rewritten.
            if (count != _numFarms || hadAuthMethods != hasAuthMethods)
            {
                _numFarms = count;
                _authPoint = authConfig.AuthPoint;
                BuildPropertyNames(authConfig, count);
            }

            UpdateFarmValues(config);
            UpdateAuthValues(authConfig, item.Site.Type);
            UpdateAppTypesAndClientDeploymentValues(config.ApplicationDeployment);
        }

        /// <summary>
        /// Walks the farms in the same order BuildPropertyNames created their groups. It writes
        /// servers, port and transport to consecutive item indexes, 3 per farm.
        /// </summary>
        private void UpdateFarmValues(Configuration config)
        {
            int valueCount = 0;
            int farmCount = 0;
            foreach (MPSFarmConfig farm in config.MPSFarmConfigs)
            {
                string serverList = "";
                string portList = "";
                string transportList = "";
                // Server addresses are collected as a comma-separated list. The port and transport
                // strings are overwritten on each pass and end up holding the last connection's
                // values, and a farm with no connections shows three empty values.
                foreach (MPSConnectionConfig connConfig in farm.Connections)
                {
                    if (serverList != "")
                    {
                        serverList += ", ";
                    }
                    serverList += connConfig.Address;

                    portList = connConfig.Port.ToString();

                    transportList = WIForms.ManageFarms.XMLTransportType.FromXMLServiceTransport(connConfig.Transport).ToString();
                }

                _propertyListView.Groups[farmCount++].Header = farm.Name;

                UpdatePropertyValue(valueCount++, serverList);
                UpdatePropertyValue(valueCount++, portList);
                UpdatePropertyValue(valueCount++, transportList);
            }
        }

        private void UpdateAuthValues(AuthenticationConfiguration authConfig, SiteType siteType)
        {
            string value = String.Empty;

            // An authentication point of none of these types leaves the value empty.
            if (authConfig.AuthPoint is AuthPointWI)
            {
                value = Strings.WIForms_NewSite_AuthLocation_AtWebInterface;
            }
            else if (authConfig.AuthPoint is AuthPointAG)
            {
                value = Strings.WIForms_NewSite_AuthLocation_AtAccessGateWay;
            }
            else if (authConfig.AuthPoint is AuthPointADFS)
            {
                value = Strings.WIForms_NewSite_AuthLocation_AtADFS_AP;
            }
            else if (authConfig.AuthPoint is AuthPoint3rdParty)
            {
                value = Strings.WIForms_NewSite_AuthLocation_At3rdParty;
            }
            else if (authConfig.AuthPoint is AuthPointWebServer)
            {
                value = Strings.WIForms_NewSite_AuthLocation_AtWebServer;
            }

            string prop = Strings.WIForms_SitesControl_Prop_AuthPoint;
            UpdatePropertyValue(prop, value);

            // Builds the comma-separated list of enabled methods in a fixed order. NDS and UDP
            // explicit logon count as one entry, shown as Prompt on PNA sites. With nothing
            // enabled, the row gets an empty string.
            if (authConfig.AuthPoint is AuthPointWI)
            {
                List<string> enabledAuthMethods = new List<string>();

                if (authConfig.Anonymous.Enabled)
                {
                    enabledAuthMethods.Add(AuthenticationMethod.ToStringForSummary(Strings.ManageAuth_Anonymous, false));
                }
                if (authConfig.ExplicitNDS.Enabled || authConfig.ExplicitUDP.Enabled)
                {
                    string name = (siteType == SiteType.PNA) ? Strings.ManageAuth_Prompt : Strings.ManageAuth_Explicit;
                    enabledAuthMethods.Add(AuthenticationMethod.ToStringForSummary(name, false));
                }
                if (authConfig.SmartCardSingleSignOn.Enabled)
                {
                    enabledAuthMethods.Add(AuthenticationMethod.ToStringForSummary(Strings.ManageAuth_PassthruSmartcard, false));
                }
                if (authConfig.SmartCard.Enabled)
                {
                    enabledAuthMethods.Add(AuthenticationMethod.ToStringForSummary(Strings.ManageAuth_Smartcard, false));
                }
                if (authConfig.SingleSignOn.Enabled)
                {
                    enabledAuthMethods.Add(AuthenticationMethod.ToStringForSummary(Strings.ManageAuth_Passthru, false));
                }
                prop = Strings.WIForms_SitesControl_Prop_AuthMethods;
                UpdatePropertyValue(prop, String.Join(", ", enabledAuthMethods.ToArray()));
            }

            // An access-gateway point has exactly one method, written to the same Authentication
            // Methods row. An unlisted method value leaves the row empty.
            AuthPointAG accessGateway = authConfig.AuthPoint as AuthPointAG;

            if (accessGateway != null)
            {
                // Only one authentication method is supported when the AuthPoint is AG

                string methodStr = String.Empty;
                switch (accessGateway.AuthenticationMethod)
                {
                    case AGAuthenticationMethod.Explicit:
                        methodStr = Strings.AccessGateway_Authentication_Explicit;
                        break;
                    case AGAuthenticationMethod.SmartCard:
                        methodStr = Strings.AccessGateway_Authentication_SmartCard;
                        break;
                    case AGAuthenticationMethod.SmartCardKerberos:
                        methodStr = Strings.AccessGateway_Authentication_SmartCardPassThrough;
                        break;
                }

                UpdatePropertyValue(Strings.WIForms_SitesControl_Prop_AuthMethods, methodStr);
            }
        }

        /// <summary>
        /// Application Types is Dual when both remote and streaming are enabled, and a single type
        /// when only one is. With neither, it is left empty.
        /// </summary>
        private void UpdateAppTypesAndClientDeploymentValues(ApplicationDeploymentConfiguration appDeploymentConfig)
        {
            string appTypeValue = String.Empty;

            if (appDeploymentConfig.RemoteEnabled && appDeploymentConfig.StreamingEnabled)
            {
                appTypeValue = Strings.WIForms_SitesControl_AppType_Dual;
            }
            else if (appDeploymentConfig.RemoteEnabled)
            {
                appTypeValue = Strings.WIForms_SitesControl_AppType_Remote;
            }
            else if (appDeploymentConfig.StreamingEnabled)
            {
                appTypeValue = Strings.WIForms_SitesControl_AppType_Streaming;
            }

            UpdatePropertyValue(Strings.WIForms_SitesControl_Prop_AppTypes, appTypeValue);

            if (_siteType == SiteType.WI || _siteType == SiteType.DAC)
            {
                // Remote clients are checked only when remote applications are enabled. The
                // streaming client is added last when streaming is enabled.
                List<string> enabledClients = new List<string>();
                if (appDeploymentConfig.RemoteEnabled)
                {
                    RemoteClientDeploymentConfiguration clientConfig = appDeploymentConfig.RemoteClientDeploymentConfiguration;

                    if (clientConfig.LocalICAClientConfig.Enabled)
                    {
                        enabledClients.Add(Strings.ClientDeploy_LocalClient);
                    }
                    if (clientConfig.JavaClientConfig.Enabled)
                    {
                        enabledClients.Add(Strings.ClientDeploy_JavaClient);
                    }
                    if (clientConfig.RDPWebClientConfig.Enabled)
                    {
                        enabledClients.Add(Strings.ClientDeploy_RdpClient);
                    }
                }
                if (appDeploymentConfig.StreamingEnabled)
                {
                    enabledClients.Add(Strings.WIForms_ClientDesc_RADEClient);
                }

                UpdatePropertyValue(Strings.WIForms_SitesControl_Prop_Clients, String.Join(", ", enabledClients.ToArray()));
            }

        }

        /// <summary>
        /// Finds the row by the Name set in AddPropertyName. The collection's string indexer
        /// returns null when no row has that name.
        /// </summary>
        private void UpdatePropertyValue(string name, string value)
        {
            ListViewItem item = _propertyListView.Items[name];
            item.SubItems[1].Text = value;
        }

        /// <summary>
        /// Index-based variant used for farm rows, whose names repeat once per farm and so cannot
        /// be looked up by name.
        /// </summary>
        private void UpdatePropertyValue(int index, string value)
        {
            ListViewItem item = _propertyListView.Items[index];
            item.SubItems[1].Text =value;
        }

        private void _resultPaneListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null label means the edit ended without a change, so the site name is left as is.
            if (e.Label == null)
                return;

            // A blank or whitespace-only name is rejected, and cancelling the edit restores the
            // previous text.
            if (!UIStringsHelper.IsTrimmedEmpty(e.Label))
            {
                SiteListViewItem listViewItem = (SiteListViewItem)_resultPaneListView.Items[e.Item];
                listViewItem.Site.CompoundDisplayName = e.Label;
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        private void _resultPaneListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The Delete item is enabled only when the right-click landed on a site. The menu
                // opens at the click point converted to screen coordinates.
                ListViewItem item = _resultPaneListView.GetItemAt(e.X, e.Y);
                bool enableDelete = (item != null);

                Point point = _resultPaneListView.PointToScreen(e.Location);

                _view.ShowContextMenu(point, enableDelete);
            }
        }

        private void _resultPaneListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+F10 is the keyboard form of the context menu. With a selection, it opens just
            // below the first selected item's label with Delete enabled; otherwise it opens at the
            // list's top-left corner with Delete disabled.
            if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.F10)
            {
                if (_resultPaneListView.SelectedItems != null && _resultPaneListView.SelectedItems.Count > 0)
                {
                    ListViewItem item = _resultPaneListView.SelectedItems[0];
                    Rectangle bounds = item.GetBounds(ItemBoundsPortion.Label);
                    Point point = new Point(bounds.Left, bounds.Bottom);

                    Point screenPoint = _resultPaneListView.PointToScreen(point);
                    _view.ShowContextMenu(screenPoint, true);
                }
                else
                {
                    Point point = new Point(0);

                    Point screenPoint = _resultPaneListView.PointToScreen(point);
                    _view.ShowContextMenu(screenPoint, false);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // _view is null if Initialize never ran.
            if (_view != null)
            {
                _view.LocalSnapIn.RefreshSites -= OnRefreshSites;
                _view.LocalSnapIn.RefreshActions -= OnRefreshActions;
                _view.LocalSnapIn.RefreshSettings -= OnRefreshSettings;
                _view.LocalSnapIn.SelectTab -= OnSelectTab;
                _view.LocalSnapIn.SelectSite -= OnSelectSite;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the split layout: the left panel holds the result header and the site list, and
        /// the right panel holds the work header, the message label and the two-tab control. It
        /// also wires the site list's edit, mouse, selection and key handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SitesControl));
            this._resultPaneLayoutPanel = new TableLayoutPanel();
            this._resultPaneHeader = new HeaderControl();
            this._resultPaneListView = new ListViewEx();
            this._siteNameColumnHeader = new ColumnHeader();
            this._siteUrlColumnHeader = new ColumnHeader();
            this._smallImageList = new ImageList(this.components);
            this._mainSplitContainer = new SplitContainer();
            this._workPaneLayoutPanel = new TableLayoutPanel();
            this._workPaneHeader = new HeaderControl();
            this._workPaneTabControl = new TabControl();
            this.tabPageSummary = new TabPage();
            this._propertyListView = new ListViewEx();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.tabPageSecureClientAccess = new TabPage();
            this._secureAccessPane = new SecureAccessPane();
            this._noSelectionLabel = new Label();
            this._resultPaneLayoutPanel.SuspendLayout();
            this._mainSplitContainer.Panel1.SuspendLayout();
            this._mainSplitContainer.Panel2.SuspendLayout();
            this._mainSplitContainer.SuspendLayout();
            this._workPaneLayoutPanel.SuspendLayout();
            this._workPaneTabControl.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            this.tabPageSecureClientAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // _resultPaneLayoutPanel
            // 
            resources.ApplyResources(this._resultPaneLayoutPanel, "_resultPaneLayoutPanel");
            this._resultPaneLayoutPanel.Controls.Add(this._resultPaneHeader, 0, 0);
            this._resultPaneLayoutPanel.Controls.Add(this._resultPaneListView, 0, 1);
            this._resultPaneLayoutPanel.Name = "_resultPaneLayoutPanel";
            // 
            // _resultPaneHeader
            // 
            resources.ApplyResources(this._resultPaneHeader, "_resultPaneHeader");
            this._resultPaneHeader.BackColor = SystemColors.ControlDark;
            this._resultPaneHeader.HeaderImage = null;
            this._resultPaneHeader.HeaderSearchIdleText = "Search";
            this._resultPaneHeader.HeaderTitle = "Header";
            this._resultPaneHeader.IsHeaderAdvancedSearchVisible = false;
            this._resultPaneHeader.IsHeaderSearchVisible = false;
            this._resultPaneHeader.Name = "_resultPaneHeader";
            this._resultPaneHeader.TabStop = false;
            // 
            // _resultPaneListView
            // 
            this._resultPaneListView.Columns.AddRange(new ColumnHeader[] {
                this._siteNameColumnHeader,
                this._siteUrlColumnHeader});
            resources.ApplyResources(this._resultPaneListView, "_resultPaneListView");
            this._resultPaneListView.FullRowSelect = true;
            this._resultPaneListView.HideSelection = false;
            this._resultPaneListView.LabelEdit = true;
            this._resultPaneListView.MultiSelect = false;
            this._resultPaneListView.Name = "_resultPaneListView";
            this._resultPaneListView.SmallImageList = this._smallImageList;
            this._resultPaneListView.UseCompatibleStateImageBehavior = false;
            this._resultPaneListView.View = System.Windows.Forms.View.Details;
            this._resultPaneListView.AfterLabelEdit += new LabelEditEventHandler(this._resultPaneListView_AfterLabelEdit);
            this._resultPaneListView.MouseUp += new MouseEventHandler(this._resultPaneListView_MouseUp);
            this._resultPaneListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.ResultPaneListView_ItemSelectionChanged);
            this._resultPaneListView.KeyDown += new KeyEventHandler(this._resultPaneListView_KeyDown);
            // 
            // _siteNameColumnHeader
            // 
            resources.ApplyResources(this._siteNameColumnHeader, "_siteNameColumnHeader");
            // 
            // _siteUrlColumnHeader
            // 
            resources.ApplyResources(this._siteUrlColumnHeader, "_siteUrlColumnHeader");
            // 
            // _smallImageList
            // 
            this._smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            resources.ApplyResources(this._smallImageList, "_smallImageList");
            this._smallImageList.TransparentColor = Color.Transparent;
            // 
            // _mainSplitContainer
            // 
            resources.ApplyResources(this._mainSplitContainer, "_mainSplitContainer");
            this._mainSplitContainer.Name = "_mainSplitContainer";
            this._mainSplitContainer.Panel1.Controls.Add(this._resultPaneLayoutPanel);
            this._mainSplitContainer.Panel2.Controls.Add(this._workPaneLayoutPanel);
            this._mainSplitContainer.TabStop = false;
            // 
            // _workPaneLayoutPanel
            // 
            resources.ApplyResources(this._workPaneLayoutPanel, "_workPaneLayoutPanel");
            this._workPaneLayoutPanel.Controls.Add(this._workPaneHeader, 0, 0);
            this._workPaneLayoutPanel.Controls.Add(this._workPaneTabControl, 0, 2);
            this._workPaneLayoutPanel.Controls.Add(this._noSelectionLabel, 0, 1);
            this._workPaneLayoutPanel.Name = "_workPaneLayoutPanel";
            // 
            // _workPaneHeader
            // 
            resources.ApplyResources(this._workPaneHeader, "_workPaneHeader");
            this._workPaneHeader.BackColor = SystemColors.ControlDark;
            this._workPaneHeader.HeaderImage = null;
            this._workPaneHeader.HeaderSearchIdleText = "Search";
            this._workPaneHeader.HeaderTitle = "Header";
            this._workPaneHeader.IsHeaderAdvancedSearchVisible = false;
            this._workPaneHeader.IsHeaderSearchVisible = false;
            this._workPaneHeader.Name = "_workPaneHeader";
            this._workPaneHeader.TabStop = false;
            // 
            // _workPaneTabControl
            // 
            this._workPaneTabControl.Controls.Add(this.tabPageSummary);
            this._workPaneTabControl.Controls.Add(this.tabPageSecureClientAccess);
            resources.ApplyResources(this._workPaneTabControl, "_workPaneTabControl");
            this._workPaneTabControl.Name = "_workPaneTabControl";
            this._workPaneTabControl.SelectedIndex = 0;
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this._propertyListView);
            resources.ApplyResources(this.tabPageSummary, "tabPageSummary");
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // _propertyListView
            // 
            this._propertyListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            resources.ApplyResources(this._propertyListView, "_propertyListView");
            this._propertyListView.FullRowSelect = true;
            this._propertyListView.GridLines = true;
            this._propertyListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._propertyListView.HideSelection = false;
            this._propertyListView.MultiSelect = false;
            this._propertyListView.Name = "_propertyListView";
            this._propertyListView.UseCompatibleStateImageBehavior = false;
            this._propertyListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // tabPageSecureClientAccess
            // 
            resources.ApplyResources(this.tabPageSecureClientAccess, "tabPageSecureClientAccess");
            this.tabPageSecureClientAccess.Controls.Add(this._secureAccessPane);
            this.tabPageSecureClientAccess.Name = "tabPageSecureClientAccess";
            this.tabPageSecureClientAccess.UseVisualStyleBackColor = true;
            // 
            // _secureAccessPane
            // 
            this._secureAccessPane.BackColor = SystemColors.Window;
            resources.ApplyResources(this._secureAccessPane, "_secureAccessPane");
            this._secureAccessPane.Name = "_secureAccessPane";
            // 
            // _noSelectionLabel
            // 
            resources.ApplyResources(this._noSelectionLabel, "_noSelectionLabel");
            this._noSelectionLabel.Name = "_noSelectionLabel";
            // 
            // SitesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._mainSplitContainer);
            this.Name = "SitesControl";
            this._resultPaneLayoutPanel.ResumeLayout(false);
            this._resultPaneLayoutPanel.PerformLayout();
            this._mainSplitContainer.Panel1.ResumeLayout(false);
            this._mainSplitContainer.Panel2.ResumeLayout(false);
            this._mainSplitContainer.ResumeLayout(false);
            this._workPaneLayoutPanel.ResumeLayout(false);
            this._workPaneLayoutPanel.PerformLayout();
            this._workPaneTabControl.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            this.tabPageSecureClientAccess.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
