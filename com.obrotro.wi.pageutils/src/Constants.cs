/*
 * Collects in one class the fixed strings and numbers that the web pages share: page and script
 * file names, query string, cookie and stored-state key names, form element and control IDs,
 * option values and size limits. No logic runs beyond field initialization. Const fields are
 * compile-time literals. Static readonly fields are built when the type initializes, by appending
 * PAGE_EXTENSION, the platform directory separator, or values read from ObrotroWingAPI and
 * WebProxyConfig_Constants. Those readonly initializers run top to bottom, so a field that reads
 * another static readonly field needs that field declared above it.
 */
using System;
using System.IO;

using ObrotroWingAPI = com.obrotro.wing.api.Constants;
using ObrotroWPNAPI = com.obrotro.wpn.Constants;

using com.obrotro.wi.util;
using com.ms.vjsharp.util;

namespace com.obrotro.wi.pageutils
{
	/// <summary>
	/// Holds only static members, so code reads them as Constants.NAME without creating an
	/// instance. Const members are copied into every assembly that compiles against them, so
	/// changing one means rebuilding those callers. Static readonly members are read at run time
	/// and pick up a new value without that rebuild.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// The PAGE_ fields below read this as they initialize. Static readonly initializers run in
		/// declaration order, so this field must stay above them. If it moved below, they would
		/// append null and yield names such as "login" with no extension.
		/// </summary>
		public static readonly System.String PAGE_EXTENSION = ".aspx";
		/// <summary>
		/// Prefixes the platform's separator at run time, giving "\private" on Windows and
		/// "/private" on Unix-like systems, which is why it cannot be const.
		/// </summary>
		public static readonly System.String PRIVATE_FOLDER_PATH = System.IO.Path.DirectorySeparatorChar + "private";
		/// <summary>
		/// Name of the default ICA file. The VAL_BANDWIDTH_ paths further down do not use it; they
		/// take only the four bandwidth file names that follow.
		/// </summary>
		public const System.String ICA_FILE_DEFAULT = "default.ica";
		public const System.String ICA_FILE_BANDWIDTH_HIGH = "bandwidth_high.ica";
		public const System.String ICA_FILE_BANDWIDTH_MEDIUM_HIGH = "bandwidth_medium_high.ica";
		public const System.String ICA_FILE_BANDWIDTH_MEDIUM = "bandwidth_medium.ica";
		public const System.String ICA_FILE_BANDWIDTH_LOW = "bandwidth_low.ica";
		/// <summary>
		/// Lower bounds for a horizontal and a vertical resolution, each 10, held as ints, unlike
		/// the string resolution defaults further down.
		/// </summary>
		public const int MIN_HRES = 10;
		public const int MIN_VRES = 10;
		/// <summary>
		/// MIN_PERCENT and MAX_PERCENT give a percentage range of 10 to 100, so a value of 5 lies
		/// below the lower bound and 150 lies above the upper one.
		/// </summary>
		public const int MIN_PERCENT = 10;
		public const int MAX_PERCENT = 100;
		/// <summary>
		/// Wrapper width limits, 780 to 1000; the two border widths that follow are 40 for the
		/// wrapper and 20 for the window.
		/// </summary>
		public const int MIN_WRAPPER_WIDTH = 780;
		public const int MAX_WRAPPER_WIDTH = 1000;
		public const int WRAPPER_BORDER_WIDTH = 40;
		public const int CE_WINDOW_BORDER_WIDTH = 20;
		/// <summary>
		/// Frame and div element IDs. HTML and JavaScript compare element IDs as exact,
		/// case-sensitive strings, so a changed value must be changed everywhere the ID is written.
		/// </summary>
		public const System.String SV_FRAME_SUFFIX = "FrameSuffix";
		public const System.String ID_FRAME_MAIN = "ObrotroMainFrame";
		public const System.String ID_FRAME_TIMEOUT = "timeoutFrame";
		public const System.String ID_FRAME_RECONNECT = "reconnectFrame";
		public const System.String ID_FRAME_LAUNCH = "launchFrame";
		public const System.String ID_FRAME_RETRY_POPULATOR = "retryPopulatorFrame";
		public const System.String ID_DIV_LAUNCH = "launchDiv";
		public const System.String ID_DIV_RETRYPOPULATOR = "retryPopulatorDiv";
		/// <summary>
		/// Each page name is built at type initialization; for example, "login" + ".aspx" gives
		/// "login.aspx". The base names do not always echo the field names: PAGE_LOGOUT holds
		/// "logoff.aspx".
		/// </summary>
		public static readonly System.String PAGE_LOGIN = "login" + PAGE_EXTENSION;
		public static readonly System.String PAGE_LOGIN_SETTINGS = "loginsettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_LOGOUT = "logoff" + PAGE_EXTENSION;
		public static readonly System.String PAGE_LOGGEDOUT = "loggedout" + PAGE_EXTENSION;
		public static readonly System.String PAGE_APPLIST = "list" + PAGE_EXTENSION;
		public static readonly System.String PAGE_LAUNCH = "launch" + PAGE_EXTENSION;
		public static readonly System.String PAGE_STREAMING_LAUNCH = "streaminglaunch" + PAGE_EXTENSION;
		public static readonly System.String PAGE_PREFERENCES = "preferences" + PAGE_EXTENSION;
		public static readonly System.String PAGE_DISPLAY_SETTINGS = "displaysettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_SESSION_SETTINGS = "sessionsettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CONNECTION_SETTINGS = "connectionsettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_WSC_SETTINGS = "wscsettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_ACCOUNT_SETTINGS = "accountsettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_PASSWD = "changepasswd" + PAGE_EXTENSION;
		public static readonly System.String PAGE_PASSWORD_EXPIRY_WARN = "passwordexpirywarning" + PAGE_EXTENSION;
		public static readonly System.String PAGE_APPEMBED = "embed" + PAGE_EXTENSION;
		public static readonly System.String PAGE_DISCONNECT = "disconnect" + PAGE_EXTENSION;
		public static readonly System.String PAGE_RECONNECT = "reconnect" + PAGE_EXTENSION;
		public static readonly System.String PAGE_RECONNECT_UI = "reconnectsettings" + PAGE_EXTENSION;
		/// <summary>
		/// Reads the const PAGE_PASSWORD_CHALLENGE declared much further down. A const is a
		/// compile-time value, so that later position does not matter, and this field holds
		/// "password_challenge.aspx" from the start.
		/// </summary>
		public static readonly System.String PAGE_CHALLENGE = Constants.PAGE_PASSWORD_CHALLENGE;
		public static readonly System.String PAGE_CERTIFICATE = "acceptcert" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CERTIFICATE_ERROR = "certerror" + PAGE_EXTENSION;
		public static readonly System.String PAGE_PRE_CERTIFICATE = "precertchallenge" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_PIN_WARNING = "radiuschangepinwarning" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_PIN_SYSTEM = "radiuschangepin_system" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_PIN_USER = "radiuschangepin_user" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_PIN_EITHER = "radiuschangepin_either" + PAGE_EXTENSION;
		public static readonly System.String PAGE_NEXT_TOKENCODE = "nexttokencode" + PAGE_EXTENSION;
		public static readonly System.String PAGE_ICON = "icon" + PAGE_EXTENSION;
		public static readonly System.String PAGE_HELP = "help" + PAGE_EXTENSION;
		public static readonly System.String PAGE_NOCOOKIES = "nocookies" + PAGE_EXTENSION;
		/// <summary>
		/// A const relative path to a static HTML file one directory up; it does not use
		/// PAGE_EXTENSION.
		/// </summary>
		public const System.String PAGE_DUMMY = "../html/dummy.html";
		public static readonly System.String PAGE_TIMEOUT_TRIGGER = "timeouttrigger" + PAGE_EXTENSION;
		public static readonly System.String PAGE_DIRECT_LAUNCH = "launchapp" + PAGE_EXTENSION;
		public static readonly System.String PAGE_LAUNCHER = "launcher" + PAGE_EXTENSION;
		/// <summary>
		/// These five self-service page names spell out ".aspx" literally instead of appending
		/// PAGE_EXTENSION, so they would keep that extension if PAGE_EXTENSION changed.
		/// </summary>
		public static readonly System.String PAGE_ACCOUNT_SS_ENTRY = "entry.aspx";
		public static readonly System.String PAGE_ACCOUNT_SS_USER = "user.aspx";
		public static readonly System.String PAGE_ACCOUNT_SS_QBA = "questions.aspx";
		public static readonly System.String PAGE_ACCOUNT_SS_UNLOCK = "unlock.aspx";
		public static readonly System.String PAGE_ACCOUNT_SS_RESET = "reset.aspx";
		/// <summary>
		/// These three are script file names ending in .js rather than pages, despite the PAGE_
		/// prefix; PAGE_SILENT_DETECTION further down is another.
		/// </summary>
		public static readonly System.String PAGE_APP_EMBED_RDP_JAVASCRIPT = "rdpembedapplet.js";
		public static readonly System.String PAGE_APP_EMBED_ACTIVEX_JAVASCRIPT = "activexembedapplet.js";
		public static readonly System.String PAGE_APP_EMBED_JICA_JAVASCRIPT = "jicaembedapplet.js";
		public static readonly System.String PAGE_EXPLICIT = "explicit" + PAGE_EXTENSION;
		public static readonly System.String PAGE_MESSAGES = "messages" + PAGE_EXTENSION;
		public static readonly System.String PAGE_VIEW_STYLE_SETTINGS = "viewstylesettings" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CHANGE_MODE = "changemode" + PAGE_EXTENSION;
		public static readonly System.String PAGE_PRE_LOGIN_MESSAGE = "preloginmessage" + PAGE_EXTENSION;
		public static readonly System.String PAGE_SILENT_DETECTION = "silentdetectapplet.js";
		public static readonly System.String PAGE_STYLE = "style" + PAGE_EXTENSION;
		public static readonly System.String PAGE_JAVASCRIPT = "javascript" + PAGE_EXTENSION;
		public static readonly System.String PAGE_DELAY_LAUNCH_TIMER = "delaylaunchtimer" + PAGE_EXTENSION;
		public static readonly System.String PAGE_RETRY_POPULATOR = "retrypopulator" + PAGE_EXTENSION;
		public static readonly System.String PAGE_RETRY = "retry" + PAGE_EXTENSION;
		/// <summary>
		/// Like PAGE_DUMMY, this is a const path into ../html with its extension written in full.
		/// </summary>
		public const System.String PAGE_SERVER_ERROR = "../html/serverError.html";
		public static readonly System.String PAGE_RESTART_DESKTOP = "restart_desktop" + PAGE_EXTENSION;
		public static readonly System.String PAGE_CONFIRM_RESTART_DESKTOP = "confirm_restart_desktop" + PAGE_EXTENSION;
		public static readonly System.String PAGE_AGE_LOGOUT = "AccessGatewayLogout" + PAGE_EXTENSION;
		public static readonly System.String PAGE_WIZARD_MASTER = "WIAuth" + PAGE_EXTENSION;
		public static readonly System.String PAGE_WIZARD_START = "StartAuth" + PAGE_EXTENSION;
		public static readonly System.String PAGE_WIZARD_OUTPUT = "OutputAuth" + PAGE_EXTENSION;
		public static readonly System.String PAGE_WIZARD_PRE_INPUT = "PreInputAuth" + PAGE_EXTENSION;
		/// <summary>
		/// Declared const, so PAGE_CHALLENGE, which is initialized above, can already read it.
		/// Turning this field into static readonly would leave PAGE_CHALLENGE null, because that
		/// initializer would run before this one.
		/// </summary>
		public const System.String PAGE_PASSWORD_CHALLENGE = "password_challenge.aspx";
		/// <summary>
		/// Query string parameter names; most carry the CTX_ prefix, while some, such as Title,
		/// Locale and the metric IDs, do not.
		/// </summary>
		public const System.String QSTR_EMBEDDED_RESOURCE_ERROR = "CTX_EmbeddedResourceError";
		public const System.String QSTR_PAGE_ACCESS_ONLY = "PageAccessOnly";
		public const System.String QSTR_MSG_KEY = "CTX_MessageKey";
		public const System.String QSTR_MSG_TYPE = "CTX_MessageType";
		public const System.String QSTR_MSG_ARGS = "CTX_MessageArgs";
		public const System.String QSTR_LOG_EVENT_ID = "CTX_LogEventID";
		/// <summary>
		/// Same string as SV_CURRENT_FOLDER, so this query string parameter and that stored key
		/// share one name.
		/// </summary>
		public const System.String QSTR_CURRENT_FOLDER = "CTX_CurrentFolder";
		public const System.String QSTR_REFRESH = "CTX_Refresh";
		public const System.String QSTR_TITLE = "Title";
		public const System.String QSTR_LOGINID = "CTX_LoginId";
		public const System.String QSTR_TIMEOUT = "CTX_Timeout";
		public const System.String QSTR_SMC_LOGGED_OUT = "CTX_SmartCardLoggedOut";
		public const System.String QSTR_LOGINTYPE = "CTX_LoginType";
		public const System.String QSTR_LAUNCH_UID = "CTX_UID";
		public const System.String QSTR_LAUNCH_APP_FRIENDLY_NAME = "CTX_AppFriendlyNameURLEncoded";
		/// <summary>
		/// Holds the same value as QSTR_APP_COMMAND_LINE below, so both fields name one parameter.
		/// Editing only one of them makes the two differ.
		/// </summary>
		public const System.String QSTR_LAUNCH_APP_COMMAND_LINE = "CTX_AppCommandLine";
		public const System.String QSTR_LAUNCH_MIME_EXTENSION = "CTX_MIMEExtension";
		public const System.String QSTR_LAUNCH_WINDOW_WIDTH = "CTX_WindowWidth";
		public const System.String QSTR_LAUNCH_WINDOW_HEIGHT = "CTX_WindowHeight";
		public const System.String QSTR_HOSTID = "CTX_HostId";
		public const System.String QSTR_HOSTID_TYPE = "CTX_HostIdType";
		public const System.String QSTR_SESSIONID = "CTX_SessionId";
		public const System.String QSTR_APPLICATION = "CTX_Application";
		public const System.String QSTR_APP_FRIENDLY_NAME_URLENCODED = "CTX_AppFriendlyNameURLENcoded";
		public const System.String QSTR_APP_COMMAND_LINE = "CTX_AppCommandLine";
		/// <summary>
		/// The two metric parameter names, ReconnectId and LaunchId, have no CTX_ prefix.
		/// </summary>
		public const System.String QSTR_METRIC_RECONNECT_ID = "ReconnectId";
		public const System.String QSTR_METRIC_LAUNCH_ID = "LaunchId";
		public const System.String QSTR_FROM_LOGGEDOUT_PAGE = "CTX_FromLoggedoutPage";
		public const System.String QSTR_LOCALE = "Locale";
		public const System.String QSTR_CLIENT = "Client";
		public const System.String QSTR_PLATFORM = "Platform";
		public const System.String QSTR_CAPTION_LIST_INDEX = "CaptionListIndex";
		public const System.String QSTR_START_SELF_SERVICE = "CTX_StartSelfService";
		public const System.String QSTR_END_SELF_SERVICE = "CTX_EndSelfService";
		public const System.String QSTR_LAUNCH_METHOD = "CTX_LaunchMethod";
		public const System.String QSTR_FROM_ACCOUNT_SETTINGS = "FromAccountSettings";
		public const System.String QSTR_CURRENT_VIEW_STYLE = "CTX_CurrentViewStyle";
		public const System.String QSTR_LAYOUT_TYPE = "LayoutType";
		public const System.String QSTR_SEARCH_STRING = "CTX_SearchString";
		/// <summary>
		/// Same string as SV_CURRENT_TAB.
		/// </summary>
		public const System.String QSTR_CURRENT_TAB = "CTX_CurrentTab";
		public const System.String QSTR_SEARCH_RESULTS_PAGE_NO = "CTX_SearchPageNumber";
		public const System.String QSTR_CLOSE_HINTS_AREA = "CTX_CloseHintsArea";
		public const System.String QSTR_CLOSE_TAB = "CTX_CloseTab";
		public const System.String QSTR_SWITCH_TO_RESOURCE_VIEW = "CTX_SwitchToResourceView";
		/// <summary>
		/// The resource type values APP, CONTENT and DESKTOP are written all in upper case.
		/// </summary>
		public const System.String QSTR_RESOURCE_APP = "APP";
		public const System.String QSTR_RESOURCE_CONTENT = "CONTENT";
		public const System.String QSTR_RESOURCE_DESKTOP = "DESKTOP";
		public const System.String QSTR_RETRY_APPLICATION = "RetryApplication";
		public const System.String QSTR_RETRY_IN_PROGRESS = "RetryInProgress";
		public const System.String QSTR_INVALID_USERNAME = "InvalidUsername";
		public const System.String QSTR_INVALID_DOMAIN = "InvalidDomain";
		public const System.String QSTR_INVALID_CONTEXT = "InvalidContext";
		public const System.String QSTR_CLIENT_TYPE = "CLIENT_TYPE";
		public const System.String QSTR_SETTINGS = "SETTINGS";
		public const System.String QSTR_WIZARD_TOOLBAR = "TOOLBAR";
		public const System.String QSTR_DETECT_CURRENT = "DETECTCURRENT";
		public const System.String QSTR_SHOW_ZONE = "SHOWZONE";
		public const System.String QSTR_SHOW_UPGRADE = "SHOWUPGRADE";
		public const System.String QSTR_POST_LOGIN_START_PAGE = "POSTLOGINSTARTPAGE";
		/// <summary>
		/// Equal to QSTR_CLIENT; both hold "Client".
		/// </summary>
		public const System.String VAL_CLIENT = "Client";
		public const System.String QSTR_FORCE_ICA_JAVA = "FORCE_ICA_JAVA";
		/// <summary>
		/// Cookie names, in mixed styles: some carry the CTX or CTX_ prefix, others are lowerCamel.
		/// </summary>
		public const System.String COOKIE_CLIENT_INFO = "WIClientInfo";
		public const System.String COOKIE_NDS_CONTEXT = "CTX_Context";

