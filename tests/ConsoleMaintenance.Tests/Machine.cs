using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ManagementConsoleHost;
using Microsoft.Win32;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Forms;
using Xunit;

namespace ConsoleMaintenance.Tests
{
    /// <summary>
    /// One machine for all tests: a registry folder, an IIS stand-in store and a copy of the common
    /// files in a temp folder, and the real SiteMgr.exe registered as setup registers it. Sites are
    /// made by the site manager through the console's site management (runFromASC in this process),
    /// and the console runs in the MMC stand-in's host.
    /// </summary>
    public static class Machine
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "maintenance-tests-" + Process.GetCurrentProcess().Id);
        static readonly ResourceManager strings = new ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(MainSnapIn).Assembly);

        static Machine()
        {
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), store = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, store);
                Directory.Delete(Dir, true);
            };
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable(IisStandIn.IisStore.StoreVariable, Path.Combine(Dir, "iis", "store.xml"));
            IisStandIn.IisStore.Install();
            // A second IIS web site with the settings that IIS gives a new one (the stand-in's store
            // inherits no metabase values, so each is set).
            DirectoryEntry server = new DirectoryEntry("IIS://localhost/W3SVC").Children.Add("2", "IIsWebServer");
            server.InvokeSet("ServerComment", "Intranet");
            server.InvokeSet("ServerBindings", (object)new object[] { ":8080:" });
            server.InvokeSet("SecureBindings", (object)new object[0]);
            server.InvokeSet("SSLStoreName", "");
            server.InvokeSet("ServerState", 2);
            server.CommitChanges();
            DirectoryEntry root = server.Children.Add("ROOT", "IIsWebVirtualDir");
            root.InvokeSet("Path", Intranet);
            root.InvokeSet("AppRoot", "/LM/W3SVC/2/ROOT");
            root.InvokeSet("AppPoolId", "DefaultAppPool");
            root.InvokeSet("AccessSSLFlags", 0);
            root.InvokeSet("AccessFlags", 513);
            root.InvokeSet("AuthFlags", 1);
            root.InvokeSet("DirBrowseFlags", 0x4000001E);
            root.InvokeSet("DefaultDoc", "Default.htm");
            root.CommitChanges();
            Directory.CreateDirectory(Intranet);
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "commonfiles"), common = Path.Combine(Dir, "commonfiles");
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string copy = common + file.Substring(shipped.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obrotro\Web Interface\5.3.0"))
            {
                key.SetValue("Site Tool Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe"));
                key.SetValue("Site Tool Class", "com.obrotro.wi.install.SiteMgr");
                key.SetValue("Common Files Location", common);
            }
            WIManagement.GetInstance().SiteManager = new LocalSiteManager();
        }

        /// <summary>The web root of IIS web site 2, "Intranet".</summary>
        public static string Intranet { get { return Path.Combine(Dir, "intranet"); } }

        public static string Text(string key)
        {
            return strings.GetString(key);
        }

        /// <summary>Creates a site of the type at 1:path as the console's Create site does.</summary>
        public static LocalSite CreateSite(SiteType type, string path)
        {
            WIManagement wi = WIManagement.GetInstance();
            string warnings;
            wi.CreateNewSite(new SiteCreationInfo { Type = type, WebSite = wi.WebSites.Cast<IISSite>().Single(s => s.ID == 1), Path = path, MakeDefault = true }, out warnings);
            return Site(path);
        }

        /// <summary>The registered site at the path of any IIS web site, or null.</summary>
        public static LocalSite Site(string path)
        {
            WIManagement wi = WIManagement.GetInstance();
            wi.FindSites();
            return wi.Sites.SingleOrDefault(s => s.SitePath.TrimEnd('/') == path);
        }

        /// <summary>The console as its users start it, with the site at the path selected in its sites view.</summary>
        public static ConsoleWindow Start(LocalSite site)
        {
            ConsoleWindow window = new ConsoleWindow(new MainSnapIn());
            window.Show();
            Application.DoEvents();
            TreeView tree = window.Controls.OfType<TreeView>().Single();
            string node = Text(site.Type == SiteType.PNA ? "WIForms_SitesNode_XenAppServicesSites" : "WIForms_SitesNode_XenAppWebSites");
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == node);
            Application.DoEvents();
            Item(window, site.SitePath).Selected = true;
            Application.DoEvents();
            return window;
        }

        /// <summary>The sites view's item of the site at the path, or null.</summary>
        public static SiteListViewItem Item(ConsoleWindow window, string path)
        {
            ListView list = (ListView)window.Controls.Find("_resultPaneListView", true).Single();
            return list.Items.Cast<SiteListViewItem>().SingleOrDefault(i => i.Site.SitePath.TrimEnd('/') == path.TrimEnd('/'));
        }

        /// <summary>
        /// Clicks the actions pane's item (the key of its text, with the key of its group first for
        /// an item in a drop-down) and hands each dialog that opens, in order, to the next handler.
        /// The wait windows of the site jobs close themselves and are left alone.
        /// </summary>
        public static void Run(ConsoleWindow window, string[] action, params Action<Form>[] handlers)
        {
            ToolStripItem item = window.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().First(i => i.Text == Text(action[0]));
            if (action.Length > 1)
                item = ((ToolStripDropDownItem)item).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == Text(action[1]));
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int next = 0;
            Exception error = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                    if (top == null)
                        return;
                    seen.Add(top);
                    if (top.GetType().Name.EndsWith("InProgress"))
                        return;
                    Action<Form> handler = next < handlers.Length ? handlers[next++] : f => { throw new InvalidOperationException("Unexpected form: " + f.GetType().Name + " " + Message(f)); };
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            handler(top);
                        }
                        catch (Exception e)
                        {
                            error = error ?? e;
                            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().Where(seen.Contains).ToList())
                            {
                                // A wizard that would ask whether to cancel closes without asking.
                                if (f is WizardBase)
                                    typeof(WizardBase).GetProperty("RequiresConfirmation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, false);
                                f.Close();
                            }
                        }
                    });
                };
                timer.Start();
                item.PerformClick();
            }
            Application.DoEvents();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            Assert.Equal(handlers.Length, next);
        }

        static string Message(Form box)
        {
            return string.Join(" ", box.Controls.Find("messageTxLinkLabel", true).Select(c => c.Text));
        }

        /// <summary>Checks that the form is the console's message box with the key's message, and presses its button.</summary>
        public static Action<Form> Answer(string key, string button, params object[] args)
        {
            return box =>
            {
                Assert.Equal("CtxMessageBox", box.GetType().Name);
                Assert.Equal(string.Format(Text(key), args), Message(box));
                Click(box, button);
            };
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }
    }
}
