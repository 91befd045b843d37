/*
 * Wraps a native dialog window handle so managed code can hide it, show it, or set the text of one
 * of its controls through user32 calls.
 */
using System;
using System.Runtime.InteropServices;

namespace com.obrotro.wi.install.gui
{
    public class SelfExtractorDialog
    {
        private IntPtr handle;

        [DllImport("user32.dll", EntryPoint = "ShowWindow", SetLastError = true)]
        static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetDlgItemText", SetLastError = true)]
        static extern bool SetDlgItemText(IntPtr hDlg, Int32 nIDDlgItem, String lpString);

        public SelfExtractorDialog(IntPtr handle)
        {
            this.handle = handle;
        }

        public void hideDialog()
        {
            // Command 0 hides the window.
            ShowWindow(handle, 0);
        }

        public void showDialog()
        {
            // Command 9 restores a minimized window before showing it.
            ShowWindow(handle, 9);
        }

        public void setMessage(String message)
        {
            SetDlgItemText(handle, 1000, message);
        }
    }
}
