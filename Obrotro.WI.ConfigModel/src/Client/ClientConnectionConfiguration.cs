/*
 * Client connection settings with their defaults. Keyboard passthrough defaults to full-screen
 * only and virtual COM to off. Every AllowCustomize flag starts false except window size.
 * Overlaying autologon credentials with the ticket and requiring a launch reference start true,
 * while overriding the client name and special-folder redirection start false. The constructor
 * copies each internal constant into its property.
 */
using System;

namespace Obrotro.WI.ConfigModel.Client
{
    public class ClientConnectionConfiguration
    {
        internal const KeyboardPassthroughOption defaultKeyPassthrough = KeyboardPassthroughOption.FULL_SCREEN_ONLY;
        internal const Boolean defaultVirtualCOMEnabled = false;

        internal const Boolean defaultAllowCustomizeBandwidth = false;
        internal const Boolean defaultAllowCustomizeAudio = false;
        internal const Boolean defaultAllowCustomizePrinterMapping = false;
        internal const Boolean defaultAllowCustomizeSpecialFolderRedirection = false;
        internal const Boolean defaultSpecialFolderRedirection = false;
        internal const Boolean defaultAllowCustomizeVirtualCOM = false;
        internal const Boolean defaultAllowCustomizeWinColor = false;
        /// <summary>
        /// The only customization the user is allowed by default.
        /// </summary>
        internal const Boolean defaultAllowCustomizeWinSize = true;
        internal const Boolean defaultAllowCustomizeKeyPassthrough = false;

        /// <summary>
        /// These three flags are separate from the customization flags, and two of them default to
        /// true.
        /// </summary>
        internal const Boolean defaultOverlayAutologonCredsWithTicket = true;
        internal const Boolean defaultOverrideIcaClientname = false;
        internal const Boolean defaultRequireLaunchReference = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientConnectionConfiguration()
        {
            VirtualCOMEnabled = defaultVirtualCOMEnabled;
            KeyPassthrough = defaultKeyPassthrough;

            AllowCustomizeBandwidth = defaultAllowCustomizeBandwidth;
            AllowCustomizeAudio = defaultAllowCustomizeAudio;
            AllowCustomizePrinterMapping = defaultAllowCustomizePrinterMapping;
            AllowCustomizeSpecialFolderRedirection = defaultAllowCustomizeSpecialFolderRedirection;
            SpecialFolderRedirection = defaultSpecialFolderRedirection;
            AllowCustomizeVirtualCOM = defaultAllowCustomizeVirtualCOM;
            AllowCustomizeWinColor = defaultAllowCustomizeWinColor;
            AllowCustomizeWinSize = defaultAllowCustomizeWinSize;
            AllowCustomizeKeyPassthrough = defaultAllowCustomizeKeyPassthrough;

            OverlayAutologonCredsWithTicket = defaultOverlayAutologonCredsWithTicket;
            OverrideIcaClientname = defaultOverrideIcaClientname;
            RequireLaunchReference = defaultRequireLaunchReference;
        }

        public Boolean VirtualCOMEnabled { get; set; }
        public KeyboardPassthroughOption KeyPassthrough { get; set; }


        public Boolean AllowCustomizeBandwidth { get; set; }
        public Boolean AllowCustomizeAudio { get; set; }
        public Boolean AllowCustomizePrinterMapping { get; set; }
        public Boolean AllowCustomizeSpecialFolderRedirection { get; set; }
        public Boolean SpecialFolderRedirection { get; set; }
        public Boolean AllowCustomizeVirtualCOM { get; set; }
        public Boolean AllowCustomizeWinColor { get; set; }
        public Boolean AllowCustomizeWinSize { get; set; }
        public Boolean AllowCustomizeKeyPassthrough { get; set; }


        public Boolean OverlayAutologonCredsWithTicket { get; set; }
        public Boolean OverrideIcaClientname { get; set; }
        public Boolean RequireLaunchReference { get; set; }
    }
}
