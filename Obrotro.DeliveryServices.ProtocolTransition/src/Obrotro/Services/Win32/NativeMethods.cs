/*
 * Wraps four Win32 calls, OpenProcess, DuplicateHandle, CloseHandle and TranslateName, behind
 * public methods that check on every call whether the Mono runtime is loaded. Under Mono they
 * route to Win32StandIn; otherwise they go to the private DllImport declarations.
 * SafeProcessHandle and SafeToken release through CloseHandle here, so the same routing applies to
 * their cleanup.
 */
namespace Obrotro.Services.Win32
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Win32 calls used for protocol transition (kernel32, secur32).
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Capacity of the buffer that receives a translated account name.
        /// </summary>
        public const int DEFAULT_TRANSLATE_NAME_BUFFER_SIZE = 1024;

        [Flags]
        public enum ProcessAccessFlags : uint
        {
            /// <summary>
            /// Lets the opened process handle serve as the source or target process of
            /// DuplicateHandle.
            /// </summary>
            DupHandle = 0x0040
        }

        /// <summary>
        /// These values reach TranslateNameW unchanged, or cast to int for Win32StandIn, so they
        /// must keep the Win32 EXTENDED_NAME_FORMAT numbers.
        /// </summary>
        public enum EXTENDED_NAME_FORMAT
        {
            NameSamCompatible = 2,
            NameUserPrincipal = 8
        }

        // Under Mono, which has neither kernel32 nor secur32, these calls go to the stand-ins in
        // stubs/win32-pts.
        public static IntPtr OpenProcess(ProcessAccessFlags dwDesiredAccess, bool bInheritHandle, uint dwProcessId)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Win32StandIn.Kernel32.OpenProcess((uint)dwDesiredAccess, bInheritHandle, dwProcessId);
            }
            // Returns zero on failure; a nonzero handle must be closed, for example by wrapping it
            // in an owning SafeProcessHandle.
            return Win32OpenProcess(dwDesiredAccess, bInheritHandle, dwProcessId);
        }

        /// <summary>
        /// The safe handles keep the source process and token open for the length of the call. The
        /// new handle comes back as a bare IntPtr because, when the target is another process, it
        /// is valid only in that process's handle table.
        /// </summary>
        public static bool DuplicateHandle(SafeProcessHandle hSourceProcessHandle, SafeToken hSourceHandle, SafeProcessHandle hTargetProcessHandle, out IntPtr lpTargetHandle, uint dwDesiredAccess, bool bInheritHandle, uint dwOptions)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Win32StandIn.Kernel32.DuplicateHandle(hSourceProcessHandle, hSourceHandle, hTargetProcessHandle, out lpTargetHandle, dwDesiredAccess, bInheritHandle, dwOptions);
            }
            return Win32DuplicateHandle(hSourceProcessHandle, hSourceHandle, hTargetProcessHandle, out lpTargetHandle, dwDesiredAccess, bInheritHandle, dwOptions);
        }

        public static bool CloseHandle(IntPtr hObject)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Win32StandIn.Kernel32.CloseHandle(hObject);
            }
            return Win32CloseHandle(hObject);
        }

        /// <summary>
        /// nSize goes in as the capacity of lpTranslatedName in characters, such as
        /// DEFAULT_TRANSLATE_NAME_BUFFER_SIZE, and is updated by the call.
        /// </summary>
        public static bool TranslateName(string lpAccountName, EXTENDED_NAME_FORMAT AccountNameFormat, EXTENDED_NAME_FORMAT DesiredNameFormat, StringBuilder lpTranslatedName, ref uint nSize)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return Win32StandIn.Secur32.TranslateName(lpAccountName, (int)AccountNameFormat, (int)DesiredNameFormat, lpTranslatedName, ref nSize);
            }
            return Win32TranslateName(lpAccountName, AccountNameFormat, DesiredNameFormat, lpTranslatedName, ref nSize);
        }

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", SetLastError = true)]
        private static extern IntPtr Win32OpenProcess(ProcessAccessFlags dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwProcessId);

        [DllImport("kernel32.dll", EntryPoint = "DuplicateHandle", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool Win32DuplicateHandle(SafeProcessHandle hSourceProcessHandle, SafeToken hSourceHandle, SafeProcessHandle hTargetProcessHandle, out IntPtr lpTargetHandle, uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwOptions);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool Win32CloseHandle(IntPtr hObject);

        /// <summary>
        /// TranslateNameW returns a one-byte BOOLEAN, hence U1 rather than the four-byte Bool used
        /// for the kernel32 calls; SetLastError lets callers read the failure code through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("secur32.dll", CharSet = CharSet.Unicode, EntryPoint = "TranslateNameW", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool Win32TranslateName(string lpAccountName, EXTENDED_NAME_FORMAT AccountNameFormat, EXTENDED_NAME_FORMAT DesiredNameFormat, StringBuilder lpTranslatedName, ref uint nSize);
    }
}
