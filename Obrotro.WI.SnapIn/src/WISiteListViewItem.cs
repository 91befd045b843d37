/*
 * Builds the MMC actions pane for a site and handles each action it offers. ConfigureActions reads
 * the site's configuration to decide which actions appear, and each Action_ handler opens a dialog
 * on that configuration, calling ApplyChanges only when the user confirms. Some handlers wrap the
 * configuration in a Transaction and drive checkpoint, commit and rollback around the dialog. The
 * auth-method and app-type handlers also raise an actions refresh, because their edits touch the
 * values ConfigureActions branches on.
 */
using Obrotro.WI.ConfigManagement;
using Microsoft.ManagementConsole;
using System.Diagnostics;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.WIForms.ManageFarms;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance;
using Obrotro.WI.SnapIn.WIForms.ClientProxy;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.WIForms.ErrorLog;
using Obrotro.WI.SnapIn.WIForms.ClientConnection;
using Obrotro.WI.SnapIn.WIForms.WorkspaceCtrl;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy;
using Obrotro.WI.SnapIn.WIForms.AGEURL;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.UI;
using static Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PropertyDialog;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// View client data ListViewItem for WI sites.
    /// </summary>
    internal class WISiteListViewItem : SiteListViewItem
    {     
        /// <summary>
        /// Initializes a new instance of the <see cref="WISiteListViewItem"/>.
        /// <param name="snapIn">The owner snapin of the item.</param>
        /// <param name="site">Represents the configuration of a site.</param>
        /// </summary>
        public WISiteListViewItem(MainSnapIn snapIn, LocalSite site)
            : base(snapIn, site)
        {
        }

        /// <see cref="OutputItem.ConfigureActions"/>
        public override void ConfigureActions(ActionsPaneItemCollection itemCollection)
        {
            // The list is rebuilt from scratch on every call, so clearing first keeps actions from
            // an earlier call from being listed twice.
            itemCollection.Clear();

            // The cast yields null for any configuration that is not a WIConfiguration; such
            // sites, and shared configurations, skip every WI-specific action.
            var configuration = this.Site.Configuration as WIConfiguration;
            // Example: for a shared-configuration site the pane holds only a separator, the
            // maintenance group without the error log, another separator and the preview action.
            bool isWI = configuration != null && !this.Site.IsSharedConfiguration;

            if (isWI)
            {
                var remoteEnabled = configuration.ApplicationDeployment.RemoteEnabled;
                var authPointType = configuration.AuthenticationConfiguration.AuthPoint;
                // Authentication management is offered for the WI auth point and for ADFS, and the
                // handler then picks the dialog to match.
                var showAuthManagment = authPointType is AuthPointWI || AuthPoint.IsADFS(authPointType);

                itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_ManageFarms_Name,
                                                SnapIn.Resources.Strings.Task_WI_ManageFarms_Desc,
                                                Action_ManageFarms));

                if (showAuthManagment)
                {
                    itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_ManageAuth_Name,
                                                    SnapIn.Resources.Strings.Task_WI_ManageAuth_Desc,
                                                    Action_ManageAuthMethods));
                }

                // An AG auth point gets the gateway URL action instead; its handler casts the
                // configuration to WIConfiguration directly.
                if (authPointType is AuthPointAG)
                {
                    itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_AGEURL_Name,
                                                    SnapIn.Resources.Strings.Task_WI_AGEURL_Desc,
                                                    Action_AuthenticationMethod));
                }

                itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_CustomAppearance_Name,
                                                SnapIn.Resources.Strings.Task_WI_CustomAppearance_Desc,
                                                Action_CustomizeAppearance));

                // Remote-enabled deployment gates three actions: secure client access here, and
                // the client proxy and workspace control actions below.
                if (remoteEnabled)
                {
                    itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_SecureAccess_EditProperties_Name,
                                                    SnapIn.Resources.Strings.Task_SecureAccess_EditProperties_Desc,
                                                    Action_SecureClientAccess));
                }

                itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_AppType_Name,
                                                SnapIn.Resources.Strings.Task_WI_AppType_Desc,
                                                Action_AppType));

                itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_ClientDeploy_Name,
                                                SnapIn.Resources.Strings.Task_WI_ClientDeploy_Desc,
                                                Action_ClientDeployment));

                if (remoteEnabled)
                {
                    itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_ClientProxy_Name,
                                                    SnapIn.Resources.Strings.Task_ClientProxy_Desc,
                                                    Action_ClientProxy));
                }

                itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_MCMWI_ClientConnection_Name,
                                                SnapIn.Resources.Strings.Task_MCMWI_ClientConnection_Desc,
                                                Action_ClientConnection));

                if (remoteEnabled)
                {
                    itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_WorkspaceCtrl_Name,
                                                    SnapIn.Resources.Strings.Task_WI_WorkspaceCtrl_Desc,
                                                    Action_WorkspaceControl));
                }
            }
                // This separator is added whether or not the site is WI, so the maintenance group
                // is always set off from what comes before it.
                itemCollection.Add(new ActionSeparator());

            ActionGroup siteMaintenanceActions = CreateSiteMaintenanceActions();
            // The maintenance group is shared with other site types; only WI sites get the
            // diagnostic logging entry appended to it.
            if (isWI)
            {
                siteMaintenanceActions.Items.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_ErrorLog_Name,
                                                                SnapIn.Resources.Strings.Task_WI_ErrorLog_Desc,
                                                                Action_DiagnosticLogging));
            }
            itemCollection.Add(siteMaintenanceActions);

            itemCollection.Add(new ActionSeparator());            
            itemCollection.Add(CreateAction(SnapIn.Resources.Strings.Task_WI_PreviewSite_Name,
                                            SnapIn.Resources.Strings.Task_WI_PreviewSite_Desc,
                                            Action_PreviewSite));
        }

        /// <summary>
        /// Manages farms activated.
        /// </summary>
        private void Action_ManageFarms(object sender, SyncActionEventArgs e)
        {
            // The form is given the configuration itself, not a transaction; ApplyChanges runs
            // only when the dialog returns OK.
            var form = new ManageFarmsForm(Site.CompoundDisplayName, Site.Configuration);
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Manages authentication methods activated.
        /// </summary>
        private void Action_ManageAuthMethods(object sender, SyncActionEventArgs e)
        {
            var configuration = this.Site.Configuration as WIConfiguration;
            // The form receives the transaction rather than the configuration; this method itself
            // neither commits nor rolls it back.
            var transaction = new Transaction<WIConfiguration>(configuration);
            Form form; 
            // ADFS auth points get the ADFS form; every other auth point, including AuthPointWI,
            // gets the general methods form.
            if (AuthPoint.IsADFS(configuration.AuthenticationConfiguration.AuthPoint))
            {
                form = new WIAuthADFSForm(transaction);
            }
            else
            {
                form = new WIAuthMethodsForm(Site.CompoundDisplayName, transaction);
            }
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Customize appearance activated.
        /// </summary>
        private void Action_CustomizeAppearance(object sender, SyncActionEventArgs e)
        {
            var configuration = this.Site.Configuration as WIConfiguration;            
            var transaction = new Transaction<WIConfiguration>(configuration);
            var form = new CustomiseAppearanceForm(Site.CompoundDisplayName, Site.LoginURL, transaction);
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Client proxy activated.
        /// </summary>
        private void Action_ClientProxy(object sender, SyncActionEventArgs e)
        {            
            var form = new ClientProxyForm(Site.CompoundDisplayName, Site.Configuration);
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Client connection activated.
        /// </summary>
        private void Action_ClientConnection(object sender, SyncActionEventArgs e)
        {
            var configuration = this.Site.Configuration as WIConfiguration;
            var configTransaction = new Transaction<WIConfiguration>(configuration);
            // A checkpoint is taken before the pages are built from the transaction, so it
            // precedes every edit those pages make.
            configTransaction.CreateCheckpoint();
            var title = Site.CompoundDisplayName;
            var pages = new WIClientConnectionPageBuilder(configTransaction).BuildPages();
            // Runs on each apply inside the dialog: commit, push changes to the site, then take a
            // new checkpoint, returning the commit result to the dialog.
            CommitDelegate applyHandler = () =>
            {
                bool result = configTransaction.Commit();
                ApplyChanges();
                configTransaction.CreateCheckpoint();
                return result;
            };
            var properties = new ClientConnectionProperties(
                applyHandler,
                pages,
                title);
            // The dialog's own result is ignored; saving happens only through applyHandler while
            // the dialog is open.
            this.LocalSnapIn.Console.ShowDialog(properties);
            // Rollback runs whatever the dialog result, after any commits already made through
            // applyHandler.
            configTransaction.Rollback();
        }

        /// <summary>
        /// Workspace control activated.
        /// </summary>
        private void Action_WorkspaceControl(object sender, SyncActionEventArgs e)
        {
            bool gotoWSCpage = true;
            // Only the AGE access mode asks for confirmation first; in any other mode the
            // workspace control form opens directly.
            if (this.AccessMode == AccessMode.AGE)
            {
                var choice = MessageBoxHelper.YesNoBox(this, SnapIn.Resources.Strings.MessageBox_WorkspaceCtrl_SmartAccessMode_Message);
                // Any answer other than Yes leaves gotoWSCpage false and no form is shown.
                gotoWSCpage = choice == CtxButtons.Yes;
            }
            if (gotoWSCpage)
            {
                var title = Site.CompoundDisplayName;
                var configuration = this.Site.Configuration as WIConfiguration;
                var form = new WorkspaceCtrlForm(title, configuration);
                if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
                {
                    ApplyChanges();
                }
            }
        }

        /// <summary>
        /// Authentication method activated.
        /// </summary>
        private void Action_AuthenticationMethod(object sender, SyncActionEventArgs e)
        {
            var form = new AGEURLForm(Site.CompoundDisplayName,
                                        (WIConfiguration)Site.Configuration,
                                        Site.IISSite,
                                        Site.SitePath);
            // On OK the actions are refreshed too, because ConfigureActions chooses between the
            // auth-management and gateway URL actions by auth point type.
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
                this.LocalSnapIn.RaiseRefreshActions();
            }
        }

        /// <summary>
        /// Diagnostic logging activated.
        /// </summary>
        private void Action_DiagnosticLogging(object sender, SyncActionEventArgs e)
        {
            var configuration = this.Site.Configuration as WIConfiguration;
            // The form receives the logging settings and UI configuration separately rather than
            // the whole WIConfiguration.
            DiagnosticLogging diagnosticLog = configuration.DiagnosticLogging;
            WIUIConfiguration uiConf = configuration.UIConfiguration;

            var form = new WIErrorLogForm(Site.CompoundDisplayName, diagnosticLog, uiConf);
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Application type activated.
        /// </summary>
        private void Action_AppType(object sender, SyncActionEventArgs e)
        {
            // The chooser edits ApplicationDeployment, which holds the RemoteEnabled flag that
            // gates three actions in ConfigureActions, hence the actions refresh after an OK.
            var form = new AppTypeChooser(Site.CompoundDisplayName, Site.Configuration.ApplicationDeployment);
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                ApplyChanges();
                this.LocalSnapIn.RaiseRefreshActions();
            }
        }

        /// <summary>
        /// Client deployment activated.
        /// </summary>
        private void Action_ClientDeployment(object sender, SyncActionEventArgs e)
        {
            var configuration = this.Site.Configuration as WIConfiguration;
            var configTransaction = new Transaction<WIConfiguration>(configuration);
            // The checkpoint precedes the dialog so the Rollback on a non-OK result has a state to
            // return to.
            configTransaction.CreateCheckpoint();
            Form form = null;
            // Example: remote enabled with streaming disabled opens the client selection form;
            // remote enabled with streaming enabled, or remote disabled, opens the deployment
            // property form.
            if (configTransaction.Configuration.ApplicationDeployment.RemoteEnabled
                && (!configTransaction.Configuration.ApplicationDeployment.StreamingEnabled))
            {
                form = new WIClientSelectionForm(Site.CompoundDisplayName, configTransaction.Configuration);
            }
            else
            {
                form = new WIForms.ClientDeploy.Property.WIClientDeployProperty(Site.CompoundDisplayName, configTransaction.Configuration);
            }
            if (this.LocalSnapIn.Console.ShowDialog(form) == DialogResult.OK)
            {
                // Commit comes before ApplyChanges so the site receives the committed settings;
                // its return value is not checked here.
                configTransaction.Commit();
                ApplyChanges();
            }
            else
            {
                // Cancel or any other non-OK result discards the dialog's edits through the
                // transaction, and ApplyChanges is not called.
                configTransaction.Rollback();
            }
        }

        /// <summary>
        /// Performs the preview site action.
        /// </summary>
        private void Action_PreviewSite(object sender, SyncActionEventArgs e)
        {
           // Process.Start hands the login URL to the shell to open; a Win32Exception is caught
           // and ignored, so the action then silently does nothing.
           try
           {
               Process.Start(Site.LoginURL);
           }
           catch (System.ComponentModel.Win32Exception)
           {
               // No browser is registered (for example under Mono without one): nothing opens.
           }
        }
    }
}
