/*
 * Builds one shared test machine in a temp folder and drives the snap-in's console window through
 * it, the way a user would. The static Machine class sets up the registry, the IIS store and two
 * registered sites the first time any test touches it. Every test then starts a console, with or
 * without a site manager, and acts through Machine's helpers: it selects tree nodes, clicks
 * actions, ends label edits, and finds controls by name and type. Sites that tests add stay on the
 * machine for the rest of the run, so later tests see them as well.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;
using ManagementConsoleHost;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn;
using Xunit;

namespace SnapIn.Tests
{
    /// <summary>
    /// One machine for all tests: a registry folder and an IIS stand-in store in a temp folder, the
    /// site manager tool registered as setup registers it, and two sites (WI "Sales Web" and PNA
    /// "Agent Services") registered with their folders and conf files.
    /// </summary>
    public static class Machine
    {
        /// <summary>
        /// The process id keeps test runs that happen at the same time out of each other's folders.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "snapin-tests-" + Process.GetCurrentProcess().Id);
        static readonly ResourceManager Strings = new ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(MainSnapIn).Assembly);

        /// <summary>
        /// Runs once, before the first use of any Machine member, so every test sees the same
        /// registry and sites.
        /// </summary>
        static Machine()
        {
            // The current values are saved so the unload handler can put them back after the
            // tests.
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, store);
                Directory.Delete(Dir, true);
            };
            // Both variables must be set before the store is installed and before any registry
            // access below, so all of it lands under Dir rather than the real machine.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, Path.Combine(Dir, "iis", "store.xml"));
            IisStandIn.IisStore.Install();
            AddSite("1:/Sites/Web", "WI", "Sales Web", "Farm1=alpha,beta,Name:Main,XMLPort:8080,Transport:HTTPS,SSLRelayPort:443\r\nWIAuthenticationMethods=Explicit\r\n");
            AddSite("1:/Sites/PNAgent", "PNA", "Agent Services", "Farm1=alpha,Name:Main\r\n");
            // The PNA site also gets a config.xml that holds only an empty root element, next to
            // its WebInterface.conf.
            File.WriteAllText(Path.Combine(SitePath("1:/Sites/PNAgent"), "conf", "config.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PNAgent_Configuration/>\r\n");
            // These values point the console at SiteMgr.exe in the test output folder and name the
            // class to load from it; Dir serves as the common files location.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0"))
            {
                key.SetValue("Site Tool Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe"));
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
                key.SetValue("Common Files Location", Dir);
            }
        }

        /// <summary>
        /// Drops the first three characters of the location and maps the rest under the store's web
        /// root; for example, "1:/Sites/Web" becomes WwwRoot\Sites\Web.
        /// </summary>
        public static string SitePath(string location)
        {
            return Path.Combine(IisStandIn.IisStore.WwwRoot, location.Substring(3).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>Registers a site with IIS and the site manager; a null name leaves its bootstrap file out.</summary>
        public static string AddSite(string location, string type, string name, string conf)
        {
            // Registers the site, creates its conf folder, then points the virtual directory's
            // Path at that folder, so the listing can find the conf files there.
            string path = SitePath(location);
            RegisteredSite.createSite(new IISLocation(location), type);
            Directory.CreateDirectory(Path.Combine(path, "conf"));
            IISObject.get("IIsWebVirtualDir", new IISLocation(location)).setPropertyValue("Path", path);
            if (name != null)
                File.WriteAllText(Path.Combine(path, "conf", "bootstrap.conf"), "SiteName=" + name + "\r\nConfigurationLocation=WebInterface.conf\r\nAuthenticationPoint=WebInterface\r\n");
            File.WriteAllText(Path.Combine(path, "conf", "WebInterface.conf"), conf);
            return path;
        }

        /// <summary>The console as its users start it, with the site manager found or not.</summary>
        public static ConsoleWindow Start(bool siteManager)
        {
            // The site manager is set on the shared WIManagement instance before the snap-in is
            // built, so the new console sees it from the start.
            WIManagement.GetInstance().SiteManager = siteManager ? new LocalSiteManager() : null;
            ConsoleWindow window = new ConsoleWindow(new MainSnapIn());
            window.Show();
            // Pumps the queued window messages so the tree, panes and actions exist before the
            // test looks at them.
            Application.DoEvents();
            return window;
        }

        public static string Text(string key)
        {
            return Strings.GetString(key);
        }

        /// <summary>
        /// Depth-first search that checks the root and then each child in order; it returns the
        /// first control with the right type and name, or null.
        /// </summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            if (root is T && root.Name == name)
                return (T)root;
            return root.Controls.Cast<Control>().Select(c => Find<T>(c, name)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Single throws if no node, or more than one node, anywhere in the tree has this text.
        /// </summary>
        public static void SelectNode(ConsoleWindow window, string text)
        {
            TreeView tree = window.Controls.OfType<TreeView>().Single();
            tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Text == text);
            Application.DoEvents();
        }

        static TreeNode[] Nodes(TreeNodeCollection nodes)
        {
            // Flattens the tree in pre-order: each node comes before its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))).ToArray();
        }

        /// <summary>The texts of the actions pane, drop-down items included.</summary>
        public static string[] Actions(ConsoleWindow window)
        {
            ToolStrip pane = window.Controls.OfType<ToolStrip>().Single();
            // Goes down only one level, adding each drop-down item's own items after that item's
            // text.
            return pane.Items.Cast<ToolStripItem>().SelectMany(i => new[] { i.Text }.Concat(
                i is ToolStripDropDownItem ? ((ToolStripDropDownItem)i).DropDownItems.Cast<ToolStripItem>().Select(d => d.Text) : new string[0])).ToArray();
        }

        public static void Click(ConsoleWindow window, string action)
        {
            // Only top-level pane items are searched, not drop-down items; First throws if no item
            // has this text.
            window.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().First(i => i.Text == action).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Ends a label edit of the list's item as the list view does when the user presses Enter.</summary>
        public static LabelEditEventArgs EditLabel(ListView list, int index, string label)
        {
            // The protected OnAfterLabelEdit is called by reflection so the console's handlers
            // run; the returned args show whether they set CancelEdit.
            LabelEditEventArgs e = new LabelEditEventArgs(index, label);
            typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { e });
            return e;
        }
    }

    public class ConsoleTests
    {
        [Fact]
        public void StartShowsTheScopeTreeAndActionsAndSaysThatNoSiteManagerIsThere()
        {
            // Without a site manager, the New Site action must be missing and the sites node must
            // show the not-installed message.
            using (ConsoleWindow window = Machine.Start(false))
            {
                TreeNode root = window.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single();
                Assert.Equal(Machine.Text("WIForms_OverviewNode_DisplayName"), root.Text);
                Assert.Equal(new[] { Machine.Text("WIForms_SitesNode_XenAppWebSites"), Machine.Text("WIForms_SitesNode_XenAppServicesSites") },
                    root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                string[] actions = Machine.Actions(window);
                Assert.Contains(Machine.Text("Task_KnowledgeCenter_Name"), actions);
                Assert.Contains(Machine.Text("Task_EDocs_Name"), actions);
                Assert.DoesNotContain(Machine.Text("Task_NewSite_Name"), actions);
                // Opening the knowledge center does no harm where no browser is registered.
                Machine.Click(window, Machine.Text("Task_KnowledgeCenter_Name"));

                Machine.SelectNode(window, Machine.Text("WIForms_SitesNode_XenAppWebSites"));
                // The message appears in the label the sites view shows instead of a selection.
                Assert.Equal(Machine.Text("WIForms_SitesControl_WINotInstalledMessage"), Machine.Find<Label>(window, "_noSelectionLabel").Text);
            }
        }

        [Fact]
        public void SitesAreListedByTheOverviewAndTheirViewsAndTheSelectionPublishesItsActions()
        {
            // With a site manager, the overview lists both sites from the machine setup.
            using (ConsoleWindow window = Machine.Start(true))
            {
                Assert.Contains(Machine.Text("Task_NewSite_Name"), Machine.Actions(window));
                ListView overview = Machine.Find<ListView>(window, "listView1");
                ListViewItem web = overview.Items.Cast<ListViewItem>().Single(i => i.Text == "Sales Web");
                ListViewItem services = overview.Items.Cast<ListViewItem>().Single(i => i.Text == "Agent Services");
                // The WI site sits in the first group and the PNA site in the third.
                Assert.Same(overview.Groups[0], web.Group);
                Assert.Same(overview.Groups[2], services.Group);
                Assert.NotEqual("", web.SubItems[2].Text);

                Machine.SelectNode(window, Machine.Text("WIForms_SitesNode_XenAppWebSites"));
                ListView sites = Machine.Find<ListView>(window, "_resultPaneListView");
                // One site is already selected when the view opens, before the test picks its own.
                Assert.Single(sites.SelectedItems);
                sites.Items.Cast<ListViewItem>().Single(i => i.Text == "Sales Web").Selected = true;
                Application.DoEvents();
                string[] summary = Machine.Find<ListView>(window, "_propertyListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                // The farm's servers "alpha,beta" in the conf file appear in the summary as
                // "alpha, beta", and the XML port appears as 8080.
                Assert.Contains("alpha, beta", summary);
                Assert.Contains("8080", summary);
                // Selecting a site publishes its own actions in the pane.
                Assert.Contains(Machine.Text("Task_WI_ManageFarms_Name"), Machine.Actions(window));
                Assert.Contains(Machine.Text("Task_RepairSite_Name"), Machine.Actions(window));

                Machine.SelectNode(window, Machine.Text("WIForms_SitesNode_XenAppServicesSites"));
                // Only the PNA site is listed under the services node.
                Assert.Equal(new[] { "Agent Services" }, Machine.Find<ListView>(window, "_resultPaneListView").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void RenamingASiteByLabelEditSavesTheNameAndABlankNameIsRefused()
        {
            // The site is added before the console starts, so the first listing already contains
            // it.
            string path = Machine.AddSite("1:/Sites/Rename", "WI", "Old Name", "Farm1=alpha,Name:Main\r\n");
            string bootstrap = Path.Combine(path, "conf", "bootstrap.conf");
            using (ConsoleWindow window = Machine.Start(true))
            {
                Machine.SelectNode(window, Machine.Text("WIForms_SitesNode_XenAppWebSites"));
                ListView sites = Machine.Find<ListView>(window, "_resultPaneListView");
                int index = sites.Items.Cast<ListViewItem>().Single(i => i.Text == "Old Name").Index;

                // A name made only of blanks cancels the edit and leaves bootstrap.conf as it was.
                Assert.True(Machine.EditLabel(sites, index, "  ").CancelEdit);
                Assert.Contains("SiteName=Old Name", File.ReadAllText(bootstrap));

                // An accepted name is written to SiteName in bootstrap.conf at once.
                Assert.False(Machine.EditLabel(sites, index, "New Name").CancelEdit);
                Assert.Contains("SiteName=New Name", File.ReadAllText(bootstrap));
            }
        }

        [Fact]
        public void RefreshRereadsTheSitesAndReportsASiteManagerFailure()
        {
            using (ConsoleWindow window = Machine.Start(true))
            {
                // The console lists the sites before the test adds its new one, so the new site is
                // not shown yet.
                Machine.SelectNode(window, Machine.Text("WIForms_SitesNode_XenAppWebSites"));
                ListView sites = Machine.Find<ListView>(window, "_resultPaneListView");
                Assert.DoesNotContain("Late Site", sites.Items.Cast<ListViewItem>().Select(i => i.Text));

                // A registered site without its bootstrap file makes the listing fail.
                string path = Machine.AddSite("1:/Sites/Late", "WI", null, "Farm1=alpha,Name:Main\r\n");
                // The site was added without a bootstrap file, so this refresh shows the site
                // manager error in place of the list.
                Machine.Click(window, "Refresh");
                Assert.Equal(Machine.Text("WIForms_SitesControl_SiteMgrErrorMessage"), Machine.Find<Label>(window, "_noSelectionLabel").Text);

                // Once the bootstrap file is written, the same site lists normally.
                File.WriteAllText(Path.Combine(path, "conf", "bootstrap.conf"), "SiteName=Late Site\r\nConfigurationLocation=WebInterface.conf\r\nAuthenticationPoint=WebInterface\r\n");
                Machine.Click(window, "Refresh");
                // The refresh fills the same list view found before the failure.
                Assert.Contains("Late Site", sites.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }
    }
}
