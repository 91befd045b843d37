/*
 * Checks whether a named registry value exists under a key below the HKLM root by calling the
 * native registry functions directly. The key is opened with the access mask in
 * KeyAccess_See64BitFrom32bit, the value is queried without reading its data, and the key handle
 * is closed in a finally block. The return code of each step is logged. The method returns true
 * only when both the open and the query succeed.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install
{
    /**
     * <summary>
     * Contains native methods for accessing windows registry values.
     * </summary>
     */
    public static class NativeRegUtil
    {
        private const uint KeyTypeNone = 0;
        private const uint KeyAccess_See64BitFrom32bit = 131353;
        private const int SUCCESS_ERROR_CODE = 0;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegOpenKeyEx(UIntPtr hkey, string lpSubKey, uint ulOptions, uint samDesired, ref UIntPtr phkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hkey, string lpValueName, IntPtr lpReserved, ref uint lpType, byte[] lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegCloseKey(UIntPtr hkey);

        /// <summary>
        /// unchecked lets the negative constant be cast to uint for this predefined root handle.
        /// </summary>
        private static UIntPtr HKLM = new UIntPtr(unchecked((uint)-2147483646));

        /**
         * <summary>
         * Checks if given value exists under given key respecting the 32bit/64bit registry separation on 64bit Windows.
         * </summary>
         * 
         * <returns>True or false</returns>
         */
        public static bool Is64bitValuePresent(string keyName, string valueName)
        {
            UIntPtr hkPtr = UIntPtr.Zero;
            
            Logger.getLogger().log(null, "NativeRegUtil: Is64bitValuePresent for key: " + keyName + " value: " + valueName, MessageSeverity.INFO);

            try
            {
                // Any nonzero code, such as a missing key or denied access, gives false rather
                // than an exception.
                int rc = RegOpenKeyEx(HKLM, keyName, KeyTypeNone, KeyAccess_See64BitFrom32bit, ref hkPtr);
                Logger.getLogger().log(null, "NativeRegUtil: RegOpenKeyEx returned " + rc, MessageSeverity.INFO);
                if (rc != 0)
                {
                    return false;
                }

                uint typeRetVal = 0;
                uint dataLen = 0;
                // With a null data buffer the call reports only the type and size, so success
                // means the value exists whatever it holds.
                rc = RegQueryValueEx(hkPtr, valueName, IntPtr.Zero, ref typeRetVal, null, ref dataLen);
                Logger.getLogger().log(null, "NativeRegUtil: RegQueryValueEx returned " + rc, MessageSeverity.INFO);

                return (SUCCESS_ERROR_CODE == rc ? true : false);
            }
            finally
            {
                // hkPtr starts at zero, so only a handle filled in by the open gets closed, on
                // every return path.
                if (hkPtr != UIntPtr.Zero)
                {
                    RegCloseKey(hkPtr);
                }
            }
        }
    }
}// namespace
