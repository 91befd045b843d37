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
            DupHandle = 0x0040
        }

        public enum EXTENDED_NAME_FORMAT
        {
            NameSamCompatible = 2,
            NameUserPrincipal = 8
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(ProcessAccessFlags dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DuplicateHandle(SafeProcessHandle hSourceProcessHandle, SafeToken hSourceHandle, SafeProcessHandle hTargetProcessHandle, out IntPtr lpTargetHandle, uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwOptions);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("secur32.dll", CharSet = CharSet.Unicode, EntryPoint = "TranslateNameW", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool TranslateName(string lpAccountName, EXTENDED_NAME_FORMAT AccountNameFormat, EXTENDED_NAME_FORMAT DesiredNameFormat, StringBuilder lpTranslatedName, ref uint nSize);
    }
}
