/*
 * Creates an IShowDialogHost for a parent window. Each call shows the form or common dialog owned
 * by that parent. Every Show or ShowDialog first checks InvokeRequired. If it is true, the method
 * calls itself again through the invoker. That call runs on the owning thread, where the check is
 * false and the dialog is shown. With a null invoker, nothing is marshalled and the call runs on
 * the caller's thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// Makes the dialog host of a parent window: dialogs are shown modal to that window, on the
    /// thread that owns it. A null parent shows them with no owner.
    /// </summary>
    public static class ShowDialogHostFactory
    {
        public static IShowDialogHost CreateInstance(Control parent)
        {
            // A Control is both an IWin32Window and an ISynchronizeInvoke, so one control serves
            // as owner and as the thread to marshal to.
            return CreateInstance(parent, parent);
        }

        public static IShowDialogHost CreateInstance(IWin32Window parent, ISynchronizeInvoke invoker)
        {
            return new WindowDialogHost(parent, invoker);
        }

        private class WindowDialogHost : IShowDialogHost
        {
            private readonly IWin32Window m_parent;
            private readonly ISynchronizeInvoke m_invoker;

            public WindowDialogHost(IWin32Window parent, ISynchronizeInvoke invoker)
            {
                m_parent = parent;
                m_invoker = invoker;
            }

            private bool InvokeRequired
            {
                // A null invoker makes this false, so each call shows its dialog on whatever
                // thread made it.
                get { return m_invoker != null && m_invoker.InvokeRequired; }
            }

            public void Show(Form form)
            {
                if (InvokeRequired)
                {
                    // Invoke blocks until this method has run again on the invoker's thread, so
                    // Show still returns only after the form is shown.
                    m_invoker.Invoke(new Action<Form>(Show), new object[] { form });
                    return;
                }
                form.Show(m_parent);
            }

            public DialogResult ShowDialog(Form form, DialogResult defaultResult)
            {
                if (InvokeRequired)
                {
                    // Invoke returns the nested call's result as an object, so it is cast back to
                    // DialogResult.
                    return (DialogResult)m_invoker.Invoke(new Func<Form, DialogResult, DialogResult>(ShowDialog), new object[] { form, defaultResult });
                }
                return form.ShowDialog(m_parent);
            }

            public DialogResult ShowDialog(CommonDialog commonDialog)
            {
                if (InvokeRequired)
                {
                    return (DialogResult)m_invoker.Invoke(new Func<CommonDialog, DialogResult>(ShowDialog), new object[] { commonDialog });
                }
                return commonDialog.ShowDialog(m_parent);
            }
        }
    }
}