		public const System.String COOKIE_ICA_CLIENT_VERSION = "icaClientVersion";
		public const System.String COOKIE_RDP_CLASS_ID = "rdpClassId";
		public const System.String COOKIE_ICA_SCREEN_RESOLUTION = "icaScreenResolution";
		public const System.String COOKIE_WRAPPER_WIDTH = "wrapperWidth";
		public const System.String COOKIE_CLIENT_CONN_SECURE = "clientConnSecure";
		/// <summary>
		/// The test cookie's name and its expected value form a pair. The value is the text "true",
		/// not a bool.
		/// </summary>
		public const System.String COOKIE_TEST_COOKIE = "Cookies_On";
		public const System.String COOKIE_TEST_COOKIE_VALUE = "true";
		public const System.String COOKIE_REMOTE_CLIENT_DETECTED = "remoteClientDetected";
		public const System.String COOKIE_STREAMING_CLIENT_DETECTED = "streamingClientDetected";
		public const System.String COOKIE_ALTERNATE_RESULT = "alternateResult";
		public const System.String COOKIE_ICO_STATUS = "icoStatus";
		public const System.String COOKIE_WING_SESSION_NAME = "WINGSession";
		public const System.String COOKIE_DEVICE_NAME = "WINGDevice";
		public const System.String COOKIE_TREE_VIEW_CURRENT_FOLDER = "treeViewCurrentFolder";
		public const System.String COOKIE_SMC_LOGGED_OUT = "CTXSMCLoggedOut";
		public const System.String COOKIE_ALLOW_AUTO_LOGIN = "CTXAllowSilent";
		public const System.String COOKIE_AGE_LOGGED_OUT = "ObrotroAGELoggedOut";
		public const System.String COOKIE_LOGIN_CLIENT_NAME = "CTX_ClientName";
		public const System.String USER_COOKIE_NAME = "WIUser";
		/// <summary>
		/// Keys for stored state. SV_CURRENT_FOLDER and SV_CURRENT_TAB share their strings with the
		/// matching QSTR_ fields.
		/// </summary>
		public const System.String SV_RECONNECT_AT_LOGIN = "CTX_ReconnectAtLogin";
		public const System.String SV_CURRENT_FOLDER = "CTX_CurrentFolder";
		public const System.String SV_SEARCH_QUERY = "CTX_SearchQuery";
		public const System.String SV_CURRENT_SEARCH_RESULTS = "CTX_CurrentSearchResults";
		public const System.String SV_CURRENT_PAGE_NUMBER = "CTX_CurrentPageNumber";
		public const System.String SV_CURRENT_TAB = "CTX_CurrentTab";
		public const System.String SV_TAB_ORDER = "CTX_AppTabOrder";
		public const System.String SV_APP_LAUNCH_INFO = "AppLaunchInfo";
		public const System.String SV_LAUNCH_FILE_FEEDBACK_MSG = "LaunchFileErrorKey";
		public const System.String SV_BROWSER_LOCALE = "BrowserLocale";
		public const System.String SV_WEB_PN = "WebPN";
		public const System.String CONST_ERROR_MESSAGE = "ErrorMessage";
		public const System.String CONST_RESOURCE_ERROR = "ResourceError";
		public const System.String CONST_CLOSE_SEARCH_TAB = "CloseSearchTab";
		public const System.String CONST_CLOSE_HINTS_AREA = "CloseHintsArea";
		/// <summary>
		/// Zero-based indexes: the primary WebPN and the primary PNA service each sit at index 0,
		/// and the first recovery entry of each sits at index 1, directly after the primary.
		/// </summary>
		public const int INDEX_PRIMARY_WEB_PN = 0;
		public const int INDEX_PRIMARY_PNA_SERVICE = 0;
		public const int INDEX_FIRST_RECOVERY_WEB_PN = 1;
		public const int INDEX_FIRST_RECOVERY_PNA_SERVICE = 1;
		/// <summary>
		/// Tab names; the two STR_ fields that follow hold the names LaunchingTabTitle and
		/// LaunchControlTabTitle.
		/// </summary>
		public const System.String TAB_NAME_SEARCH = "Search";
		public const System.String TAB_NAME_ALL_RESOURCES = "AllResources";
		public const System.String TAB_NAME_DESKTOPS = "Desktops";
		public const System.String TAB_NAME_APPS = "Applications";
		public const System.String TAB_NAME_CONTENT = "Content";
		public const System.String STR_LAUNCHING_TAB_TITLE = "LaunchingTabTitle";
		public const System.String STR_LAUNCH_CONTROL_TAB_TITLE = "LaunchControlTabTitle";
		public const System.String AUTHSTATE_VARIABLE_NAME = "CTX_AUTHENTICATION_STATE";

