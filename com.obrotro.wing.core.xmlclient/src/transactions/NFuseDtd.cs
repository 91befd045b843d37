/*
 * Holds the fixed string values that XML requests and responses use for enumerated attributes and
 * elements, plus the protocol version pair 5.1. Each group of values shares a prefix that names
 * its attribute. Transaction classes set these strings on outgoing requests or compare incoming
 * values against them, so each value must match the wire text exactly, including case. The type
 * holds no state, and an instance is needed only for the clone and string helpers at the end.
 */
using System;
namespace com.obrotro.wing.core.xmlclient.transactions
{
	public class NFuseDtd
	{
		/// <summary>
		/// The major and minor parts of the protocol version, 5 and 1, are read together as 5.1.
		/// Because these members are const, their values are copied into each calling assembly when
		/// it is compiled, so a change here reaches callers only after they are rebuilt.
		/// </summary>
		public const int currentVersionMajor = 5;
		
		public const int currentVersionMinor = 1;
		
		public const System.String Addresstype_no_change = "no-change";
		
		public const System.String Addresstype_dot = "dot";
		
		public const System.String Addresstype_dns = "dns";
		
		public const System.String Addresstype_dot_port = "dot-port";
		
		public const System.String Addresstype_dns_port = "dns-port";
		
		public const System.String Addresstype_port = "port";
		
		public const System.String Addresstype_uri = "uri";
		
		/// <summary>
		/// Boolean-valued attributes are carried as the lowercase strings "true" and "false" rather
		/// than as bool. Many groups below repeat the same pair, so a received "true" cannot show
		/// which group's constant produced it.
		/// </summary>
		public const System.String AppOnDesktop_value_true = "true";
		
		public const System.String AppOnDesktop_value_false = "false";
		
		public const System.String AppInStartmenu_value_true = "true";
		
		public const System.String AppInStartmenu_value_false = "false";
		
		public const System.String CapabilityId_separate_credentials_validation = "separate-credentials-validation";
		
		public const System.String CapabilityId_launch_reference = "launch-reference";
		
		public const System.String CapabilityId_integrated_authentication = "integrated-authentication";
		
		public const System.String CapabilityId_rade_session_proxy = "rade-session-proxy";
		
		public const System.String CGPAddress_wildcard = "*";

		/// <summary>
		/// ClientType_all shares the text "all" with ServerType_all, and ClientType_viewsoft shares
		/// "viewsoft" with ServerType_viewsoft. The attribute being set decides the meaning, not
		/// the string.
		/// </summary>
		public const System.String ClientType_ica30 = "ica30";

		public const System.String ClientType_rade = "rade";

		public const System.String ClientType_rdp = "rdp";
		
		public const System.String ClientType_viewsoft = "viewsoft";
		
		public const System.String ClientType_content = "content";
		
		public const System.String ClientType_all = "all";
		
		public const System.String ConnectionType_tcp = "tcp";
		
		public const System.String ConnectionType_ssl = "ssl";
		
		public const System.String ConnectionType_socks = "socks";
		
		public const System.String ConnectionType_http_tunnel = "http-tunnel";
		
		/// <summary>
		/// Credential type values are uppercase, unlike most values here, so a case-sensitive
		/// comparison with "upn" would not match.
		/// </summary>
		public const System.String Credentials_type_upn = "UPN";
		
		public const System.String Credentials_type_sam = "SAM";
		
		public const System.String Credentials_type_sid = "SID";
		
		public const System.String DataType_value_app = "app";
		
		public const System.String DataType_value_server = "server";
		
		/// <summary>
		/// DataType_value_app and AppDataType_app both hold "app" and compare equal, even though
		/// they are values for different attributes.
		/// </summary>
		public const System.String AppDataType_app = "app";
		
		/// <summary>
		/// ReconnectTransaction keeps only AppData entries whose type equals this text in any
		/// letter case, so "Session" also matches. It compares against the literal string rather
		/// than this constant.
		/// </summary>
		public const System.String AppDataType_session = "session";
		
		public const System.String DesiredDetails_defaults = "defaults";
		
