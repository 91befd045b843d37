/*
 * Gathers the names, paths and literals that reading and writing the PNA client file share, as
 * compile-time constants and fixed arrays. Each path constant is built by concatenating element
 * names through private prefixes, so changing one element name moves every path that passes
 * through it. The child-order arrays are independent of the paths: they repeat the same names, and
 * the two must be kept in step by hand.
 */
using System;

namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// Names of the PNA client configuration file (config.xml): the element names (*_NAME), the
    /// XPaths of the settings from the document (*_ELEMENT and *_TAB), the child orders that the
    /// generator writes (*_NAMES), the default request files and the value words. Values read by
    /// the parser are compared upper-cased, so their words are upper case here.
    /// </summary>
    public sealed class PNAClientKeys
    {
        /// <summary>
        /// The private constructor, together with sealed, means no instance can be made from
        /// outside the class; it serves only as a holder of constants and static arrays.
        /// </summary>
        private PNAClientKeys()
        {
        }

        //
        // Element and attribute names
        //
        public const String ROOT_NAME                       = "PNAgent_Configuration";
        /// <summary>
        /// FileCleanup groups the three shortcut-removal switches reached by the SHORTCUT_REMOVAL_*
        /// paths. FILE_CLEANUP_NAMES writes them as Logoff, Exit, RefreshApp, which is not the
        /// order in which these names are declared.
        /// </summary>
        public const String FILE_CLEANUP_NAME               = "FileCleanup";
        public const String EXIT_NAME                       = "Exit";
        public const String LOGOFF_NAME                     = "Logoff";
        public const String REFRESH_APP_NAME                = "RefreshApp";
        public const String DIRECTORY_DEPTH_NAME            = "directoryDepth";
        /// <summary>
        /// FolderDisplay is a root child holding StartMenuDisplay, DesktopDisplay and
        /// SystemTrayDisplay. It is a different element from the UserInterface child
        /// FolderDisplaySettings, whose constant is SHORTCUT_DISPLAY_SETTINGS_NAME.
        /// </summary>
        public const String FOLDER_DISPLAY_NAME             = "FolderDisplay";
        public const String MENU_DISPLAY_NAME               = "StartMenuDisplay";
        public const String DESKTOP_DISPLAY_NAME            = "DesktopDisplay";
        public const String SYSTRAY_DISPLAY_NAME            = "SystemTrayDisplay";
        public const String ENABLED_NAME                    = "Enabled";
        public const String ROOT_FOLDER_NAME                = "RootFolder";
        public const String ICON_NAME                       = "Icon";
        public const String NAME_NAME                       = "Name";
        public const String DI_NAME                         = "DesktopIntegration";
        public const String START_MENU_NAME                 = "StartMenu";
        public const String DESKTOP_NAME                    = "Desktop";
        public const String CONFIG_FILE_NAME                = "ConfigurationFile";
        public const String LOCATION_NAME                   = "Location";
        /// <summary>
        /// Request elements use three location names (Location, Smartcard_Location and
        /// Integrated_Location), which is why Enumeration, Resource and Reconnect each get a *_LOC,
        /// *_SC_LOC and *_IA_LOC path.
        /// </summary>
        public const String SC_LOCATION_NAME                = "Smartcard_Location";
        public const String IA_LOCATION_NAME                = "Integrated_Location";
        public const String REFRESH_NAME                    = "Refresh";
        public const String ON_APP_START_NAME               = "OnApplicationStart";
        public const String ON_APP_ENUM_NAME                = "OnApplicationEnumeration";
        public const String POLL_NAME                       = "Poll";
        public const String PERIOD_NAME                     = "Period";
        /// <summary>
        /// modifiable and forcedefault, like directoryDepth, start lower case. XML names are
        /// case-sensitive, so their case here must match the file exactly.
        /// </summary>
        public const String MODIFIABLE_NAME                 = "modifiable";
        public const String FORCEDEFAULT_NAME               = "forcedefault";
        public const String REQUEST_NAME                    = "Request";
        public const String ENUMERATION_NAME                = "Enumeration";
        public const String RESOURCE_NAME                   = "Resource";
        public const String RECONNECT_NAME                  = "Reconnect";
        /// <summary>
        /// Change_Password is the element under Request, while CHANGE_PASSWORD_NAME is
        /// ChangePassword, a root child holding Allow and Method. The underscore is the only
        /// difference in their text, so swapping the two constants moves a path to the wrong
        /// element.
        /// </summary>
        public const String CHANGE_PASSWORD_LOCATION_NAME   = "Change_Password";
        public const String FAILOVER_NAME                   = "Failover";
        public const String LOGON_NAME                      = "Logon";
        public const String LOGON_METHOD_NAME               = "LogonMethod";
        public const String SUPPORT_NDS_NAME                = "SupportNDS";
        public const String NDS_SETTINGS_NAME               = "NDS_Settings";
        public const String NDS_TREE_NAME                   = "DefaultTree";
        public const String SAVE_PASSWORD_NAME              = "EnableSavePassword";
        public const String ENABLE_KERBEROS_NAME            = "EnableKerberos";
        public const String CAPTURE_SC_PIN_NAME             = "CaptureSmartcardPin";
        public const String SC_PROMPT_AUTOLOGON_NAME        = "SmartcardAutoLogon";
        public const String UI_NAME                         = "UserInterface";
        public const String SERVER_SETTINGS_NAME            = "ServerSettings";
        public const String SHORTCUT_DISPLAY_SETTINGS_NAME  = "FolderDisplaySettings";
        public const String REFRESH_SETTINGS_NAME           = "RefreshSettings";
        public const String RECONNECT_SETTINGS_NAME         = "ReconnectSettings";
        public const String RECONNECT_OPTIONS_NAME          = "ReconnectOptions";
        public const String RECONNECT_AT_LOGON_NAME         = "ReconnectFromLogon";
        public const String RECONNECT_BY_BUTTON_NAME        = "ReconnectFromButton";
        public const String ACTIVE_NAME                     = "Active";
        public const String DISCONNECTED_NAME               = "Disconnected";
        public const String SESSION_OPTIONS_NAME            = "ICA_Options";
        public const String DISPLAY_SIZE_NAME               = "DisplaySize";
        public const String COLOR_DEPTH_NAME                = "ColorDepth";
        public const String AUDIO_NAME                      = "Audio";
        public const String KEY_PASSTHROUGH_NAME            = "TransparentKeyPassthrough";
        public const String SPECIAL_FOLDER_REDIRECTION_NAME = "SpecialFolderRedirection";
        public const String TEMPLATE_FILE_NAME              = "TemplateFile";
        public const String OPTIONS_NAME                    = "Options";
        public const String MODE_NAME                       = "Mode";
        public const String PERCENT_NAME                    = "Percent";
        public const String DIMENSI0N_NAME                  = "Dimension";
        public const String WIDTH_NAME                      = "Width";
        public const String HEIGHT_NAME                     = "Height";
        public const String APP_ACCESS_NAME                 = "AppAccess";
        public const String CHANGE_PASSWORD_NAME            = "ChangePassword";
        public const String ALLOW_CHANGE_PASSWORD_NAME      = "Allow";
        public const String CHANGE_PASSWORD_METHOD_NAME     = "Method";

        //
        // Locations of the settings in the document
        //
        private const String ROOT = ROOT_NAME + "/";
        /// <summary>
        /// Each private prefix ends in a slash so that a name can be appended directly; for
        /// example, ENUMERATION becomes PNAgent_Configuration/Request/Enumeration/. Paths that name
        /// an element itself, such as LOGON_ELEMENT, are built from ROOT plus the name rather than
        /// from the prefix, so they carry no trailing slash.
        /// </summary>
        private const String CONFIG_FILE = ROOT + CONFIG_FILE_NAME + "/";
        private const String ENUMERATION = ROOT + REQUEST_NAME + "/" + ENUMERATION_NAME + "/";
        private const String RESOURCE = ROOT + REQUEST_NAME + "/" + RESOURCE_NAME + "/";
        private const String RECONNECT = ROOT + REQUEST_NAME + "/" + RECONNECT_NAME + "/";
        private const String LOGON = ROOT + LOGON_NAME + "/";
        private const String FOLDER_DISPLAY = ROOT + FOLDER_DISPLAY_NAME + "/";
        private const String SESSION = ROOT + SESSION_OPTIONS_NAME + "/";
        /// <summary>
        /// DISPLAY_OPTIONS sits one level below SESSION, at
        /// PNAgent_Configuration/ICA_Options/DisplaySize/Options/. The Mode, Percent and Dimension
        /// paths all hang from it.
        /// </summary>
        private const String DISPLAY_OPTIONS = SESSION + DISPLAY_SIZE_NAME + "/" + OPTIONS_NAME + "/";
        private const String UI = ROOT + UI_NAME + "/";

        /// <summary>
        /// These paths have no leading slash, so as XPath they are relative; evaluated against the
        /// document node, the first step matches the PNAgent_Configuration root element. Traced
        /// through, LOGON_METHOD_ELEMENT is PNAgent_Configuration/Logon/LogonMethod and
        /// NDS_TREE_ELEMENT is PNAgent_Configuration/Logon/NDS_Settings/DefaultTree.
        /// </summary>
        public const String LOGON_ELEMENT                   = ROOT + LOGON_NAME;
        public const String LOGON_METHOD_ELEMENT            = LOGON + LOGON_METHOD_NAME;
        public const String SUPPORT_NDS_ELEMENT             = LOGON + SUPPORT_NDS_NAME;
        public const String NDS_TREE_ELEMENT                = LOGON + NDS_SETTINGS_NAME + "/" + NDS_TREE_NAME;
        public const String SAVE_PASSWORD_ELEMENT           = LOGON + SAVE_PASSWORD_NAME;
        /// <summary>
        /// The field is named ENFORCE, but its path ends in EnableKerberos, the text of
        /// ENABLE_KERBEROS_NAME.
        /// </summary>
        public const String ENFORCE_KERBEROS_ELEMENT        = LOGON + ENABLE_KERBEROS_NAME;
        public const String CAPTURE_SC_PIN_ELEMENT          = LOGON + CAPTURE_SC_PIN_NAME;
        public const String SC_PROMPT_AUTOLOGON_ELEMENT     = LOGON + SC_PROMPT_AUTOLOGON_NAME;

        /// <summary>
        /// These two resolve to PNAgent_Configuration/ChangePassword/Allow and
        /// PNAgent_Configuration/ChangePassword/Method. CHANGE_PASSWORD_REQ_LOC_ELEMENT instead
        /// goes through Request/Change_Password.
        /// </summary>
        public const String ALLOW_CHANGE_PASSWORD_ELEMENT   = ROOT + CHANGE_PASSWORD_NAME + "/" + ALLOW_CHANGE_PASSWORD_NAME;
        public const String CHANGE_PASSWORD_METHOD_ELEMENT  = ROOT + CHANGE_PASSWORD_NAME + "/" + CHANGE_PASSWORD_METHOD_NAME;

        /// <summary>
        /// The four tab paths are the UserInterface children, in the same order as UI_NAMES. Each
        /// ends at the element itself, e.g. PNAgent_Configuration/UserInterface/ServerSettings.
        /// </summary>
        public const String SERVER_SETTINGS_TAB             = UI + SERVER_SETTINGS_NAME;
        public const String SHORTCUT_DISPLAY_SETTINGS_TAB   = UI + SHORTCUT_DISPLAY_SETTINGS_NAME;
        public const String REFRESH_SETTINGS_TAB            = UI + REFRESH_SETTINGS_NAME;
        public const String RECONNECT_SETTINGS_TAB          = UI + RECONNECT_SETTINGS_NAME;

        /// <summary>
        /// DESKTOP_FOLDER_NAME_ELEMENT goes two levels below DesktopDisplay, to Icon/Name, which
        /// fits DESKTOP_DISPLAY_NAMES writing Enabled and then Icon. The menu folder instead sits
        /// directly under StartMenuDisplay as RootFolder.
        /// </summary>
        public const String DESKTOP_DISPLAY_ENABLED_ELEMENT = FOLDER_DISPLAY + DESKTOP_DISPLAY_NAME + "/" + ENABLED_NAME;
        public const String DESKTOP_FOLDER_NAME_ELEMENT     = FOLDER_DISPLAY + DESKTOP_DISPLAY_NAME + "/" + ICON_NAME + "/" + NAME_NAME;
        public const String MENU_DISPLAY_ENABLED_ELEMENT    = FOLDER_DISPLAY + MENU_DISPLAY_NAME + "/" + ENABLED_NAME;
        public const String MENU_FOLDER_ELEMENT             = FOLDER_DISPLAY + MENU_DISPLAY_NAME + "/" + ROOT_FOLDER_NAME;
        public const String SYS_TRAY_ENABLED_ELEMENT        = FOLDER_DISPLAY + SYSTRAY_DISPLAY_NAME + "/" + ENABLED_NAME;

        /// <summary>
        /// DesktopIntegration has its own StartMenu and Desktop children, separate from
        /// StartMenuDisplay and DesktopDisplay under FolderDisplay.
        /// </summary>
        public const String DI_START_MENU_ELEMENT           = ROOT + DI_NAME + "/" + START_MENU_NAME;
        public const String DI_DESKTOP_ELEMENT              = ROOT + DI_NAME + "/" + DESKTOP_NAME;

        public const String SESSION_OPTIONS_ELEMENT         = ROOT + SESSION_OPTIONS_NAME;
        public const String SESSION_TEMPLATE_FILE_ELEMENT   = SESSION + TEMPLATE_FILE_NAME;
        /// <summary>
        /// Key passthrough, audio and colour depth each keep their value in an Options child, so
        /// their paths end in /Options. TemplateFile, by contrast, is a direct child of
        /// ICA_Options.
        /// </summary>
        public const String SESSION_KEY_PASSTHROUGH_ELEMENT = SESSION + KEY_PASSTHROUGH_NAME + "/" + OPTIONS_NAME;
        public const String SESSION_AUDIO_ELEMENT           = SESSION + AUDIO_NAME + "/" + OPTIONS_NAME;
        public const String SESSION_COLOR_ELEMENT           = SESSION + COLOR_DEPTH_NAME + "/" + OPTIONS_NAME;
        public const String SESSION_MODE_ELEMENT            = DISPLAY_OPTIONS + MODE_NAME;
        public const String SESSION_AREA_ELEMENT            = DISPLAY_OPTIONS + PERCENT_NAME;
        public const String SESSION_SIZE_ELEMENT            = DISPLAY_OPTIONS + DIMENSI0N_NAME;

        public const String CONFIG_SRC_LOCATION_ELEMENT     = CONFIG_FILE + LOCATION_NAME;
        /// <summary>
        /// Refresh paths exist for the configuration file and for Enumeration only.
        /// ENUMERATION_NAMES is likewise the only request child order that lists Refresh.
        /// </summary>
        public const String CONFIG_SRC_ON_APP_ENUM_ELEMENT  = CONFIG_FILE + REFRESH_NAME + "/" + ON_APP_ENUM_NAME;
        public const String CONFIG_SRC_ON_APP_START_ELEMENT = CONFIG_FILE + REFRESH_NAME + "/" + ON_APP_START_NAME;
        public const String CONFIG_SRC_POLL_ELEMENT         = CONFIG_FILE + REFRESH_NAME + "/" + POLL_NAME;

        /// <summary>
        /// As an example, ENUM_REQ_POLL_ELEMENT resolves to
        /// PNAgent_Configuration/Request/Enumeration/Refresh/Poll. Poll's own children, Enabled and
        /// Period, appear only in the POLL_NAMES order and have no paths of their own.
        /// </summary>
        public const String ENUM_REQ_LOC_ELEMENT            = ENUMERATION + LOCATION_NAME;
        public const String ENUM_REQ_SC_LOC_ELEMENT         = ENUMERATION + SC_LOCATION_NAME;
        public const String ENUM_REQ_IA_LOC_ELEMENT         = ENUMERATION + IA_LOCATION_NAME;
        public const String ENUM_REQ_ON_APP_ENUM_ELEMENT    = ENUMERATION + REFRESH_NAME + "/" + ON_APP_ENUM_NAME;
        public const String ENUM_REQ_ON_APP_START_ELEMENT   = ENUMERATION + REFRESH_NAME + "/" + ON_APP_START_NAME;
        public const String ENUM_REQ_POLL_ELEMENT           = ENUMERATION + REFRESH_NAME + "/" + POLL_NAME;
        public const String RESOURCE_REQ_LOC_ELEMENT        = RESOURCE + LOCATION_NAME;
        public const String RESOURCE_REQ_SC_LOC_ELEMENT     = RESOURCE + SC_LOCATION_NAME;
        public const String RESOURCE_REQ_IA_LOC_ELEMENT     = RESOURCE + IA_LOCATION_NAME;
        public const String RECONNECT_REQ_LOC_ELEMENT       = RECONNECT + LOCATION_NAME;
        public const String RECONNECT_REQ_SC_LOC_ELEMENT    = RECONNECT + SC_LOCATION_NAME;
        public const String RECONNECT_REQ_IA_LOC_ELEMENT    = RECONNECT + IA_LOCATION_NAME;
        /// <summary>
        /// This path is spelled out in full rather than built from a prefix:
        /// PNAgent_Configuration/Request/Change_Password/Location, the single child that
        /// CHANGE_PASSWORD_LOCATION_NAMES writes.
        /// </summary>
        public const String CHANGE_PASSWORD_REQ_LOC_ELEMENT = ROOT + REQUEST_NAME + "/" + CHANGE_PASSWORD_LOCATION_NAME + "/" + LOCATION_NAME;

        public const String RECONNECT_FROM_LOGON_ELEMENT    = ROOT + RECONNECT_OPTIONS_NAME + "/" + RECONNECT_AT_LOGON_NAME;
        public const String RECONNECT_FROM_BUTTON_ELEMENT   = ROOT + RECONNECT_OPTIONS_NAME + "/" + RECONNECT_BY_BUTTON_NAME;

        public const String SHORTCUT_REMOVAL_ON_EXIT_ELEMENT   = ROOT + FILE_CLEANUP_NAME + "/" + EXIT_NAME;
        public const String SHORTCUT_REMOVAL_ON_LOGOFF_ELEMENT = ROOT + FILE_CLEANUP_NAME + "/" + LOGOFF_NAME;
        public const String SHORTCUT_REMOVAL_REFRESH_ELEMENT   = ROOT + FILE_CLEANUP_NAME + "/" + REFRESH_APP_NAME;

        /// <summary>
        /// FAILOVER_ELEMENT names the Failover element itself, and FAILOVER_LOCATION_ELEMENT its
        /// Location children. As an XPath, the latter matches every Location under Failover, not
        /// only the first.
        /// </summary>
        public const String FAILOVER_ELEMENT                = ROOT + FAILOVER_NAME;
        public const String FAILOVER_LOCATION_ELEMENT       = ROOT + FAILOVER_NAME + "/" + LOCATION_NAME;

        //
        // Child orders written by the generator
        //
        public static readonly String[] ROOT_NAMES = { FILE_CLEANUP_NAME, FOLDER_DISPLAY_NAME, DI_NAME, CONFIG_FILE_NAME,
            REQUEST_NAME, FAILOVER_NAME, LOGON_NAME, CHANGE_PASSWORD_NAME, UI_NAME, RECONNECT_OPTIONS_NAME,
            SESSION_OPTIONS_NAME, APP_ACCESS_NAME };
        /// <summary>
        /// No path constant above uses these arrays, so a name changed in one place must also be
        /// changed in the other.
        /// </summary>
        public static readonly String[] FILE_CLEANUP_NAMES = { LOGOFF_NAME, EXIT_NAME, REFRESH_APP_NAME };
        public static readonly String[] FOLDER_DISPLAY_NAMES = { MENU_DISPLAY_NAME, DESKTOP_DISPLAY_NAME, SYSTRAY_DISPLAY_NAME };
        public static readonly String[] MENU_DISPLAY_NAMES = { ENABLED_NAME, ROOT_FOLDER_NAME };
        public static readonly String[] DESKTOP_DISPLAY_NAMES = { ENABLED_NAME, ICON_NAME };
        public static readonly String[] DI_NAMES = { START_MENU_NAME, DESKTOP_NAME };
        public static readonly String[] CONFIG_FILE_NAMES = { LOCATION_NAME, REFRESH_NAME };
        public static readonly String[] REFRESH_NAMES = { ON_APP_START_NAME, ON_APP_ENUM_NAME, POLL_NAME };
        public static readonly String[] POLL_NAMES = { ENABLED_NAME, PERIOD_NAME };
        public static readonly String[] REQUEST_NAMES = { ENUMERATION_NAME, RESOURCE_NAME, RECONNECT_NAME };
        /// <summary>
        /// REQUEST_NAMES_4_6 is REQUEST_NAMES with Change_Password appended as a fourth child.
        /// </summary>
        public static readonly String[] REQUEST_NAMES_4_6 = { ENUMERATION_NAME, RESOURCE_NAME, RECONNECT_NAME, CHANGE_PASSWORD_LOCATION_NAME };
        public static readonly String[] ENUMERATION_NAMES = { LOCATION_NAME, SC_LOCATION_NAME, IA_LOCATION_NAME, REFRESH_NAME };
        public static readonly String[] RESOURCE_NAMES = { LOCATION_NAME, SC_LOCATION_NAME, IA_LOCATION_NAME };
        public static readonly String[] RECONNECT_NAMES = { LOCATION_NAME, SC_LOCATION_NAME, IA_LOCATION_NAME };
        public static readonly String[] CHANGE_PASSWORD_LOCATION_NAMES = { LOCATION_NAME };
        /// <summary>
        /// LOGON_NAMES follows the declaration order of the logon path constants, with NDS_Settings
        /// standing for the element that holds DefaultTree.
        /// </summary>
        public static readonly String[] LOGON_NAMES = { LOGON_METHOD_NAME, SUPPORT_NDS_NAME, NDS_SETTINGS_NAME, SAVE_PASSWORD_NAME,
            ENABLE_KERBEROS_NAME, CAPTURE_SC_PIN_NAME, SC_PROMPT_AUTOLOGON_NAME };
        public static readonly String[] UI_NAMES = { SERVER_SETTINGS_NAME, SHORTCUT_DISPLAY_SETTINGS_NAME, REFRESH_SETTINGS_NAME, RECONNECT_SETTINGS_NAME };
        public static readonly String[] RECONNECT_OPTIONS_NAMES = { RECONNECT_AT_LOGON_NAME, RECONNECT_BY_BUTTON_NAME };
        /// <summary>
        /// Disconnected comes before Active here, the reverse of the order in which ACTIVE_NAME and
        /// DISCONNECTED_NAME are declared.
        /// </summary>
        public static readonly String[] RECONNECT_SETTING_NAMES = { DISCONNECTED_NAME, ACTIVE_NAME };
        /// <summary>
        /// SpecialFolderRedirection is among the six ICA_Options children written here, although no
        /// path constant reaches it.
        /// </summary>
        public static readonly String[] SESSION_OPTIONS_NAMES = { DISPLAY_SIZE_NAME, COLOR_DEPTH_NAME, AUDIO_NAME, KEY_PASSTHROUGH_NAME,
            SPECIAL_FOLDER_REDIRECTION_NAME, TEMPLATE_FILE_NAME };

        //
        // Default files of the requests and the session
        //
        public const String CONFIG_DOC_DEFAULT_FILE         = "config.xml";
        /// <summary>
        /// The request defaults end in the literal text [FILE_FORMAT] rather than an extension.
        /// They follow one pattern: a base name, then smartcard_ and integrated_ forms matching the
        /// SC and IA constants, e.g. enum, smartcard_enum, integrated_enum.
        /// </summary>
        public const String ENUM_DEFAULT_FILE               = "enum.[FILE_FORMAT]";
        public const String ENUM_SC_DEFAULT_FILE            = "smartcard_enum.[FILE_FORMAT]";
        public const String ENUM_IA_DEFAULT_FILE            = "integrated_enum.[FILE_FORMAT]";
        public const String RESOURCE_DEFAULT_FILE           = "launch.[FILE_FORMAT]";
        public const String RESOURCE_SC_DEFAULT_FILE        = "smartcard_launch.[FILE_FORMAT]";
        public const String RESOURCE_IA_DEFAULT_FILE        = "integrated_launch.[FILE_FORMAT]";
        public const String RECONNECT_DEFAULT_FILE          = "reconnect.[FILE_FORMAT]";
        public const String RECONNECT_SC_DEFAULT_FILE       = "smartcard_reconnect.[FILE_FORMAT]";
        public const String RECONNECT_IA_DEFAULT_FILE       = "integrated_reconnect.[FILE_FORMAT]";
        /// <summary>
        /// Change password has a single default file, in line with its single Location child.
        /// </summary>
        public const String CHANGE_PASSWORD_DEFAULT_FILE    = "change_password.[FILE_FORMAT]";
        /// <summary>
        /// Unlike the request defaults, the ICA template name has a fixed .ica extension and no
        /// [FILE_FORMAT] text.
        /// </summary>
        public const String DEFAULT_ICA_TEMPLATE            = "default.ica";

        //
        // Value words
        //
        public const String CONFIG_BOOLSTR_TRUE_1           = "TRUE";
        /// <summary>
        /// TRUE and FALSE are the only boolean words defined.
        /// </summary>
        public const String CONFIG_BOOLSTR_FALSE_1          = "FALSE";
        /// <summary>
        /// Both protocol prefixes include the :// separator, so comparing against them checks the
        /// scheme and the separator together.
        /// </summary>
        public const String HTTP_PROTOCOL                   = "http://";
        public const String HTTPS_PROTOCOL                  = "https://";
        public const String SERVERANDPATH_VAR               = "[SERVER_AND_PATH]";

        /// <summary>
        /// The logon method words are lower case, unlike the upper-case words that follow.
        /// LOGON_METHOD_VALUES lists all six in declaration order.
        /// </summary>
        public const String LOGON_METHOD_ANONYMOUS          = "anonymous";
        public const String LOGON_METHOD_PROMPT             = "prompt";
        public const String LOGON_METHOD_SSON               = "sson";
        public const String LOGON_METHOD_NTSSON             = "nt_sson";
        public const String LOGON_METHOD_SCPROMPT           = "smartcard_prompt";
        public const String LOGON_METHOD_SCSSON             = "smartcard_sson";
        public static readonly String[] LOGON_METHOD_VALUES = { LOGON_METHOD_ANONYMOUS, LOGON_METHOD_PROMPT, LOGON_METHOD_SSON,
            LOGON_METHOD_NTSSON, LOGON_METHOD_SCPROMPT, LOGON_METHOD_SCSSON };

        public const String SCPROMPT_ONREMOVE_LOGOFF        = "LOGOFF";
        public const String SCPROMPT_ONREMOVE_DISCONNECT    = "DISCONNECT";

        public const String DI_ADD                          = "ADD";
        public const String DI_IGNORE                       = "IGNORE";
        public const String DI_REPLACE                      = "REPLACE";

        public const String KEY_PASSTHROUGH_LOCAL           = "LOCAL";
        public const String KEY_PASSTHROUGH_REMOTE          = "REMOTE";
        /// <summary>
        /// FULLSCREENONLY is a single word with no separator.
        /// </summary>
        public const String KEY_PASSTHROUGH_FULLSCREEN_ONLY = "FULLSCREENONLY";

        public const String AUDIO_OFF                       = "OFF";
        public const String AUDIO_LOW                       = "LOW";
        public const String AUDIO_MEDIUM                    = "MEDIUM";
        public const String AUDIO_HIGH                      = "HIGH";

        /// <summary>
        /// Colour depths are compared as written: the numbers of the generator.
        /// </summary>
        public const String COLOR_16                        = "1";
        public const String COLOR_256                       = "2";
        public const String COLOR_HICOLOR                   = "4";
        public const String COLOR_TRUECOLOR                 = "8";

        public const String MODE_SEAMLESS                   = "SEAMLESS";
        public const String MODE_FULLSCREEN                 = "FULLSCREEN";
    }
}