		/// <summary>
		/// These match the standard server variable names URL, HTTPS, SERVER_NAME, SERVER_PORT and
		/// AUTH_USER, as exposed by ASP.NET's Request.ServerVariables collection.
		/// </summary>
		public const System.String SRV_URL = "URL";
		public const System.String SRV_HTTPS = "HTTPS";
		public const System.String SRV_SERVER_NAME = "SERVER_NAME";
		public const System.String SRV_SERVER_PORT = "SERVER_PORT";
		public const System.String SRV_AUTH_USER = "AUTH_USER";

		/// <summary>
		/// Names under the AGE_ prefix. Most are lower case, while AGESessionId and ProtocolVersion
		/// are mixed case, so each must be copied exactly as written.
		/// </summary>
		public const System.String AGE_USERNAME = "username";
		public const System.String AGE_PASSWORD = "password";
		public const System.String AGE_DOMAIN = "domain";
		public const System.String AGE_SESSION_ID = "AGESessionId";
		public const System.String AGE_ACCESS_TOKEN = "access_token";
		public const System.String AGE_PROTOCOL_VERSION = "ProtocolVersion";

		// Remote client related constants
		public const int RC_ENABLED = 10;
		/// <summary>
		/// With RC_ENABLED above, these form three distinct int codes, 10, 11 and 12, in sequence.
		/// </summary>
		public const int RC_DISABLED = 11;
		public const int RC_JAVACLIENT_ONLY = 12;

