/*
 * Base class for a list row that stands for one local site and supplies the actions the user can
 * run on it. Subclasses decide which actions reach the pane through ConfigureActions, building
 * them with CreateAction and CreateSiteMaintenanceActions. The action handlers open wizards, forms
 * or yes/no boxes through the snap-in's console. Afterwards they raise the snap-in's refresh
 * events so other views reload. ApplyChanges saves the site's configuration and raises the
 * settings refresh only when the save succeeds. The item is also an IShowDialogHost that forwards
 * dialogs to the console, and it is passed as the owner to the message box helper.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard;
using Obrotro.WI.SnapIn.WIForms.LocalSiteTasks;

namespace Obrotro.WI.SnapIn
{
    public abstract class SiteListViewItem : ListViewItem, Util.IShowDialogHost
    {
        private MainSnapIn _snapIn;
        /// <summary>
        /// ApplyChanges returns false when this is null. The action handlers and AccessMode use it
        /// without that check.
        /// </summary>
        private LocalSite _site;

        #region Constructors

        public SiteListViewItem(
            MainSnapIn snapIn,
            LocalSite site)
        {
            this._snapIn = snapIn;
            this._site = site;
        }

        #endregion

        #region Methods

        public MainSnapIn LocalSnapIn
        {
            get { return this._snapIn; }
        }

        /// <summary>
        /// The setter lets a row point at another site object without being recreated.
        /// </summary>
        public LocalSite Site
        {
            get { return this._site; }
            set
            {
                this._site = value;
            }
        }

        /// <summary>
        /// Subclasses fill the given collection with the actions for their site type.
        /// </summary>
        public abstract void ConfigureActions(
            ActionsPaneItemCollection itemCollection);

        /// <summary>
        /// Default method for creating a synchronous action with a callback that
        /// does not specify a helptopic.
        /// </summary>
        /// <param name="name">The name of the action.</param>
        /// <param name="description">The description of the action.</param>
        /// <param name="callback">The method to call when the action is executed</param>
        protected SyncAction CreateAction(
            string name,
            string description,
            SyncAction.SyncActionEventHandler callback)
        {
            SyncAction action = new SyncAction(
                name,
                description,
                -1,
                callback);

            action.Triggered += callback;
            return action;
        }

        /// <summary>
        /// Saves all configuration changes of the site.
        /// </summary>
        protected bool ApplyChanges()
        {
            // With no site there is nothing to save, so no refresh is raised either.
            if (this._site == null)
            {
                return false;
            }

            // Any exception from the save becomes an error box and a false result, so callers only
            // see a bool.
            try
            {
                this._site.SaveAllConfigurations();
            }
            catch (Exception)
            {
                // Show a generic message if there's an exception.
                Util.MessageBoxHelper.ErrorBox(
                    this,
                    Resources.Strings.MessageBox_FailedToSaveLocalConfig_Message);

                return false;
            }

            // Runs only after a successful save.
            LocalSnapIn.RaiseRefreshSettings();

            return true;
        }

        protected AccessMode AccessMode
        {
            get
            {
                // Direct is the default. ADFS is checked last, so it wins even when the auth
                // point is a gateway.
                AccessMode accessMode = AccessMode.Direct;

                // The two checks read different properties: the configuration's auth point here
                // and the site's auth point below. For example, a gateway auth point that is also
                // ADFS yields ADFS, a gateway that is not ADFS yields AGE, and neither yields
                // Direct.
                if (Site.Configuration.AuthenticationConfiguration.AuthPoint is AuthPointAG)
                {
                    accessMode = AccessMode.AGE;
                }

                if (AuthPoint.IsADFS(Site.AuthPoint))
                {
                    accessMode = Obrotro.WI.SnapIn.AccessMode.ADFS;
                }

                return accessMode;
            }
        }
        #endregion

        #region Actions
        #region Site-Related Tasks

        internal void Action_SecureClientAccess(object sender, SyncActionEventArgs e)
        {
            Configuration configObject = this.Site.Configuration;
            ITransaction<Configuration> configTransaction = new Transaction<Configuration>(configObject);
            // A checkpoint is taken before the wizard opens, and the same transaction is passed to
            // the wizard.
            configTransaction.CreateCheckpoint();

            SecureClientAccessWizard wizard =
                new SecureClientAccessWizard(this.Site.CompoundDisplayName, configTransaction, delegate
                {
                    // On each apply, the callback commits, saves the site, takes a fresh
                    // checkpoint and moves the sites view to the secure access tab. The result
                    // comes from Commit; the result of ApplyChanges is not used.
                    bool applied = configTransaction.Commit();
                    this.ApplyChanges();
                    configTransaction.CreateCheckpoint();
                    this.LocalSnapIn.RaiseSelectTab(SitesControl.Tab.SecureClientAccess);
                    return applied;
                });

            this.LocalSnapIn.Console.ShowDialog(wizard);

            // Runs once the dialog has closed, whatever the result.
            configTransaction.Rollback();
        }

        protected void Action_ManageIISHosting(object sender, SyncActionEventArgs e)
        {
            ManageIISHostingForm form = 
                new ManageIISHostingForm(this.LocalSnapIn.Console, this.Site);
            
            // Only an OK result raises the site refresh.
            if(form.DialogResult == DialogResult.OK)
            {
                this.LocalSnapIn.RaiseRefreshSites();
            }
        }

        protected void Action_RepairSite(object sender, SyncActionEventArgs e)
        {
            // Yes/No dialog shows if user really really wants to do this.
            Forms.CtxButtons result = Util.MessageBoxHelper.YesNoBox(
                this,
                Resources.Strings.MessageBox_LocalSiteTask_RepairSite_Message,
                Site.CompoundDisplayName);

            // Repair runs only on Yes; any other answer leaves the site untouched and raises no
            // refresh.
            if (result == Forms.CtxButtons.Yes)
            {
                RepairForm form =
                    new RepairForm(this.LocalSnapIn.Console, this.Site);

                form.DisplayProgressDialog();

                // The refresh runs after the progress dialog returns, so the lists reload the
                // repaired site.
                this.LocalSnapIn.RaiseRefreshSites();
            }
        }

        protected void Action_RemoveSite(object sender, SyncActionEventArgs e)
        {
            Forms.CtxButtons result = Util.MessageBoxHelper.YesNoBox(
                this,
                Resources.Strings.MessageBox_LocalSiteTask_RemoveSite_Message,
                Site.CompoundDisplayName);

            // Removal runs only on Yes.
            if (result == Forms.CtxButtons.Yes)
            {
                RemoveForm form =
                    new RemoveForm(this.LocalSnapIn.Console, this.Site);

                form.DisplayProgressDialog();

                // Reloads the site lists after the progress dialog returns, so views showing sites
                // reload them after the removal.
                this.LocalSnapIn.RaiseRefreshSites();
            }
        }

        protected ActionGroup CreateSiteMaintenanceActions()
        {
            string name = Resources.Strings.TaskSubMenu_LocalSiteTasks_Name;

            // Groups the three maintenance actions under one submenu, with an empty description.
            ActionGroup offlineAppGroup = new ActionGroup(name, "")
            {
                Items =
                {
                    CreateAction(
                        Resources.Strings.Task_ManageIISHosting_Name,
                        Resources.Strings.Task_ManageIISHosting_Desc,
                        Action_ManageIISHosting),

                    CreateAction(
                        Resources.Strings.Task_RepairSite_Name,
                        Resources.Strings.Task_RepairSite_Desc,
                        Action_RepairSite),

                    CreateAction(
                        Resources.Strings.Task_Remove_Name,
                        Resources.Strings.Task_Remove_Desc,
                        Action_RemoveSite)
                }
            };
            
            return offlineAppGroup;
        }
        #endregion
        #endregion

        #region IShowDialogHost Members

        public void Show(Form form)
        {
            LocalSnapIn.Console.Show(form);
        }

        /// <summary>
        /// defaultResult is not used; the console's result is returned as given.
        /// </summary>
        public DialogResult ShowDialog(Form form, DialogResult defaultResult)
        {
            return LocalSnapIn.Console.ShowDialog(form);
        }

        public DialogResult ShowDialog(CommonDialog commonDialog)
        {
            // Common dialogs are passed to the console too, so every dialog shown through this
            // host goes through the MMC console.
            return LocalSnapIn.Console.ShowDialog(commonDialog);
        }

        #endregion
    }
}