		public const System.String DesiredDetails_icon = "icon";
		
		public const System.String DesiredDetails_accessList = "access-list";
		
		public const System.String DesiredDetails_fileType = "file-type";
		
		public const System.String DesiredDetails_radeOfflineMode = "rade-offline-mode";
		
		public const System.String DesiredDetails_permissions = "permissions";
		
		public const System.String DesiredDetails_all = "all";
		
		/// <summary>
		/// UserIdentityTransaction and ValidateCredentialsTransaction test desiredInfo against the
		/// literal "user-identity", which has the same text as this constant. Their Equals test is
		/// case-sensitive.
		/// </summary>
		public const System.String DesiredInfo_userIdentity = "user-identity";
		
		public const System.String Domain_type_NT = "NT";
		
		public const System.String Domain_type_NDS = "NDS";
		
		public const System.String Domain_type_UNIX = "UNIX";
		
		/// <summary>
		/// "SSL" is uppercase while the rc5 values are lowercase with hyphens, and each value must
		/// be sent exactly as written.
		/// </summary>
		public const System.String Encryption_basic = "basic";
		
		public const System.String Encryption_rc5_login = "rc5-login";
		
		public const System.String Encryption_rc5_40 = "rc5-40";
		
		public const System.String Encryption_rc5_56 = "rc5-56";
		
		public const System.String Encryption_rc5_128 = "rc5-128";
		
		public const System.String Encryption_SSL = "SSL";
		
		public const System.String Encryption_minimum_true = "true";
		
		public const System.String Encryption_minimum_false = "false";
		
		/// <summary>
		/// These are the error identifiers that a response's ErrorId may carry.
		/// ReconnectTransaction treats "workspace-reconnect-incomplete", a literal it checks
		/// itself, as a partial result rather than an error.
		/// </summary>
		public const System.String ErrorId_account_disabled = "account-disabled";
		
		public const System.String ErrorId_account_locked_out = "account-locked-out";
		
		public const System.String ErrorId_active_session_limit_reached = "active-session-limit-reached";
		
		public const System.String ErrorId_bad_request = "bad-request";
		
		public const System.String ErrorId_connection_refused = "connection-refused";
		
		public const System.String ErrorId_disallowed = "disallowed";
		
		public const System.String ErrorId_expired_credentials = "expired-credentials";
		
		public const System.String ErrorId_failed_credentials = "failed-credentials";
		
		public const System.String ErrorId_host_unreachable = "host-unreachable";
		
		public const System.String ErrorId_invalid_logon_hours = "invalid-logon-hours";
		
		public const System.String ErrorId_mfserver_overloaded = "mfserver-overloaded";
		
		public const System.String ErrorId_must_change_credentials = "must-change-credentials";
		
		public const System.String ErrorId_no_alt_address = "no-alt-address";
		
		public const System.String ErrorId_no_available_workstation = "no-available-workstation";
		
		public const System.String ErrorId_no_server = "no-server";
		
		public const System.String ErrorId_not_found = "not-found";
		
		public const System.String ErrorId_not_licensed = "not-licensed";
		
		public const System.String ErrorId_not_trusted = "not-trusted";
		
		public const System.String ErrorId_parser_error = "parser-error";
		
		public const System.String ErrorId_retry_required = "retry-required";
		
		public const System.String ErrorId_service_unavailable = "service-unavailable";
		
		public const System.String ErrorId_sid_enumeration_denied = "sid-enumeration-denied";
		
		public const System.String ErrorId_sid_enumeration_failed = "sid-enumeration-failed";
		
		public const System.String ErrorId_ticketing_disabled = "ticketing-disabled";
		
		public const System.String ErrorId_unspecified = "unspecified";
		
		public const System.String ErrorId_unsupported_address_type = "unsupported-address-type";
		
		public const System.String ErrorId_unsupported_client_type = "unsupported-client-type";
		
		public const System.String ErrorId_version_mismatch = "version-mismatch";
		
		public const System.String ErrorId_workstation_in_maintenance = "workstation-in-maintenance";
		