		// General constants
		public const System.String VAL_OK = "ok";
		/// <summary>
		/// Lower-case action values, alongside VAL_OK above.
		/// </summary>
		public const System.String VAL_CANCEL = "cancel";
		public const System.String VAL_SAVE = "save";
		public const System.String VAL_CONFIRM = "confirm";

		// Connection Center dimensions.
		public const System.String ICA_CONN_CENTER_HRES = "330";
		/// <summary>
		/// With ICA_CONN_CENTER_HRES above, gives a size of 330 by 142, held as strings rather than
		/// ints.
		/// </summary>
		public const System.String ICA_CONN_CENTER_VRES = "142";

		// ICA window resolution defaults.
		public const System.String DEFAULT_ICA_WINDOW_HRES = "640";
		/// <summary>
		/// The default window size is held as strings ("640" and "480"), while the maxima below are
		/// ints (32768). Comparing a default with a maximum therefore needs a parse first: "640"
		/// parses to 640, well under 32768.
		/// </summary>
		public const System.String DEFAULT_ICA_WINDOW_VRES = "480";
		public const int MAX_ICA_WINDOW_HRES = 32768;
		public const int MAX_ICA_WINDOW_VRES = 32768;

		//PN100 constants
		public const System.String VAL_RADIUS = "RADIUS";
		/// <summary>
		/// Upper-case values RADIUS, USER and SYSTEM. USER and SYSTEM echo the _user and _system
		/// endings of the change-PIN page names above.
		/// </summary>
		public const System.String VAL_USER = "USER";
		public const System.String VAL_SYSTEM = "SYSTEM";

