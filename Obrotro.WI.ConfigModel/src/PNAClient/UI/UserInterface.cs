using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    /// <summary>
    /// Handles UI part of PNAClient configuration.
    /// </summary>
    public class UserInterface
    {
        /// <summary>
        /// Contructor create all UI component objects for an instance of pna configurationf.
        /// </summary>
        public UserInterface(RedirectableURL source, Logon logon, ShortcutDisplay shortcuts, RefreshPolicy refresh, Reconnect reconnect)
        {
            // References are kept as given, so changes made through these objects show in the
            // flags below.
            ConfigSource = source;
            LogonMode = logon;
            ShortcutDisplay = shortcuts;
            RefreshAppsPolicy = refresh;
            Reconnect = reconnect;
        }

        /// <summary>
        /// Stores configuration source url.
        /// </summary>
        public RedirectableURL ConfigSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores logon mode.
        /// </summary>
        public Logon LogonMode
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores shortcut display configuration.
        /// </summary>
        public ShortcutDisplay ShortcutDisplay
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores refresh policy for application enumeration. 
        /// </summary>
        public RefreshPolicy RefreshAppsPolicy
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stores reconnect options.
        /// </summary>
        public Reconnect Reconnect
        {
            get;
            private set;
        }
        
        //#################################################################################//
        // This part can be returned to the W.I. server instead of the complete config     //
        //#################################################################################//
        /// <summary>
        /// Indicates whether any of the component in serverssettings is user settable. 
        /// W.I. server will return all client parameters when this property returns true and none otherwise.
        /// </summary>
        public bool ServerSettings
        {
            get
            {
                bool urlModifiable = ConfigSource.Modifiable;
                bool modeModifiable = LogonMode.Modifiable;

                // True when either the source URL or the logon mode can be changed by the user.
                return urlModifiable || modeModifiable;
            }
        }

        /// <summary>
        /// Indicates whether any of the component in ShortcutDisplaySettings is user settable. 
        /// W.I. server will return all client parameters when this property returns true and none otherwise.
        /// </summary>
        public bool ShortcutDisplaySettings
        {
            get
            {
                StartMenu startmenu = ShortcutDisplay.MenuConfig;
                Desktop desktop = ShortcutDisplay.DesktopConfig;

                // A group counts as settable if any one of its flags is modifiable.
                bool startmenuModifiable = startmenu.Enabled.Modifiable || startmenu.FolderName.Modifiable;
                bool desktopModifiable = desktop.Enabled.Modifiable || desktop.FolderName.Modifiable;
                bool systrayModifiable = ShortcutDisplay.SysTrayConfig.Enabled.Modifiable;

                return startmenuModifiable || desktopModifiable || systrayModifiable;
            }
        }

        /// <summary>
        /// Indicates whether any of the component in RefreshPolicies is user settable. 
        /// W.I. server will return all client parameters when this property returns true and none otherwise.
        /// </summary>
        public bool RefreshSettings
        {
            get
            {
                // These names are swapped against the properties they read; the OR result is the
                // same either way.
                bool appLaunchModifiable = RefreshAppsPolicy.OnApplicationEnumeration.Modifiable;
                bool appEnumerationModifiable = RefreshAppsPolicy.OnApplicationLaunch.Modifiable;
                bool pollModifiable = RefreshAppsPolicy.Poll.Modifiable;

                return appLaunchModifiable || appEnumerationModifiable || pollModifiable;
            }
        }

        /// <summary>
        /// Indicates whether any of the component in ReconnectSettings is user settable. 
        /// W.I. server will return all client parameters when this property returns true and none otherwise.
        /// </summary>
        public bool ReconnectSettings
        {
            get
            {
                // True when either reconnect path can be changed by the user.
                bool fromButtonSettable = Reconnect.FromButton.Modifiable;
                bool fromLogonSettable = Reconnect.FromLogon.Modifiable;

                return fromButtonSettable || fromLogonSettable;
            }
        }
    }

    /// <summary>
    /// Stores reconnect option value.
    /// </summary>
    public class UserSettableReconnectOption : UserSettable
    {
        public UserSettableReconnectOption()
        {
        }
        /// <summary>
        /// Stores reconnect option value.
        /// </summary>
        public WI.ConfigModel.UI.ReconnectOption Value
        {
            get;
            set;
        }
    }
}
