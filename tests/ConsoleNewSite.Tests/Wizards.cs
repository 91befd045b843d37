using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ConsoleMaintenance.Tests;
using ManagementConsoleHost;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Xunit;

namespace ConsoleNewSite.Tests
{
    /// <summary>
    /// The console's Create site action on the machine of the site maintenance tests, and a driver for
    /// the wizards and the dialogs that they open.
    /// </summary>
    public static class Wizards
    {
        /// <summary>The console as its users start it, with the scope node of the text key selected.</summary>
        public static ConsoleWindow Start(string node)
        {
            Machine.Text(node);
            ConsoleWindow window = new ConsoleWindow(new MainSnapIn());
            window.Show();
            TreeView tree = window.Controls.OfType<TreeView>().Single();
            tree.SelectedNode = new[] { tree.Nodes[0] }.Concat(tree.Nodes[0].Nodes.Cast<TreeNode>()).Single(n => n.Text == Machine.Text(node));
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// Clicks the node's Create site action and hands each dialog that opens, in order, to the next
        /// handler (a handler may open further dialogs, which go to the handlers after it).
        /// </summary>
        public static void CreateSite(ConsoleWindow window, params Action<Form>[] handlers)
        {
            Machine.Run(window, new[] { "Task_NewSite_Name" }, handlers);
        }

        /// <summary>The names listed by the view's list of the given name.</summary>
        public static string[] Listed(ConsoleWindow window, string list)
        {
            Application.DoEvents();
            return Machine.Find<ListView>(window, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>A file of the registered site at the (lower-case) IIS path, read back.</summary>
        public static string Conf(string path, string name = "WebInterface.conf")
        {
            return File.ReadAllText(Machine.Site(path).LocalPath + @"conf\" + name);
        }

        /// <summary>Runs the site manager tool as its users do (behind the console's back).</summary>
        public static void SiteMgr(string args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMgr.exe") + "\" " + args) { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        /// <summary>
        /// The AD FS web agent installed in IIS (its configuration sections and federation service URL)
        /// and an https binding on the web site, as sites that authenticate at AD FS need.
        /// </summary>
        public static void InstallAdfs()
        {
            string path = Environment.GetEnvironmentVariable(IisStandIn.IisStore.StoreVariable);
            XDocument store = XDocument.Load(path);
            XElement config = store.Root.Element("config");
            foreach (string section in new[] { "system.applicationHost/adfs", "system.webServer/security/authentication/adfsAuthentication" })
                if (!config.Elements("schema").Any(e => e.Value == section))
                    config.Add(new XElement("schema", section));
            config.Add(new XElement("section", new XAttribute("path", "system.applicationHost/adfs"), new XAttribute("location", ""),
                new XAttribute("fsUrl", "https://fs.example.com/adfs/fs/federationserverservice.asmx")));
            store.Root.Descendants("key").Single(k => (string)k.Attribute("path") == "W3SVC/1").Elements("p")
                .Single(p => (string)p.Attribute("name") == "SecureBindings").ReplaceNodes(new XElement("v", ":443:"));
            store.Save(path);
        }

        public static void Set(Control root, string name, string text)
        {
            Machine.Find<Control>(root, name).Text = text;
        }

        public static void Check(Control root, string name, bool value = true)
        {
            Control c = Machine.Find<Control>(root, name);
            if (c is CheckBox)
                ((CheckBox)c).Checked = value;
            else
                ((RadioButton)c).Checked = value;
        }

        /// <summary>The type name of the wizard's page on show.</summary>
        public static string Page(Form wizard)
        {
            return ((WizardDialog)wizard).CurrentPage.GetType().Name;
        }

        /// <summary>Moves on from the page, checking that it is the one expected.</summary>
        public static void Next(Form wizard, string page)
        {
            Assert.Equal(page, Page(wizard));
            Machine.Click(wizard, "u_nextButton");
        }

        /// <summary>Waits on the last page of the create-site wizard until the site manager is done.</summary>
        public static void WaitForSite(Form wizard)
        {
            Assert.Equal("NewSiteWizPage5", Page(wizard));
            Button finish = Machine.Find<Button>(wizard, "u_finishButton");
            for (int i = 0; i < 1200 && !finish.Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(finish.Enabled, "the site manager did not finish");
        }

        /// <summary>Presses the Add button of the named list, which opens its add dialog.</summary>
        public static void Add(Control root, string list)
        {
            Machine.Click(root.Controls.Find(list, true).First(), "u_AddButton");
        }

        /// <summary>A handler for an add dialog: types the value into the box and presses OK.</summary>
        public static Action<Form> AddDialog(string box, string value)
        {
            return dialog =>
            {
                Set(dialog, box, value);
                Machine.Click(dialog, "u_okButton");
            };
        }
    }
}