		// In Use Value Constants
		public const System.String VAL_NEVER = "Never";
		/// <summary>
		/// The values Never, Always and Expired-Only. The last one contains a hyphen and must be
		/// matched as written.
		/// </summary>
		public const System.String VAL_ALWAYS = "Always";
		public const System.String VAL_EXPIRED_ONLY = "Expired-Only";

		// Bandwidth Value Constants
		public const System.String VAL_BANDWIDTH_NONE = "None";

		/// <summary>
		/// Built at run time from ObrotroWingAPI.FileContent, the directory separator and a
		/// bandwidth file name. On Windows this gives the FileContent value followed by
		/// "\bandwidth_high.ica".
		/// </summary>
		public static readonly System.String VAL_BANDWIDTH_HIGH = ObrotroWingAPI.FileContent + System.IO.Path.DirectorySeparatorChar + Constants.ICA_FILE_BANDWIDTH_HIGH;

		public static readonly System.String VAL_BANDWIDTH_MEDIUM_HIGH = ObrotroWingAPI.FileContent + System.IO.Path.DirectorySeparatorChar + Constants.ICA_FILE_BANDWIDTH_MEDIUM_HIGH;

		public static readonly System.String VAL_BANDWIDTH_MEDIUM = ObrotroWingAPI.FileContent + System.IO.Path.DirectorySeparatorChar + Constants.ICA_FILE_BANDWIDTH_MEDIUM;

		/// <summary>
		/// This and the three fields above are the four bandwidth paths, built the same way.
		/// VAL_BANDWIDTH_NONE, by contrast, is a plain "None" with no path.
		/// </summary>
		public static readonly System.String VAL_BANDWIDTH_LOW = ObrotroWingAPI.FileContent + System.IO.Path.DirectorySeparatorChar + Constants.ICA_FILE_BANDWIDTH_LOW;

		/// <summary>
		/// Two disconnect states; the second names a state that is both disconnected and active.
		/// </summary>
		public const System.String VAL_DISCONNECTED = "Disconnected";
		public const System.String VAL_DISCONNECTED_ACTIVE = "DisconnectedAndActive";

