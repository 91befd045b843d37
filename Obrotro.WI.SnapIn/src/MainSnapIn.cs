/*
 * The MMC snap-in entry point. It builds a scope tree with an overview root and one site-list
 * child each for SiteType.WI and SiteType.PNA, attaching new-site and help actions to every node.
 * It also serves as an event hub through which views are told to refresh sites, actions or
 * settings, or to select a tab or site. WIAvailable must be set before any node is configured,
 * because ConfigureNode offers the new-site action only when a site manager exists. Creating a
 * site runs the new-site wizard and, if requested, a guided configuration wizard, then rescans
 * sites.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Resources;
using Microsoft.ManagementConsole;
using Obrotro.WI.SnapIn.WIForms.GuidedConfiguration;
using Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.WIForms.Controls;
using System.Diagnostics;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// The GUID is the snap-in's identity in MMC registration; changing it makes MMC treat this as
    /// a different snap-in.
    /// </summary>
    [SnapInSettingsAttribute(
        "{87DA1D4F-7522-42b2-8127-5940AC5A91CC}",
        DisplayName = "Obrotro Web Interface Management",
        Description = "Manages Obrotro Web Interface sites for use with XenApp and XenApp Services.",
        Vendor = "Obrotro Systems")
    ]
    public class MainSnapIn : Microsoft.ManagementConsole.SnapIn
    {
        /// <summary>
        /// Shared by DisplayHelp and the documentation action, so both open the same topic.
        /// </summary>
        public const string c_DefaultHelpTopic = "wi-admin-wrapper-gransden.html";
        public const string c_KnowledgeCenterUrl = "http://support.vendor.example/";
        public event EventHandler RefreshSites;
        public event EventHandler RefreshActions;
        public event EventHandler RefreshSettings;
        public event EventHandler<SelectTabEventArgs> SelectTab;
        public event EventHandler<SelectSiteEventArgs> SelectSite;
        private WIHelpExtender u_helpExtender;

        public MainSnapIn()
        {
            // Images go in first and in the order the WIImageIndex constants assume.
            AddImages();
            WIAvailable = (WIManagement.GetInstance().SiteManager != null);
            u_helpExtender = new WIHelpExtender();
            TryConfigureCustomHelp();
            RootNode = ConfigureNode(new OverviewNode(), Strings.Task_NewSite_Desc);
            RootNode.Children.Add(ConfigureNode(new SitesNode(SiteType.WI), Strings.Task_NewWISite_Desc));
            RootNode.Children.Add(ConfigureNode(new SitesNode(SiteType.PNA), Strings.Task_NewPNASite_Desc));
            // An initial scan gives the nodes data. A scan failure only sets SiteMgrException and
            // does not abort construction.
            RaiseRefreshSites();
        }

        /// <summary>
        /// Uses reflection to look for a non-public callback service in the loaded MMC assembly and
        /// registers DisplayHelp as this snap-in's help-topic callback. If the service type, its
        /// nested delegate type or the registration method is not found, nothing is registered and
        /// no error is raised.
        /// </summary>
        private void TryConfigureCustomHelp()
        {
            Assembly msc = Assembly.GetAssembly(typeof(Microsoft.ManagementConsole.SnapIn));

            Type snapInHelpCallBack = msc.GetType("Microsoft.ManagementConsole.SnapInCallbackService");
            Type handler = msc.GetType("Microsoft.ManagementConsole.SnapInCallbackService+SnapInHelpTopicCallback");

            if (snapInHelpCallBack != null && handler != null)
            {
                MethodInfo setCallBack = snapInHelpCallBack.GetMethod("RegisterSnapInHelpTopicCallback");

                if (setCallBack != null)
                {
                    // The delegate is bound by the method name "DisplayHelp". Renaming that
                    // method, or changing its signature so it no longer fits the delegate type,
                    // makes CreateDelegate throw here during construction.
                    Delegate del = Delegate.CreateDelegate(handler, this, "DisplayHelp");
                    setCallBack.Invoke(null, new Object[] { this, del });
                }
            }
        }

        /// <summary>
        /// Public so the reflected callback can bind to it by name; the argument is ignored and the
        /// default topic is always shown.
        /// </summary>
        public void DisplayHelp(object obj)
        {
            u_helpExtender.ShowHelp(c_DefaultHelpTopic);
        }

        /// <summary>
        /// Every node gets the two help actions. The new-site action is added only when WIAvailable
        /// is true, and it carries the node as its tag so Action_CreateSite knows where it was
        /// triggered.
        /// </summary>
        private ScopeNode ConfigureNode(ScopeNode node, string description)
        {
            if (WIAvailable)
            {
                node.ActionsPaneItems.Add(CreateAction(Strings.Task_NewSite_Name, description, node, Action_CreateSite));
            }
            node.ActionsPaneHelpItems.Add(CreateAction(Strings.Task_KnowledgeCenter_Name, Strings.Task_KnowledgeCenter_Desc, null, Action_KnowledgeCenter));
            node.ActionsPaneHelpItems.Add(CreateAction(Strings.Task_EDocs_Name, Strings.Task_EDocs_Desc, null, Action_EDocs));
            return node;
        }

        /// <summary>
        /// Each child is cast to SitesNode, so every child of the root must be one. Returns null
        /// when no child has the requested type.
        /// </summary>
        public SitesNode GetSitesNode(SiteType type)
        {
            foreach (SitesNode node in RootNode.Children)
            {
                if (node.SiteType == type)
                    return node;
            }
            return null;
        }

        public bool WIAvailable
        {
            get;
            private set;
        }

        private SyncAction CreateAction(string name, string description, object tag, SyncAction.SyncActionEventHandler callback)
        {
            SyncAction syncAction = new SyncAction(name, description, -1, tag);
            syncAction.Triggered += callback;
            return syncAction;
        }

        private void Action_CreateSite(object sender, SyncActionEventArgs e)
        {
            ScopeNode node = (ScopeNode)(e.Action.Tag);
            SitesNode typeHolder = node as SitesNode;
            // The root overview node is not a SitesNode, so the wizard opens with the default
            // SiteType.Undefined and the type is chosen inside it.
            SiteType selectedSiteType = typeHolder == null ? SiteType.Undefined : typeHolder.SiteType;

            NewSiteWizard newSiteWizard = new NewSiteWizard(selectedSiteType);

            // A cancelled new-site wizard ends here with no refresh.
            if (node.SnapIn.Console.ShowDialog(newSiteWizard) == DialogResult.OK)
            {
                NewSiteWizardInfo wizardInfo = newSiteWizard.NewSiteWizardInfo;

                // The guide runs only when the user asked to configure now and the wizard produced
                // a site. Configurations are saved only if the guide also ends with OK.
                if (wizardInfo.ConfigureNow && wizardInfo.Site != null)
                {
                    GuideWizard guide = new GuideWizard(wizardInfo.Site);

                    if (node.SnapIn.Console.ShowDialog(guide) == DialogResult.OK)
                    {
                        wizardInfo.Site.SaveAllConfigurations();
                    }
                }

                // Sites are rescanned after a successful new-site wizard whether or not the guide
                // ran or was cancelled.
                RaiseRefreshSites();
            }
        }

        private void Action_KnowledgeCenter(object sender, SyncActionEventArgs e)
        {
            try
            {
                Process.Start(c_KnowledgeCenterUrl);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // No browser is registered (for example under Mono without one): nothing opens.
            }
        }

        private void Action_EDocs(object sender, SyncActionEventArgs e)
        {
            u_helpExtender.ShowHelp(c_DefaultHelpTopic);
        }

        internal void RaiseRefreshSites()
        {
            // The flag is reset before each scan, so it reflects only the latest FindSites call.
            SiteMgrException = false;
            try
            {
                WIManagement.GetInstance().FindSites();
            }
            catch
            {
                SiteMgrException = true;
            }
            if (RefreshSites != null)
            {
                RefreshSites(this, EventArgs.Empty);
            }
        }

        public bool SiteMgrException { get; private set; }

        internal void RaiseRefreshActions()
        {
            if (RefreshActions != null)
            {
                RefreshActions(this, EventArgs.Empty);
            }
        }

        internal void RaiseRefreshSettings()
        {
            if (RefreshSettings != null)
            {
                RefreshSettings(this, EventArgs.Empty);
            }
        }

        internal void RaiseSelectTab(Obrotro.WI.SnapIn.SitesControl.Tab tab)
        {
            if (SelectTab != null)
            {
                SelectTab(this, new SelectTabEventArgs(tab));
            }
        }
        internal void RaiseSelectSite(string url)
        {
            if (SelectSite != null)
            {
                SelectSite(this, new SelectSiteEventArgs(url));
            }
        }


        private void AddImages()
        {
            SmallImages.Add(Images.CPSGroup);
            SmallImages.Add(Images.PNAGroup);
            SmallImages.Add(Images.WI);
            SmallImages.Add(Images.DACGroup);
        }
    }

    /// <summary>
    /// Indices into SmallImages that must match the order of the Add calls in AddImages; reordering
    /// either one shows the wrong icons.
    /// </summary>
    class WIImageIndex
    {
        public const int CPSGroup = 0;
        public const int PNAGroup = 1;
        public const int WI = 2;
        public const int DACGroup = 3;
    }

    /// <summary>
    /// Carries the tab that RaiseSelectTab asks subscribers to show.
    /// </summary>
    public class SelectTabEventArgs : EventArgs
    {
        internal SelectTabEventArgs(Obrotro.WI.SnapIn.SitesControl.Tab messageData)
        {
            Tab = messageData;
        }

        internal Obrotro.WI.SnapIn.SitesControl.Tab Tab { get; private set; }
    }

    /// <summary>
    /// Carries the site URL that RaiseSelectSite asks subscribers to select.
    /// </summary>
    public class SelectSiteEventArgs : EventArgs
    {
        internal SelectSiteEventArgs(string messageData)
        {
            Url = messageData;
        }

        internal string Url { get; private set; }
    }
}