		public const System.String IconFormat_raw = "raw";
		
		public const System.String MPSError_type_IMA = "IMA";
		
		public const System.String MPSError_type_MFU = "MFU";
		
		public const System.String Flags_alt_addr = "alt-addr";
		
		public const System.String Flags_no_load_bias = "no-load-bias";
		
		public const System.String Password_encoding_cleartext = "cleartext";
		
		public const System.String Password_encoding_ctx1 = "ctx1";
		
		public const System.String Password_encoding_rsa56 = "rsa56";
		
		public const System.String Password_encoding_rsa128 = "rsa128";
		
		public const System.String PermissionId_machine_poweroff = "machine-poweroff";
		
		public const System.String RemedyHint_restart_desktop = "restart-desktop";
		
		public const System.String Settings_appisdisabled_true = "true";
		
		public const System.String Settings_appisdisabled_false = "false";
		
		public const System.String Settings_appisdesktop_true = "true";
		
		public const System.String Settings_appisdesktop_false = "false";
		
		public const System.String FileType_isdefault_true = "true";
		
		public const System.String FileType_isdefault_false = "false";
		
		public const System.String FileType_overwrite_true = "true";
		
		public const System.String FileType_overwrite_false = "false";
		
		public const System.String Scope_traverse_onelevel = "onelevel";
		
		public const System.String Scope_traverse_subtree = "subtree";
		
		public const System.String ServerType_win32 = "win32";
		
		public const System.String ServerType_videoframe = "videoframe";
		
		public const System.String ServerType_x = "x";
		
		public const System.String ServerType_java = "java";
		
		public const System.String ServerType_viewsoft = "viewsoft";
		
		public const System.String ServerType_all = "all";
		
		public const System.String ShowPasswordExpiryWarning_value_true = "true";
		
		public const System.String ShowPasswordExpiryWarning_value_false = "false";
		
		/// <summary>
		/// SoundType and VideoType share the values "none" and "basic", and "basic" is also the
		/// text of Encryption_basic.
		/// </summary>
		public const System.String SoundType_none = "none";
		
		public const System.String SoundType_basic = "basic";
		
		public const System.String SoundType_minimum_true = "true";
		
		public const System.String SoundType_minimum_false = "false";
		
		public const System.String VideoType_none = "none";
		
		public const System.String VideoType_basic = "basic";
		
		public const System.String VideoType_minimum_true = "true";
		
		public const System.String VideoType_minimum_false = "false";
		
		public const System.String WinType_pixels = "pixels";
		
		public const System.String WinType_percent = "percent";
		
		public const System.String WinType_seamless = "seamless";
		
		public const System.String WinType_fullscreen = "fullscreen";
		
		public const System.String RadeOfflineMode_none = "none";
		
		public const System.String RadeOfflineMode_immediate = "immediate";
		
		public const System.String RadeOfflineMode_launch = "launch";
		
		public const System.String RadeLicenseType_online = "online";
		
		public const System.String RadeLicenseType_offline = "offline";
		
		public const System.String RadeLicenseType_online_streaming = "online-streaming";
		
		public const System.String RadeLicenseType_offline_streaming = "offline-streaming";
		
		
		/// <summary>
		/// This constructor has an empty body, and since every member above is const, an instance
		/// carries no data of its own.
		/// </summary>
		public NFuseDtd()
		{
		}
		
		/// <summary> Shallow copy of an object.</summary>
		/// <returns> Cloned object.
		/// </returns>
		/// <exception cref=""> CloneNotSupportedException
		/// </exception>
		public virtual System.Object MemberwiseClone()
		{
			// The runtime helper receives this object, and any value it returns is discarded. The
			// copy comes from the base shallow MemberwiseClone. Declared public virtual, this
			// method hides the protected Object.MemberwiseClone rather than overriding it.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
		}
		
		/// <summary> Object to string.</summary>
		/// <returns> String.
		/// </returns>
		public override System.String ToString()
		{
			// The text comes from a runtime helper given this object, and nothing in this class
			// shapes it.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