		// HTML Form Value Constants
		public const System.String VAL_CHECKED = " checked";
		/// <summary>
		/// Each of these, including VAL_CHECKED above, starts with a space so it can be appended
		/// straight after a tag's other attributes. For example, "&lt;option value=x" +
		/// VAL_SELECTED gives "&lt;option value=x selected"; without the space it would run into
		/// the preceding text.
		/// </summary>
		public const System.String VAL_SELECTED = " selected";
		public const System.String VAL_DISABLED = " disabled";

		// Specialized Value Constants
		public const System.String VAL_AUTO = "Auto";
		public const System.String VAL_ON = "On";
		public const System.String VAL_OFF = "Off";
		/// <summary>
		/// Same text as VAL_BANDWIDTH_NONE; both hold "None".
		/// </summary>
		public const System.String VAL_NONE = "None";

		// Window Style Value Constants
		public const System.String VAL_SEAMLESS = "seamless";
		/// <summary>
		/// Capitalized True and False, the same text that bool.ToString() returns in .NET, so a
		/// bool's string form can be compared with these directly.
		/// </summary>
		public const System.String VAL_TRUE = "True";
		public const System.String VAL_FALSE = "False";

		// Special Access Gateway values
		public const System.String VAL_ICO_NOT_PRESENT = "0";
		/// <summary>
		/// With VAL_ICO_NOT_PRESENT above, these are four status codes held as the strings "0"
		/// through "3".
		/// </summary>
		public const System.String VAL_ICO_OLD = "1";
		public const System.String VAL_ICO_IS_PASS_THROUGH = "2";
		public const System.String VAL_ICO_NOT_PASS_THROUGH = "3";

		// Client Type Value Constants
		public static readonly System.String VAL_CLIENT_TYPE_LOCAL_ICA = WebProxyConfig_Constants.NATIVE_ICA;
		/// <summary>
		/// Client type values come from WebProxyConfig_Constants and are static readonly here.
		/// Unlike the const VAL_CLIENT_TYPE_AUTO, they cannot serve as case labels in a switch, so
		/// they must be compared with if or Equals.
		/// </summary>
		public static readonly System.String VAL_CLIENT_TYPE_JAVA = WebProxyConfig_Constants.JAVA_ICA;
		public static readonly System.String VAL_CLIENT_TYPE_EMBEDDED_RDP = WebProxyConfig_Constants.RDP_ACTIVEX;
		public const System.String VAL_CLIENT_TYPE_AUTO = "AutoClient";

		// Launch Type Code
		public static readonly System.String VAL_ACCESS_METHOD_STREAMING = WebProxyConfig_Constants.STREAMING;
		/// <summary>
		/// The streaming and remote access method values, also read from WebProxyConfig_Constants.
		/// LAUNCH_METHOD_STREAMING further down is a separate const holding "streaming".
		/// </summary>
		public static readonly System.String VAL_ACCESS_METHOD_REMOTE = WebProxyConfig_Constants.REMOTE;

		// Layout Type constants
		public static readonly System.String VAL_LAYOUT_TYPE_AUTO = WebProxyConfig_Constants.AUTO;
		/// <summary>
		/// Layout types read from WebProxyConfig_Constants when the type initializes.
		/// </summary>
		public static readonly System.String VAL_LAYOUT_TYPE_NORMAL = WebProxyConfig_Constants.NORMAL;
		public static readonly System.String VAL_LAYOUT_TYPE_COMPACT = WebProxyConfig_Constants.COMPACT;

		// Constant Value Options
		public const System.String VAL_WINSIZE_DEFAULT = "default";
		/// <summary>
		/// Window size options written as width x height; for example, splitting "1024x768" on 'x'
		/// yields 1024 and 768.
		/// </summary>
		public const System.String VAL_WINSIZE_640X480 = "640x480";
		public const System.String VAL_WINSIZE_800X600 = "800x600";
		public const System.String VAL_WINSIZE_1024X768 = "1024x768";
		public const System.String VAL_WINSIZE_1280X1024 = "1280x1024";
		public const System.String VAL_WINSIZE_1600X1200 = "1600x1200";
		public const System.String VAL_WINSIZE_FULLSCREEN = "fullscreen";
		/// <summary>
		/// Same text as VAL_SEAMLESS above.
		/// </summary>
		public const System.String VAL_WINSIZE_SEAMLESS = "seamless";
		public const System.String VAL_WINSIZE_CUSTOM = "custom";
		public const System.String VAL_WINSIZE_PERCENT = "percent";

		public const System.String VAL_WINCOLOR_DEFAULT = "0";
		public const System.String VAL_WINCOLOR_HIGH_COLOR = "4";
		public const System.String VAL_WINCOLOR_TRUE_COLOR = "8";

		public const System.String VAL_AUDIO_DEFAULT = "AudioDefault";
		public const System.String VAL_AUDIO_OFF = "AudioOff";
		public const System.String VAL_AUDIO_LOW = "AudioLow";
		public const System.String VAL_AUDIO_MEDIUM = "AudioMedium";
		public const System.String VAL_AUDIO_HIGH = "AudioHigh";

		/// <summary>
		/// These three fields are neither const nor readonly and have no initializer. Each starts
		/// as null and can be assigned by any code, so a read before any assignment gets null.
		/// </summary>
		public static System.String VAL_KEY_PASSTHROUGH_LOCAL;
		public static System.String VAL_KEY_PASSTHROUGH_REMOTE;
		public static System.String VAL_KEY_PASSTHROUGH_FULLSCREENONLY;	

		// Constants
		public const System.String ID_OBROTRO_FORM = "ObrotroForm";
		/// <summary>
		/// An identifier, ID_SUBMIT_MODE, with the two mode values that go with it, submit and
		/// apply.
		/// </summary>
		public const System.String ID_SUBMIT_MODE = "submitMode";
		public const System.String MODE_SUBMIT = "submit";
		public const System.String MODE_APPLY = "apply";

