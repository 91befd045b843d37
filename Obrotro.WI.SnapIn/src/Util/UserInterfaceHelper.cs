using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn.Util
{
    internal static class UserInterfaceHelper
    {
        /// <summary>
        /// Enable double buffering in a list view. 
        /// By default listview control performs rendering directly into the framebuffer. 
        /// So there will be flicker when adding items. Double buffering will fix the problem by rendering the
        /// control to an off-screen device context (known as a back buffer) and then copying the contents of that surface to your on-screen display.
        /// </summary>
        /// <param name="listView">the list view that needs to perform double buffering</param>
        public static void EnableListViewDoubleBuffering(ListView listView)
        {
            // Reading the existing style first keeps the other extended styles when the
            // double-buffer bit is ORed in. Reading Handle creates the window handle if it does
            // not exist yet.
            int style = (int) NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_GETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, IntPtr.Zero);            
            style |= NativeMethods.LVS_EX_DOUBLEBUFFER;
            NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_SETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, (IntPtr)style); 
        }

        public static void SetWindowTheme(IWin32Window window, string subAppName, string subIdList)
        {
            NativeMethods.SetWindowTheme(window.Handle, subAppName, subIdList);
        }
    }
}
