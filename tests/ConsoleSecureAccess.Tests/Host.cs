using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn;
using ConfigModel.Tests;
using Xunit;
using Action = System.Action;

namespace ConsoleSecureAccess.Tests
{
    /// <summary>
    /// Sites in temp folders listed by the registered site manager double, the console's actions on
    /// them, and a driver for the dialogs that those actions show.
    /// </summary>
    public static class Host
    {
        static readonly ResourceManager StringsRes = new ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(MainSnapIn).Assembly);
        static MainSnapIn snapIn;

        /// <summary>Makes a site folder: conf/bootstrap.conf and the given conf files (name, text pairs).</summary>
        public static string MakeSite(params string[] confFiles)
        {
            return Sites.MakeFolder("WebInterface", confFiles);
        }

        /// <summary>The site in the folder as the console gets it from the site manager.</summary>
        public static LocalSite Load(string dir, string type)
        {
            return Sites.Load(dir, type);
        }

        public static string Conf(string dir, string name = "WebInterface.conf")
        {
            return Sites.Conf(dir, name);
        }

        /// <summary>A text of the console's string table.</summary>
        public static string Text(string key)
        {
            return StringsRes.GetString(key);
        }

        /// <summary>The console's list item of the site, as the sites view makes it.</summary>
        public static SiteListViewItem Item(LocalSite site)
        {
            if (snapIn == null)
                snapIn = new MainSnapIn();
            string type = site.Configuration is Obrotro.WI.ConfigModel.PNAConfiguration ? "PNASiteListViewItem" : "WISiteListViewItem";
            return (SiteListViewItem)Activator.CreateInstance(typeof(MainSnapIn).Assembly.GetType("Obrotro.WI.SnapIn." + type), snapIn, site);
        }

        /// <summary>
        /// Triggers the site's action named by the string key, as the actions pane does, and hands each
        /// dialog it shows, in order, to the next handler.
        /// </summary>
        public static void Run(LocalSite site, string actionKey, params Action<Form>[] handlers)
        {
            ActionsPaneItemCollection items = new ActionsPaneItemCollection();
            Item(site).ConfigureActions(items);
            SyncAction action = Actions(items).Single(a => a.DisplayName == Text(actionKey));
            MethodInfo trigger = typeof(SyncAction).GetMethod("Trigger", BindingFlags.Instance | BindingFlags.NonPublic);
            Drive(() => trigger.Invoke(action, null), handlers);
        }

        static IEnumerable<SyncAction> Actions(IEnumerable<ActionsPaneItem> items)
        {
            foreach (ActionsPaneItem item in items)
            {
                if (item is SyncAction)
                    yield return (SyncAction)item;
                else if (item is ActionGroup)
                    foreach (SyncAction a in Actions(((ActionGroup)item).Items))
                        yield return a;
            }
        }

        /// <summary>
        /// Runs open, which shows a dialog, and hands each newly shown form to the next handler. A
        /// failing handler closes every form that was opened, and its exception is rethrown.
        /// </summary>
        public static void Drive(Action open, params Action<Form>[] handlers)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> before = new HashSet<Form>(seen);
            int next = 0;
            Exception error = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                if (top == null)
                    return;
                seen.Add(top);
                if (error != null || next == handlers.Length)
                {
                    error = error ?? new InvalidOperationException("Unexpected form: " + top.GetType().Name + " " + AllText(top));
                    top.DialogResult = DialogResult.Cancel;
                    return;
                }
                Action<Form> handler = handlers[next++];
                top.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        handler(top);
                    }
                    catch (Exception e)
                    {
                        error = error ?? e;
                        foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().Where(f => !before.Contains(f)).ToList())
                            f.DialogResult = DialogResult.Cancel;
                    }
                });
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            Assert.Equal(handlers.Length, next);
        }

        /// <summary>The control of the given name under root.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            Control found = root.Controls.Find(name, true).FirstOrDefault();
            Assert.True(found != null, name + " not found in " + root.GetType().Name);
            return (T)found;
        }

        /// <summary>The first control of type T under root.</summary>
        public static T First<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T found = c as T ?? First<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Selects the row of the first list under root.</summary>
        public static void Select(Control root, int index)
        {
            ListView list = First<ListView>(root);
            list.SelectedItems.Clear();
            list.Items[index].Selected = true;
            Application.DoEvents();
        }

        public static void Click(Control root, string buttonName)
        {
            Find<Button>(root, buttonName).PerformClick();
        }

        /// <summary>The rows of the first list under root, columns joined by |.</summary>
        public static string[] Rows(Control root)
        {
            return First<ListView>(root).Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Selects the combo box item shown as the text of the key.</summary>
        public static void Choose(Control root, string comboName, string textKey)
        {
            ComboBox box = Find<ComboBox>(root, comboName);
            box.SelectedItem = box.Items.Cast<object>().Single(o => o.ToString() == Text(textKey));
        }

        /// <summary>Checks that the form is the console's message box with the message of the key, and closes it.</summary>
        public static Action<Form> Message(string key)
        {
            return form =>
            {
                Assert.Equal("CtxMessageBox", form.GetType().Name);
                Assert.Contains(Text(key), AllText(form));
                form.DialogResult = DialogResult.OK;
            };
        }

        static string AllText(Control c)
        {
            return c.Text + "\n" + string.Join("\n", c.Controls.Cast<Control>().Select(AllText));
        }
    }
}