		// View Styles
		public static readonly System.String VAL_VIEW_STYLE_LIST = WebProxyConfig_Constants.LIST;		
		/// <summary>
		/// View style values read from WebProxyConfig_Constants. A second set of view names,
		/// VAL_ICON_VIEW and the others further down, comes from ObrotroWingAPI instead.
		/// </summary>
		public static readonly System.String VAL_VIEW_STYLE_ICONS = WebProxyConfig_Constants.ICONS;

		// Entry max lengths
		public const System.String LOGIN_ENTRY_MAX_LENGTH = "256";
		/// <summary>
		/// Maximum entry lengths are held as the string "256" rather than an int, so any numeric
		/// check needs a parse first.
		/// </summary>
		public const System.String PASSCODE_ENTRY_MAX_LENGTH = "256";

		// Identifiers
		public const System.String ID_LOGIN_TYPE = "LoginType";
		/// <summary>
		/// Form element identifiers; as with the other IDs, the exact string matters wherever the
		/// element is looked up.
		/// </summary>
		public const System.String ID_USER = "user";
		public const System.String ID_PASSWORD = "password";
		public const System.String ID_ACCOUNTSS = "accountSS";
		public const System.String ID_DOMAIN = "domain";
		public const System.String ID_ASS_ANSWER = "lblAnswer";
		public const System.String ID_LOGIN_BTN = "btnLogin";
		public const System.String ID_CLIENT_TYPE = "ClientType";
		public const System.String ID_BANDWIDTH = "bandwidth";
		public const System.String ID_CONTEXT = "context";
		public const System.String ID_TREE = "tree";
		public const System.String ID_PASSCODE = "passcode";
		public const System.String ID_CHECK_REMEMBER_FOLDER = "RememberFolder";
		public const System.String ID_CHECK_SILENT_AUTHENTICATION = "SilentAuthentication";
		public const System.String ID_OPTION_LAYOUT_TYPE = "slLayoutType";
		public const System.String ID_OPTION_LANGUAGE = "slLanguage";
		public const System.String ID_CHECK_SHOW_SEARCH = "ShowSearch";
		public const System.String ID_CHECK_SHOW_HINTS = "ShowHints";

		// Remote Client IDs
		public const System.String ID_DIV_REMOTE_CLIENTS = "divRemoteClients";
		public const System.String ID_OPTION_CLIENT_TYPE = "slClientType";

		// JICA package options IDs
		public const System.String ID_DIV_JICA_PACKAGE = "divJICAPackage";
		/// <summary>
		/// JICA check box IDs. Each of the six (Audio, CDM, Clipboard, ConfigUI, Printer, Zero) has
		/// a matching lbl ID below, plus one more label for the package.
		/// </summary>
		public const System.String ID_CHECK_JICA_AUDIO = "chkJICAAudio";
		public const System.String ID_CHECK_JICA_CDM = "chkJICACDM";
		public const System.String ID_CHECK_JICA_CLIPBOARD = "chkJICAClipboard";
		public const System.String ID_CHECK_JICA_CONFIGUI = "chkJICAConfigUI";
		public const System.String ID_CHECK_JICA_PRINTER = "chkJICAPrinter";
		public const System.String ID_CHECK_JICA_ZERO = "chkJICAZero";
		public const System.String ID_LABEL_JICA_AUDIO = "lblJICAAudio";
		public const System.String ID_LABEL_JICA_CDM = "lblJICACDM";
		public const System.String ID_LABEL_JICA_CLIPBOARD = "lblJICAClipboard";
		public const System.String ID_LABEL_JICA_CONFIGUI = "lblJICAConfigUI";
		public const System.String ID_LABEL_JICA_PRINTER = "lblJICAPrinter";
		public const System.String ID_LABEL_JICA_ZERO = "lblJICAZero";
		public const System.String ID_LABEL_JICA_PACKAGE = "lblJICAPackage";

		// Form Element IDs
		public const System.String ID_OPTION_WINDOW_SIZE = "slWindowSize";
		public const System.String ID_LABEL_WINSIZE_CUSTOM = "lblWindowSizeCustom";
		public const System.String ID_SPAN_WINSIZE_CUSTOM = "spWindowSizeCustom";
		public const System.String ID_TEXT_DESIRED_HRES = "txtDesiredHRES";
		public const System.String ID_TEXT_DESIRED_VRES = "txtDesiredVRES";
		public const System.String ID_LABEL_WINSIZE_PERCENT = "lblWindowSizePercent";
		public const System.String ID_SPAN_WINSIZE_PERCENT = "spCustomWindowSizePercent";
		public const System.String ID_TEXT_SCREEN_PERCENT = "txtScreenPercent";
		public const System.String ID_OPTION_KEY_PASSTHROUGH = "slKeyPassthrough";
		public const System.String ID_LABEL_KEY_PASSTHROUGH = "lblKeyPassthrough";
		public const System.String ID_LEGEND_KEY_PASSTHROUGH = "lgdKeyPassthrough";
		public const System.String ID_OPTION_WINDOW_COLOR = "slWindowColor";
		public const System.String ID_OPTION_AUDIO = "slAudio";
		public const System.String ID_OPTION_BANDWIDTH = "slBandwidth";
		public const System.String ID_CHECK_PRINTER = "chkPrinter";
		public const System.String ID_CHECK_SPECIALFOLDERREDIRECTION = "chkSpecialFolderRedirection";
		public const System.String ID_CHECK_VIRTUAL_COM_PORT = "chkVirtualCOMPort";
		public const System.String ID_LABEL_RECONNECT_LOGIN = "lblReconnectAtLogin";
		/// <summary>
		/// Reconnect-at-login and reconnect-button each have three identifiers: a lbl, a chk and an
		/// sl one.
		/// </summary>
		public const System.String ID_CHECK_RECONNECT_LOGIN = "chkReconnectAtLogin";
		public const System.String ID_OPTION_RECONNECT_LOGIN = "slReconnectLogin";
		public const System.String ID_LABEL_RECONNECT_BUTTON = "lblReconnectButton";
		public const System.String ID_CHECK_RECONNECT_BUTTON = "chkReconnectButton";
		public const System.String ID_OPTION_RECONNECT_BUTTON = "slReconnectButton";
		public const System.String ID_LABEL_LOGOFF_ACTION = "lblLogoffAction";
		public const System.String ID_LABEL_LOGOFF = "lblLogoff";
		public const System.String ID_CHECK_LOGOFF = "chkLogoff";
		public const System.String ID_RADIO_COMPACT_VIEW_STYLE = "radioCompactViewStyle";
		public const System.String ID_APPLICATION = "application";
		public const System.String ID_RETRY_IN_PROGRESS = "retryInProgress";

