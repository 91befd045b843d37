using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;

namespace ConsoleAuth.Tests
{
    /// <summary>
    /// Drives the console's modal forms as a user does: a form is shown with ShowDialog, and the
    /// forms that it opens in turn (sub-dialogs, message boxes) are found in Application.OpenForms
    /// and driven in the order the test expects them.
    /// </summary>
    internal static class Ui
    {
        static readonly Queue<KeyValuePair<Type, Action<Form>>> expected = new Queue<KeyValuePair<Type, Action<Form>>>();
        static readonly HashSet<Form> driven = new HashSet<Form>();
        static Exception failure;

        /// <summary>The next form of type T that opens is handed to drive.</summary>
        public static void When<T>(Action<T> drive) where T : Form
        {
            expected.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => drive((T)f)));
        }

        /// <summary>The next message box is closed; its text is returned through the list.</summary>
        public static List<string> ExpectMessage()
        {
            var texts = new List<string>();
            When<CtxMessageBox>(box => { texts.Add(TextOf(box)); box.Close(); });
            return texts;
        }

        /// <summary>Shows form modally, runs drive once it is up, and returns how it closed.</summary>
        public static DialogResult Run(Form form, Action drive)
        {
            failure = null;
            driven.Clear();
            DateTime deadline = DateTime.Now.AddSeconds(40);
            var timer = new Timer { Interval = 40 };
            timer.Tick += delegate
            {
                if (expected.Count > 0)
                {
                    var next = expected.Peek();
                    Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => next.Key.IsInstanceOfType(f) && f.Visible && !driven.Contains(f));
                    if (open != null)
                    {
                        expected.Dequeue();
                        driven.Add(open);
                        open.BeginInvoke(new Action(() => Guard(() => next.Value(open))));
                    }
                }
                if (DateTime.Now > deadline)
                {
                    failure = failure ?? new TimeoutException("still open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
                    CloseAll();
                }
            };
            form.Shown += delegate { form.BeginInvoke(new Action(() => Guard(drive))); };
            timer.Start();
            try
            {
                return form.ShowDialog();
            }
            finally
            {
                timer.Dispose();
                form.Dispose();
                int left = expected.Count;
                expected.Clear();
                if (failure != null)
                {
                    throw new Exception("while driving the form", failure);
                }
                if (left > 0)
                {
                    throw new Exception(left + " expected form(s) never opened");
                }
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = failure ?? e;
                CloseAll();
            }
        }

        static void CloseAll()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
            {
                f.DialogResult = DialogResult.Cancel;
                f.Close();
            }
        }

        /// <summary>A field of the object (a designer control, usually private), looked up through its base classes.</summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>The first control of type T under root.</summary>
        public static T Find<T>(Control root) where T : Control
        {
            if (root is T)
                return (T)root;
            return root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        /// <summary>Selects the page of a property dialog in its tree, as the user does, and returns it.</summary>
        public static T Page<T>(Form dialog, string title) where T : Control
        {
            TreeView tree = Get<TreeView>(dialog, "u_treeView");
            tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Text == title);
            return Find<T>(dialog);
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>Presses Add (or "u_EditButton", "u_RemoveButton") of a managed list (AERUDManagedListView).</summary>
        public static void ListButton(Control list, string button = "u_AddButton")
        {
            Click(Get<Control>(list, "u_AERButtonPanel"), button);
        }

        public static void Check(object owner, string field, bool value = true)
        {
            Get<ButtonBase>(owner, field).GetType().GetProperty("Checked").SetValue(Get<ButtonBase>(owner, field), value);
        }

        public static void Type(object owner, string field, string text)
        {
            Get<Control>(owner, field).Text = text;
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        public static void Ok(Form form) { Click(form, "u_okButton"); }

        public static void Cancel(Form form) { Click(form, "u_cancelButton"); }

        static readonly System.Resources.ResourceManager strings =
            new System.Resources.ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(CtxMessageBox).Assembly);

        /// <summary>A text of the console's string table (its messages), as the user reads it (up to its first {0}).</summary>
        public static string Str(string key)
        {
            return strings.GetString(key).Replace("\\n", "\n").Split('{')[0];
        }

        public static string TextOf(Control control)
        {
            return string.Join(" ", new[] { control.Text }.Concat(control.Controls.Cast<Control>().Select(TextOf)).Where(s => s.Length > 0));
        }
    }
}
