using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// What the system says about assistive technology: whether a screen reader runs, whether high
    /// contrast is on, and telling it where the focus went. Outside Windows no screen reader is
    /// reported and no focus event is sent.
    /// </summary>
    internal static class Accessibility
    {
        private const uint SPI_GETSCREENREADER = 0x0046;
        private const uint EVENT_OBJECT_FOCUS = 0x8005;
        private const int OBJID_CLIENT = -4;
        private const int CHILDID_SELF = 0;

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref bool pvParam, uint fWinIni);

        [DllImport("user32.dll")]
        private static extern void NotifyWinEvent(uint eventId, IntPtr hwnd, int idObject, int idChild);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public static bool IsScreenReaderOn
        {
            get
            {
                bool screenReader = false;
                return IsWindows && SystemParametersInfo(SPI_GETSCREENREADER, 0, ref screenReader, 0) && screenReader;
            }
        }

        public static bool isHighContrastOn()
        {
            return SystemInformation.HighContrast;
        }

        /// <summary>
        /// Tells the screen reader that the control has the focus.
        /// </summary>
        public static void NotifyFocus(Control control)
        {
            if (IsWindows)
            {
                NotifyWinEvent(EVENT_OBJECT_FOCUS, control.Handle, OBJID_CLIENT, CHILDID_SELF);
            }
        }
    }
}
