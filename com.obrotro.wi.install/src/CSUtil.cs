using System;
using System.Globalization;
using System.IO;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.util;

namespace com.obrotro.wi.install
{
    /// <summary>
    /// Utility class for providing common services to Custom Actions
    /// </summary>
    public partial class CSUtil
    {
        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        private CSUtil(){ /* Empty private constructor */ }

        /// <summary>
        /// Converts a hexadecimal integer represented as a string into an integer
        /// </summary>
        /// <param name="handle">Hexadecimal number as a string</param>
        /// <returns>the number as an integer</returns>
        public static int ParseHandle(String handle)
        {
            // Parse throws on null, empty or non-hex input and on values above FFFFFFFF; a "0x"
            // prefix is not accepted.
            uint nativeAddr = UInt32.Parse(handle, NumberStyles.HexNumber);
            // The unchecked cast keeps all 32 bits, so handles above 0x7FFFFFFF come back
            // negative; for example "FFFFFFFE" gives -2.
            int nativeHandle = (int)nativeAddr;
            return nativeHandle;
        }

        /// <summary>
        /// Returns the version of MMC installed on the box.
        /// </summary>
        /// <returns>MMC version</returns>
        public static VersionNumber GetMMCVersion()
        {
            VersionNumber mmcVersion = null;
            try
            {
                int major, minor;
                // The double cast through object lets the COM object be cast to the interface at
                // run time; this throws if that interface is not available.
                IMMCVersionInfo versionInfo = (IMMCVersionInfo)(object)new MMCVersionInfo();
                versionInfo.GetMMCVersion(out major, out minor);
                mmcVersion = new VersionNumber(new int[] { major, minor });
            }
            catch (Exception e)
            {
                // Every failure is logged and swallowed, so callers must handle a null result.
                Logger.getLogger().log(typeof(CSUtil).Name, "Unable to obtain version of MMC framework: " + e.StackTrace, MessageSeverity.ERROR);
            }
            // This is null whenever the COM call or the version construction failed.
            return mmcVersion;
        }

        /// <summary>
        /// Checks all the files in the specified directory (recurses) to ensure they are NOT read only
        /// </summary>
        /// <param name="path">Directory to check (with child folders)</param>
        public static void ensureNoReadOnlyFiles(String path)
        {
            if (Directory.Exists(path))
            {
                foreach (String file in Directory.GetFiles(path))
                {
                    FileAttributes oldAttributes = File.GetAttributes(file);
                    FileAttributes newAttributes = oldAttributes;
                    // Only the read-only bit is cleared, so hidden, system and other attributes
                    // are kept.
                    newAttributes &= ~FileAttributes.ReadOnly;
                    File.SetAttributes(file, newAttributes);
                }

                // Files are cleared before recursing, and a missing path is skipped without an
                // error.
                foreach (String subDirectory in Directory.GetDirectories(path))
                {
                    ensureNoReadOnlyFiles(subDirectory);
                }
            }
        }

        #region IMMCVersionInfo interface

        /// <summary>
        /// Interface to the underlying MMC code which determines the version of MMC installed on the machine.
        /// </summary>
        [System.Runtime.InteropServices.ComImportAttribute()]
        [System.Runtime.InteropServices.GuidAttribute("A8D2C5FE-CDCB-4b9d-BDE5-A27343FF54BC")]
        [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        private interface IMMCVersionInfo
        {
            /// <summary>
            /// Determines the major and minor version of MMC installed on the box
            /// </summary>
            /// <param name="major">major version number</param>
            /// <param name="minor">minor version number</param>
            void GetMMCVersion([System.Runtime.InteropServices.OutAttribute()] out int major, [System.Runtime.InteropServices.OutAttribute()] out int minor);
        }
        #endregion
    }
}
