using System;
using System.Windows.Forms;

using System.Security;
using System.Runtime.InteropServices;

namespace com.obrotro.wi.install.gui
{
    /** 
     * <summary>
     *   Wrapper class for IWin32Window hiding unmanaged code calls
     * </summary>
     *
     * <remarks>
     *   Use it to obtain currently active application window and make it parent of other GUI windows or message boxes. It is important because javascript can start new GUI window which is not connected to parent one - it will be hidden behind application window. For the same reason modality of other windows or message boxes can not be enforced without parent window connection.
     * </remarks> 
     */
    public class ForegroundWindowWrapper : IWin32Window
    {
        // hide constructor
        private ForegroundWindowWrapper() {}

        // Provide global access to singleton object
        private static IWin32Window m_foregroundWindow = new ForegroundWindowWrapper();

        /**
         * <summary>
         *  Global access to singleton object
         * </summary>
         *
         * <returns>
         *   Handle to IWin32Window object which wraps handle to process foreground window which is currently active.
         * </returns>
         */
        public static IWin32Window Handle
        {
            // Always the same instance; the window it stands for is resolved each time Handle on
            // the interface is read, not when the object was created.
            get
            {
                // Mono has no user32 to ask for the foreground window: no owner is given there.
                try
                {
                    GetForegroundWindow();
                }
                catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
                {
                    return null;
                }
                return m_foregroundWindow;
            }
        }

        /// <summary>
        /// Suppressing the unmanaged-code security check skips the stack walk on each call to this
        /// native function.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("User32")]
        private static extern IntPtr GetForegroundWindow();

        IntPtr IWin32Window.Handle
        {
            get
            {
                // Returns whichever window is in the foreground at the moment of the call, so
                // parent windows must be taken just before showing a dialog.
                return GetForegroundWindow();
            }
        }
    }
} // namespace com.obrotro.wi.install.gui
