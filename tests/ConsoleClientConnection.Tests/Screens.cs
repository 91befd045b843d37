/*
 * Runs a console site action the way the actions pane would and hands each dialog it opens to test
 * code. Run builds the site's list view item by reflection, collects its actions, and invokes the
 * non-public Trigger of the action whose display name matches the resource text. While that call
 * blocks in the dialog's modal loop, a 50 ms timer picks up each newly visible form and posts the
 * next handler onto it. The other helpers find controls by name inside a dialog, set or read them,
 * and build handlers that check and dismiss message boxes.
 */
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
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Xunit;
using Action = System.Action;

namespace ConsoleClientConnection.Tests
{
    /// <summary>
    /// The console's site actions, triggered as the actions pane does, and a driver for the dialogs
    /// that they show: each new dialog is handed, in order, to the next handler.
    /// </summary>
    public static class Screens
    {
        /// <summary>
        /// Reads the snap-in's own string table, so actions and messages are matched by the text
        /// the console itself displays.
        /// </summary>
        static readonly ResourceManager strings = new ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(MainSnapIn).Assembly);

        public static string Text(string key)
        {
            return strings.GetString(key);
        }

        /// <summary>Triggers the site's action named by the string key and drives the dialogs it shows.</summary>
        public static void Run(LocalSite site, string actionKey, params Action<Form>[] handlers)
        {
            // The list item class is chosen by the configuration type, because PNA and WI sites
            // offer different actions.
            string type = site.Configuration is Obrotro.WI.ConfigModel.PNAConfiguration ? "PNASiteListViewItem" : "WISiteListViewItem";
            // The class is looked up by name in the snap-in assembly and built with a snap-in and
            // the site as constructor arguments.
            var item = (SiteListViewItem)Activator.CreateInstance(typeof(MainSnapIn).Assembly.GetType("Obrotro.WI.SnapIn." + type), new MainSnapIn(), site);
            var items = new ActionsPaneItemCollection();
            item.ConfigureActions(items);
            // Single fails if no action, or more than one, has this display name.
            SyncAction action = items.OfType<SyncAction>().Single(a => a.DisplayName == Text(actionKey));
            MethodInfo trigger = typeof(SyncAction).GetMethod("Trigger", BindingFlags.Instance | BindingFlags.NonPublic);

            // Forms already open before the action are marked as seen, so only dialogs the action
            // opens get handlers.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int next = 0;
            Exception error = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loops that Trigger and the handlers enter.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // Takes the newest visible form not yet handled; at most one form is picked
                    // per tick.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                    if (top == null)
                        return;
                    // Marked as seen before its handler runs, because the handler is only posted
                    // and later ticks would otherwise pick the same form again.
                    seen.Add(top);
                    // A form beyond the last handler gets one that throws, which records the error
                    // and closes the dialogs.
                    Action<Form> handler = next < handlers.Length ? handlers[next++] : f => { throw new InvalidOperationException("Unexpected form: " + f.GetType().Name); };
                    // Posted rather than called inside the tick, so the tick returns at once and
                    // the handler runs from the form's message queue.
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            handler(top);
                        }
                        catch (Exception e)
                        {
                            // Keeps the first error only; later ones may be caused by the forced
                            // closing.
                            error = error ?? e;
                            // Closes every handled form still open, newest first, so each nested
                            // modal loop ends and Trigger returns; ToList is needed because
                            // closing changes OpenForms.
                            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().Where(seen.Contains).ToList())
                                f.Close();
                        }
                    });
                };
                timer.Start();
                try
                {
                    // Blocks until the dialogs close; reflection wraps any exception the action
                    // throws.
                    trigger.Invoke(action, null);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the action's own exception with its original stack trace.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            // Every handler must have been used, e.g. four handlers require four forms to have
            // appeared.
            Assert.Equal(handlers.Length, next);
        }

        /// <summary>Shows the page of a property dialog whose title is the given text, as a click in its tree does.</summary>
        public static Control Page(Form dialog, string title)
        {
            TreeView tree = Find<TreeView>(dialog, "u_treeView");
            // The title must be unique across all levels of the tree.
            TreeNode node = Nodes(tree.Nodes).Single(n => n.Text == title);
            tree.SelectedNode = node;
            // The node's Tag holds the page, whose control is the root for the Find calls that
            // follow.
            return ((IPropertyPage)node.Tag).PageControl;
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Flattens the tree depth first, each node before its children.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants; Single fails on zero or several matches, and the cast
            // fails if the type is wrong.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Check(Control root, string name, bool value)
        {
            Control c = Find<Control>(root, name);
            // Any control that is not a CheckBox is cast to RadioButton, so other control types
            // throw.
            if (c is CheckBox)
                ((CheckBox)c).Checked = value;
            else
                ((RadioButton)c).Checked = value;
        }

        public static bool IsChecked(Control root, string name)
        {
            Control c = Find<Control>(root, name);
            return c is CheckBox ? ((CheckBox)c).Checked : ((RadioButton)c).Checked;
        }

        public static void Click(Control root, string name)
        {
            // PerformClick raises Click only when the button is visible and enabled, and a save or
            // a message box it triggers runs before it returns.
            Find<Button>(root, name).PerformClick();
        }

        /// <summary>Checks that the form is the console's message box with the message of the key, and closes it.</summary>
        public static Action<Form> Message(string key)
        {
            // The returned handler takes a place in Run's handler list.
            return box =>
            {
                Assert.Equal("CtxMessageBox", box.GetType().Name);
                Assert.Equal(Text(key), Find<Control>(box, "messageTxLinkLabel").Text);
                // Closing ends the modal box, so the click that raised it returns into the
                // dialog's handler.
                box.Close();
            };
        }
    }
}
