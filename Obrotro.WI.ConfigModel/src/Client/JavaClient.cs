/*
 * Java client settings for remote deployment. It has a customization flag, off by default, and
 * per-package switches. Clipboard, config UI, printer mapping, SecureICA and SSL packages start
 * on, while audio, drive mapping and ZeroLatencey start off. The base constructor leaves the
 * client disabled.
 */
using System;

namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// JavaPackageType class used to contain default values and capture 
    /// filter settings.
    /// </summary>
    public class JavaClient : Client
    {
        internal const bool defaultAllowCustomizeJavaPackages = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public JavaClient(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
            AllowCustomizeJavaPackages = defaultAllowCustomizeJavaPackages;

            AudioPackageEnabled = false;
            ClientDriveMappingPackageEnabled = false;
            ClipboardPackageEnabled = true;
            ConfigUIPackageEnabled = true;
            PrinterMappingPackageEnabled = true;
            SecureICAPackageEnabled = true;
            SSLPackageEnabled = true;
            ZeroLatenceyPackageEnabled = false;
        }

        public Boolean AllowCustomizeJavaPackages { get; set; }
        public Boolean AudioPackageEnabled { get; set; }
        public Boolean ClientDriveMappingPackageEnabled { get; set; }
        public Boolean ClipboardPackageEnabled { get; set; }
        public Boolean ConfigUIPackageEnabled { get; set; }
        public Boolean PrinterMappingPackageEnabled { get; set; }
        public Boolean SecureICAPackageEnabled { get; set; }
        public Boolean SSLPackageEnabled { get; set; }
        public Boolean ZeroLatenceyPackageEnabled { get; set; }
    }
}
