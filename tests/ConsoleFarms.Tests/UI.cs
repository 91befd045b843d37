using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;
using Xunit;

// The dialogs share one UI thread and one queue of expected dialogs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleFarms.Tests
{
    /// <summary>
    /// Drives the console's modal dialogs as a user does: each expected dialog (the screen, the
    /// sub-dialogs its buttons open, the message boxes) is driven once it is on screen.
    /// </summary>
    public static class UI
    {
        static readonly Queue<Tuple<Type, Action<Form>>> expected = new Queue<Tuple<Type, Action<Form>>>();
        static readonly HashSet<Form> seen = new HashSet<Form>();
        static Exception failure;

        /// <summary>The next dialog of type T that opens is handed to drive.</summary>
        public static void Expect<T>(Action<T> drive) where T : Form
        {
            expected.Enqueue(Tuple.Create(typeof(T), (Action<Form>)(f => drive((T)f))));
        }

        /// <summary>The next message box is closed; returns a getter of the message it showed.</summary>
        public static Func<string> ExpectMessage()
        {
            string text = null;
            Expect<CtxMessageBox>(box => { text = Find<Control>(box, "messageTxLinkLabel").Text; box.Close(); });
            return () => text;
        }

        /// <summary>Shows the screen modally, as Console.ShowDialog does, and drives it.</summary>
        public static DialogResult ShowDialog<T>(T form, Action<T> drive) where T : Form
        {
            Expect(drive);
            // The pointer stays in a corner: a dialog that opens under it gets mouse moves before its
            // first paint, which Mono's LinkLabel does not survive (PointInLink before its pieces exist).
            Cursor.Position = new System.Drawing.Point(0, 0);
            failure = null;
            seen.Clear();
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (Timer timer = new Timer { Interval = 30 })
            {
                timer.Tick += delegate
                {
                    if (DateTime.Now > deadline)
                    {
                        Fail(new TimeoutException("dialog left open"));
                    }
                    else if (Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is CtxMessageBox && f.Visible && !seen.Contains(f)
                             && (expected.Count == 0 || expected.Peek().Item1 != typeof(CtxMessageBox))) is Form box)
                    {
                        seen.Add(box);
                        Fail(new Exception("unexpected message: " + Find<Control>(box, "messageTxLinkLabel").Text));
                    }
                    else if (expected.Count > 0)
                    {
                        Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f) && f.GetType() == expected.Peek().Item1);
                        if (open != null)
                        {
                            seen.Add(open);
                            // A dialog kept by its screen may be shown again.
                            open.VisibleChanged += delegate { if (!open.Visible) seen.Remove(open); };
                            Action<Form> next = expected.Dequeue().Item2;
                            open.BeginInvoke(new Action(() => { try { next(open); } catch (Exception e) { Fail(e); } }));
                        }
                    }
                };
                timer.Start();
                try
                {
                    DialogResult result = form.ShowDialog();
                    if (failure != null)
                        throw new Exception("driving the dialogs failed", failure);
                    Assert.True(expected.Count == 0, "not opened: " + string.Join(", ", expected.Select(e => e.Item1.Name)));
                    return result;
                }
                finally
                {
                    expected.Clear();
                    form.Dispose();
                }
            }
        }

        static void Fail(Exception e)
        {
            if (failure == null)
                failure = e;
            expected.Clear();
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                f.Close();
        }

        /// <summary>A text of the console's string resources (its messages).</summary>
        public static string Text(string key)
        {
            return new System.Resources.ResourceManager("Obrotro.WI.SnapIn.Resources.Strings", typeof(CtxMessageBox).Assembly).GetString(key);
        }

        /// <summary>Presses OK and checks that the dialog refuses it with the given message and stays open.</summary>
        public static void Refused(Form form, string messageKey)
        {
            Func<string> message = ExpectMessage();
            Ok(form);
            Assert.Equal(Text(messageKey), message());
            Assert.True(form.Visible);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }

        /// <summary>Types digits over the selected text of a number box, key by key, and tabs out of it.</summary>
        public static void Type(NumericUpDown box, string digits)
        {
            TextBox edit = box.Controls.OfType<TextBox>().Single();
            edit.Focus();
            edit.SelectAll();
            foreach (char digit in digits)
                edit.SelectedText = digit.ToString();
            box.FindForm().SelectNextControl(box, true, true, true, true);
        }

        public static void Ok(Form form) { Click(form, "u_okButton"); }

        public static void Cancel(Form form) { Click(form, "u_cancelButton"); }

        /// <summary>Selects the row of a managed list (by its text) and presses one of its buttons.</summary>
        public static void ListButton(Control list, string item, string button)
        {
            ListView view = Find<ListView>(list, "u_ListView");
            foreach (ListViewItem i in view.Items)
                i.Selected = i.Text == item;
            Click(list, button);
        }

        public static string[] Rows(Control list)
        {
            return Find<ListView>(list, "u_ListView").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }
    }
}
