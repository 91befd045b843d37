/*
 * Builds the console actions pane for a PNA site and opens a modal editing dialog for each action
 * it lists. ConfigureActions clears and rebuilds the pane: configuration tasks appear only when
 * the site carries a PNA configuration with a client configuration and is not shared, and some of
 * them also need remote deployment enabled. Each handler casts Site.Configuration to
 * PNAConfiguration, hands the part it edits to a form shown through the console, and then calls
 * ApplyChanges, either when the dialog returns OK or from a callback given to property-page forms.
 * The handlers rely on ConfigureActions offering them only for a valid configuration.
 */
using Microsoft.ManagementConsole;
using System;
using System.Collections.Generic;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms;
using CWF = Obrotro.WI.ConfigModel;
using CM = Obrotro.WI.SnapIn.Forms.Property;
using PPFX = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using PNASessionOptions = Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions;
using PNAAppShortcuts = Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts;
using PNAFeatures = Obrotro.WI.SnapIn.WIForms.PNAServerSettings;
using PNAAppRefresh = Obrotro.WI.SnapIn.WIForms.PNAAppRefresh;
using Errors = Obrotro.WI.SnapIn.WIForms.ErrorLog;
using Deploy = Obrotro.WI.SnapIn.WIForms.ClientDeploy;
using Proxy = Obrotro.WI.SnapIn.WIForms.ClientProxy;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// List view item for PNA sites.
    /// </summary>
    class PNASiteListViewItem : SiteListViewItem
    {
        #region Method: PNASiteListViewItem(snapIn, site)

        /// <summary>
        /// Creates a new instance of "PNASiteListViewItem" for the provided parameters.
        /// </summary>
        /// <param name="snapIn">Parent snap-in owning this list view item.</param>
        /// <param name="site">Site represented by this list view item.</param>
        public PNASiteListViewItem(MainSnapIn snapIn, LocalSite site)
            : base(snapIn, site)
        {
        }

        #endregion

        #region Method: ConfigureActions(itemCollection)

        /// <summary>
        /// Configures actions list.
        /// </summary>
        /// <param name="itemCollection">Action item collection.</param>
        public override void ConfigureActions(ActionsPaneItemCollection itemCollection)
        {
            // clear all actions
            itemCollection.Clear();

            // build site configuration actions
            var config = Site.Configuration as CWF.PNAConfiguration;
            // Computed once and used twice, to gate both the configuration tasks and the
            // diagnostic logging entry; for a shared configuration the pane holds only the
            // separator and the maintenance group.
            bool valid = (config != null) && (config.ClientConfiguration != null) && !Site.IsSharedConfiguration;
            if (valid)
            {
                // Read only when the pane is built, so a later change to remote deployment shows
                // up only after the actions are rebuilt, which is why Action_AppType raises a
                // refresh.
                bool remoteEnabled = config.ApplicationDeployment.RemoteEnabled;

                // build list of configuration commands
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_ManageFarms_Name, Resources.Strings.Task_PNA_ManageFarms_Desc, Action_ManageFarms));
                // Items appear in the pane in the order they are added, so this sequence sets the
                // menu order.
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_ManageAuth_Name, Resources.Strings.Task_PNA_ManageAuth_Desc, Action_ManageAuthMethods));
                // Session options and secure client access are offered only for remote deployment.
                if (remoteEnabled)
                {
                    itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_SessionOptions_Name, Resources.Strings.Task_PNA_SessionOptions_Desc, Action_SessionOptions));
                    itemCollection.Add(CreateAction(Resources.Strings.Task_SecureAccess_EditProperties_Name, Resources.Strings.Task_SecureAccess_EditProperties_Desc, Action_SecureClientAccess));
                }
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_AppShortcuts_Name, Resources.Strings.Task_PNA_AppShortcuts_Desc, Action_AppShortcuts));                
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_ServerSettings_Name, Resources.Strings.Task_PNA_ServerSettings_Desc, Action_ServerSettings));                
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_AppType_Name, Resources.Strings.Task_PNA_AppType_Desc, Action_AppType));
                if (remoteEnabled)
                {
                    // The client proxy task also depends on remote deployment and sits between
                    // application type and refresh.
                    itemCollection.Add(CreateAction(Resources.Strings.Task_ClientProxy_Name, Resources.Strings.Task_ClientProxy_Desc, Action_ClientProxy));
                }
                itemCollection.Add(CreateAction(Resources.Strings.Task_PNA_AppRefresh_Name, Resources.Strings.Task_PNA_AppRefresh_Desc, Action_AppRefresh));
            }

            // build list of site control commands
            itemCollection.Add(new ActionSeparator());
            // The base class supplies the maintenance group; diagnostic logging is appended into
            // that group rather than to the top level.
            var maintActions = CreateSiteMaintenanceActions();
            if (valid)
            {
                // Added only for a valid configuration, because its handler casts the
                // configuration and reads its DiagnosticLogging section.
                maintActions.Items.Add(CreateAction(Resources.Strings.Task_PNA_ErrorLog_Name, Resources.Strings.Task_PNA_ErrorLog_Desc, Action_DiagnosticLogging));
            }
            itemCollection.Add(maintActions);
        }

        #endregion

        #region Action: Action_ManageFarms

        /// <summary>
        /// Handles "Action_ManageFarms" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_ManageFarms(object sender, SyncActionEventArgs e)
        {
            // Receives the uncast site configuration; ApplyChanges runs only when the dialog
            // returns OK.
            var form = new WIForms.ManageFarms.PNAManageFarmsForm(Site.CompoundDisplayName, Site.Configuration);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        #endregion

        #region Action: Action_SessionOptions

        /// <summary>
        /// Handles "Action_SessionOptions" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_SessionOptions(object sender, SyncActionEventArgs e)
        {
            // A direct cast throws InvalidCastException for any other configuration type, so this
            // relies on ConfigureActions having checked the type.
            var config = (PNAConfiguration)Site.Configuration;
            var client = config.ClientConfiguration;
            // All four pages share the same client and site configuration objects, and the list
            // order is the page order.
            IList<BasicPropertyPage> pages = new List<BasicPropertyPage> {
                new PNASessionOptions.DisplayPage(client, config),
                new PNASessionOptions.ColorAndSoundPage(client, config),
                new PNASessionOptions.LocalResourcesPage(client, config),
                new PNASessionOptions.WorkspaceControlPage(client, config),
            };

            // Changes are applied through this callback instead of by checking the dialog result;
            // it always returns true, and the result of ShowDialog below is ignored.
            var form = new PNASessionOptions.PNASessionOptionsForm(Site.CompoundDisplayName, () => {
                ApplyChanges();
                return true;
            }, pages);
            LocalSnapIn.Console.ShowDialog(form);
        }

        #endregion

        #region Action: Action_AppShortcuts

        /// <summary>
        /// Handles "Action_AppShortcuts" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_AppShortcuts(object sender, SyncActionEventArgs e)
        {
            var config = (PNAConfiguration)Site.Configuration;
            var client = config.ClientConfiguration;
            // The integer keys fix the page order, so Values yields start menu, desktop, system
            // tray, then removal; reusing a key would throw ArgumentException.
            var shortcutPages = new SortedList<int, BasicPropertyPage>();
            // One category page is shared by the first three pages; the removal page is built
            // without it.
            var category = new CM.CategoryPage(Resources.Strings.CategoryPages_Shortcuts);
            shortcutPages.Add(1, new PNAAppShortcuts.StartMenuPage(category, client));
            shortcutPages.Add(2, new PNAAppShortcuts.DesktopPage(category, client));
            // The system tray page gets only the tray section of the shortcut display
            // configuration, not the whole client configuration.
            shortcutPages.Add(3, new PNAAppShortcuts.SystemTrayPage(category, client.ShortcutDisplayConfig.SysTrayConfig));
            shortcutPages.Add(4, new PNAAppShortcuts.ShortcutRemovalPage(client.ShortcutRemovalConfig));

            // Uses the same apply-by-callback pattern as the session options form.
            var form = new PNAAppShortcuts.AppShortcutsForm(Site.CompoundDisplayName, () => {
                ApplyChanges();
                return true;
            }, shortcutPages.Values);
            LocalSnapIn.Console.ShowDialog(form);
        }

        #endregion

        #region Action: Action_ServerSettings

        /// <summary>
        /// Handles "Action_ServerSettings" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_ServerSettings(object sender, SyncActionEventArgs e)
        {
            var config = (PNAConfiguration)Site.Configuration;
            var client = config.ClientConfiguration;
            // Unlike most handlers, this form is given both the site configuration and its client
            // configuration.
            var form = new PNAFeatures.ServerSettingsForm(Site.CompoundDisplayName, config, client);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        #endregion

        #region Action: Action_AppType

        /// <summary>
        /// Handles "Action_AppType" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_AppType(object sender, SyncActionEventArgs e)
        {
            var config = (PNAConfiguration)Site.Configuration;
            // Only the application deployment section is passed; it is the same object whose
            // RemoteEnabled flag ConfigureActions reads.
            var form = new Deploy.AppTypeChooser(Site.CompoundDisplayName, config.ApplicationDeployment);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
                // Rebuilds the actions pane after saving so that the remote-only tasks follow the
                // deployment chosen here.
                LocalSnapIn.RaiseRefreshActions();
            }
        }

        #endregion

        #region Action: Action_ManageAuthMethods

        /// <summary>
        /// Handles "Action_ManageAuthMethods" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_ManageAuthMethods(object sender, SyncActionEventArgs e)
        {
            var site = (PNAConfiguration)Site.Configuration;
            var client = site.ClientConfiguration;
            // The form works on a transaction wrapping both the site and client configuration
            // instead of on them directly; ApplyChanges still runs only on OK.
            IPNATransaction transaction = new PNATransaction(site, client);
            var form = new WIForms.ManageAuth.PNAAuthMethodsForm(Site.CompoundDisplayName, transaction);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        #endregion

        #region Action: Action_ClientProxy

        /// <summary>
        /// Handles "Action_ClientProxy" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_ClientProxy(object sender, SyncActionEventArgs e)
        {
            var site = (PNAConfiguration)Site.Configuration;
            // The proxy form receives the whole PNA configuration.
            var form = new Proxy.ClientProxyForm(Site.CompoundDisplayName, site);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        #endregion

        #region Action: Action_DiagnosticLogging

        /// <summary>
        /// Handles "Action_DiagnosticLogging" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_DiagnosticLogging(object sender, SyncActionEventArgs e)
        {
            var site = (PNAConfiguration)Site.Configuration;
            // Only the diagnostic logging section is passed to the form.
            var form = new Errors.ErrorLogForm(Site.CompoundDisplayName, site.DiagnosticLogging);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }        
        }

        #endregion

        #region Action: Action_AppRefresh

        /// <summary>
        /// Handles "Action_AppRefresh" action.
        /// </summary>
        /// <param name="sender">Action owner.</param>
        /// <param name="e">Action arguments.</param>
        private void Action_AppRefresh(object sender, SyncActionEventArgs e)
        {
            var config = (PNAConfiguration)Site.Configuration;
            var client = config.ClientConfiguration;
            // The refresh form edits only the client configuration; changes are saved when the
            // dialog returns OK.
            var form = new PNAAppRefresh.AppRefreshForm(Site.CompoundDisplayName, client);
            if (LocalSnapIn.Console.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                ApplyChanges();
            }        
        }

        #endregion
    }
}