		// Icon sizes
		public const int ICON_SIZE_16 = 16;
		/// <summary>
		/// Icon sizes 16, 24, 32 and 48 as ints; small and normal follow as named sizes.
		/// </summary>
		public const int ICON_SIZE_24 = 24;
		public const int ICON_SIZE_32 = 32;
		public const int ICON_SIZE_48 = 48;
		public const System.String ICON_SIZE_SMALL = "small";
		public const System.String ICON_SIZE_NORMAL = "normal";
		/// <summary>
		/// Ends in a slash so a file name can be appended directly: "../media/" + "a.png" gives
		/// "../media/a.png".
		/// </summary>
		public const System.String MEDIA_LOCATION = "../media/";

		// Metric constants
		public static readonly System.String METRIC_START_SCD = "CTX_TEST_START_" + WebProxyConfig_Constants.SCD;
		/// <summary>
		/// Metric tags are a prefix plus a code: "CTX_TEST_START_" + "RECD" gives
		/// "CTX_TEST_START_RECD", and the end tag is "CTX_TEST_END_RECD". SCD and IFDCD get only a
		/// START tag, built from WebProxyConfig_Constants.
		/// </summary>
		public const System.String METRIC_RECD = "RECD";
		public static readonly System.String METRIC_START_RECD = "CTX_TEST_START_" + Constants.METRIC_RECD;
		public static readonly System.String METRIC_END_RECD = "CTX_TEST_END_" + Constants.METRIC_RECD;
		public const System.String METRIC_REWD = "REWD";
		public static readonly System.String METRIC_START_REWD = "CTX_TEST_START_" + Constants.METRIC_REWD;
		public static readonly System.String METRIC_END_REWD = "CTX_TEST_END_" + Constants.METRIC_REWD;
		public static readonly System.String METRIC_START_IFDCD = "CTX_TEST_START_" + WebProxyConfig_Constants.IFDCD;
		public const System.String METRIC_LPWD = "LPWD";
		public static readonly System.String METRIC_START_LPWD = "CTX_TEST_START_" + Constants.METRIC_LPWD;
		public static readonly System.String METRIC_END_LPWD = "CTX_TEST_END_" + Constants.METRIC_LPWD;
		/// <summary>
		/// METRIC_NRD and METRIC_TRD hold NRWD and TRWD, whose text differs from the field names,
		/// and this class defines no START or END tags for them.
		/// </summary>
		public const System.String METRIC_NRD = "NRWD";
		public const System.String METRIC_TRD = "TRWD";
		public const System.String LAUNCH_METHOD_STREAMING = "streaming";

		/// <summary>
		/// Tab index values held as strings, "1" for the navigation control and "2" for the form.
		/// </summary>
		public const System.String TAB_INDEX_NAVCONTROL = "1";
		public const System.String TAB_INDEX_FORM = "2";

		/// <summary>
		/// Lower-case yes and no, distinct from the capitalized VAL_TRUE and VAL_FALSE.
		/// </summary>
		public const System.String VAL_YES = "yes";
		public const System.String VAL_NO = "no";

		public const System.String FORM_POSTBACK = "postback";

		// View styles
		public static readonly System.String VAL_ICON_VIEW = ObrotroWingAPI.IconView;
		/// <summary>
		/// View style names read from ObrotroWingAPI when the type initializes.
		/// </summary>
		public static readonly System.String VAL_DETAILS_VIEW = ObrotroWingAPI.DetailsView;
		public static readonly System.String VAL_LIST_VIEW = ObrotroWingAPI.ListView;
		public static readonly System.String VAL_TREE_VIEW = ObrotroWingAPI.TreeView;
		public static readonly System.String VAL_GROUPS_VIEW = ObrotroWingAPI.GroupsView;

		// Control element names
		public const System.String CTRL_FOOTER = "footerControl";
		/// <summary>
		/// Control names, each ending in "Control". A lookup by one of these succeeds only if the
		/// control carries exactly this name.
		/// </summary>
		public const System.String CTRL_HEADER = "headerControl";
		public const System.String CTRL_LAYOUT = "layoutControl";
		public const System.String CTRL_FEEDBACK = "feedbackControl";
		public const System.String CTRL_MESSAGES = "messagesControl";
		public const System.String CTRL_NAV = "navControl";
		public const System.String CTRL_SYSMESSAGE = "sysMessageControl";
		public const System.String CTRL_WELCOME = "welcomeControl";
		public const System.String CTRL_SEARCH_BOX = "searchBoxControl";
		public const System.String CTRL_AUTO_LAUNCH_JAVASCRIPT = "autoLaunchJavaScritpControl";

	}
}
