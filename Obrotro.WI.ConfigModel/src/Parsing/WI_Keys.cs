/*
 * Holds, as compile-time constants, the text of configuration setting names and of the fixed
 * values those settings can take, so every reader and writer of the configuration uses one
 * spelling. Nothing here runs; other code compares strings against these members or returns them,
 * as UIParseUtils does when it maps a StandardTab to its tab key and back. Because each member is
 * const, its value is copied into every caller at build time, so editing a value requires
 * rebuilding each assembly that uses it. A member's name and its text can differ, and only the
 * text is ever matched.
 */
using System;

namespace Obrotro.WI.ConfigModel.Parsing
{
    public class WI_Keys
    {
        //
        // Top-level configuration keys
        //
        public const String ConfKey_AGAuthenticationMethod                        = "AGAuthenticationMethod";
        /// <summary>
        /// The CSG_ prefix is part of the stored text here, not something added at run time, the
        /// same as for the other CSG_ keys further down.
        /// </summary>
        public const String ConfKey_CSG_UseTwoTickets                             = "CSG_UseTwoTickets";
        public const String ConfKey_ServerCommunicationAttempts                   = "ServerCommunicationAttempts";
        /// <summary>
        /// "Groups" is a suffix, not a whole key: joined after another name S, it gives SGroups.
        /// Its text is identical to GROUPS in the view style list, so a plain string comparison
        /// cannot tell the two apart.
        /// </summary>
        public const String ConfKey_FarmGroupsSuffix                              = "Groups";
        public const String ConfKey_JavaFallbackMode                              = "JavaFallbackMode";
        public const String ConfKey_UpgradeClientsAtLogin                         = "UpgradeClientsAtLogin";
        public const String ConfKey_AutoLoginDefault                              = "AutoLoginDefault";
        public const String ConfKey_AllowCustomizeAutoLogin                       = "AllowCustomizeAutoLogin";
        public const String ConfKey_AllowFontSmoothing                            = "AllowFontSmoothing";
        /// <summary>
        /// The constant name is short, but the matched text is "AuthenticationPoint". Renaming the
        /// constant changes only callers' source, while editing the text changes which setting is
        /// found.
        /// </summary>
        public const String ConfKey_AuthPoint                                     = "AuthenticationPoint";
        public const String ConfKey_WIAuthenticationMethods                       = "WIAuthenticationMethods";
        public const String ConfKey_CustomAdditionalExplicitAuthenticationName    = "CustomAdditionalExplicitAuthenticationName";
        public const String ConfKey_EnableWizardAutoMode                          = "EnableWizardAutoMode";
        public const String ConfKey_RadeClientVersion                             = "RadeClientVersion";
        public const String ConfKey_IcaClientVersion                              = "ICAClientVersion";
        public const String ConfKey_PNAChangePasswordMethod                       = "PNAChangePasswordMethod";
        public const String ConfKey_AccountSelfServiceUrl                         = "AccountSelfServiceUrl";

        //
        // Authentication configuration keys
        //

        // Top level
        public const String ConfKey_AGEPromptPassword                   = "AGEPromptPassword";
        public const String ConfKey_AllowUserAccountUnlock              = "AllowUserAccountUnlock";
        public const String ConfKey_AllowUserPasswordReset              = "AllowUserPasswordReset";
        public const String ConfKey_CredentialFormat                    = "CredentialFormat";
        public const String ConfKey_DefaultCustomTextLocale             = "DefaultCustomTextLocale";
        public const String ConfKey_DomainSelection                     = "DomainSelection";
        public const String ConfKey_PasswordExpiryWarningPeriod         = "PasswordExpiryWarningPeriod";
        public const String ConfKey_ShowPasswordExpiryWarning           = "ShowPasswordExpiryWarning";
        public const String ConfKey_WebSessionTimeout                   = "WebSessionTimeout";
        public const String ConfKey_EnableFileTypeAssociation           = "EnableFileTypeAssociation";
        public const String ConfKey_AGEWebServiceUrl                    = "AGEWebServiceUrl";

        // Below AppFarmSource
        public const String ConfKey_Timeout                 = "Timeout";
        public const String ConfKey_PooledSockets           = "PooledSockets";
        public const String ConfKey_AllowCustomizeWinSize   = "AllowCustomizeWinSize";
        public const String ConfKey_AllowCustomizeWinColor  = "AllowCustomizeWinColor";
        public const String ConfKey_AllowCustomizeAudio     = "AllowCustomizeAudio";

        // Below ExplicitForms
        public const String ConfKey_LoginDomains                    = "LoginDomains";
        public const String ConfKey_UPNSuffixes                     = "UPNSuffixes";
        public const String ConfKey_HideDomainField                 = "HideDomainField";
        public const String ConfKey_RestrictDomains                 = "RestrictDomains";

        //
        // Top-level configuration keys (cont)
        //
        public const String ConfKey_EnableKerberosToMPS           = "EnableKerberosToMPS";
        public const String ConfKey_AddressResolutionType         = "AddressResolutionType";
        public const String ConfKey_AllowCustomizeEncryption      = "AllowCustomizeEncryption";
        public const String ConfKey_AllowCustomizeSettings        = "AllowCustomizeSettings";
        public const String ConfKey_LoginType                     = "LoginType";
        public const String ConfKey_NDSTreeName                   = "NDSTreeName";
        public const String ConfKey_NDSContextLookupServers       = "NDSContextLookupServers";
        public const String ConfKey_NDSContextLookupLoadbalancing = "NDSContextLookupLoadbalancing";
        public const String ConfKey_TwoFactorPasswordIntegration  = "TwoFactorPasswordIntegration";
        public const String ConfKey_TwoFactorUseFullyQualifiedUserNames  = "TwoFactorUseFullyQualifiedUserNames";
        public const String ConfKey_SearchContextList             = "SearchContextList";
        public const String ConfKey_DuplicateLogInterval          = "DuplicateLogInterval";
        public const String ConfKey_DuplicateLogLimit             = "DuplicateLogLimit";
        public const String ConfKey_ClientAddressMap              = "ClientAddressMap";
        public const String ConfKey_ServerAddressMap              = "ServerAddressMap";
        public const String ConfKey_InternalServerAddressMap      = "InternalServerAddressMap";
        public const String ConfKey_AlternateAddress              = "AlternateAddress";
        /// <summary>
        /// The ClientProxyKey_ constants that follow sit with this key but are separate strings.
        /// ClientProxyKey_Auto, _Client, _None and _Secure have the same text as AUTO, CLIENT, NONE
        /// and SECURE, so either name passes the same equality check.
        /// </summary>
        public const String ConfKey_ClientProxy                   = "ClientProxy";
        public const String ClientProxyKey_Auto                   = "Auto";
        public const String ClientProxyKey_Client                 = "Client";
        public const String ClientProxyKey_None                   = "None";
        /// <summary>
        /// This text is all capitals, "SOCKS", while the SOCKS constant lower down is "Socks". An
        /// ordinal comparison treats these as different strings, so the two constants are not
        /// interchangeable.
        /// </summary>
        public const String ClientProxyKey_Socks                  = "SOCKS";
        public const String ClientProxyKey_Secure                 = "Secure";
        public const String ConfKey_EnableServerLoadBalancing     = "EnableServerLoadBalancing";
        public const String ConfKey_EnableSTALoadBalancing        = "EnableSTALoadBalancing";
        public const String ConfKey_BypassFailedSTADuration       = "BypassFailedSTADuration";
        public const String ConfKey_IgnoreClientProvidedClientAddress = "IgnoreClientProvidedClientAddress";
        public const String ConfKey_ShowClientInstallCaption      = "ShowClientInstallCaption";
        public const String ConfKey_RequestICAClientSecureChannel = "RequestICAClientSecureChannel";
        /// <summary>
        /// These three texts are identical to TLS_GOVCIPHERS, SSL_ANYCIPHERS and DETECT_ANYCIPHERS
        /// in the shared value list, so a match against one member also matches the other.
        /// </summary>
        public const String RequestICAClientSecureChannel_TLS           = "TLS-GovCiphers";
        public const String RequestICAClientSecureChannel_SSL           = "SSL-AnyCiphers";
        public const String RequestICAClientSecureChannel_Detect        = "Detect-AnyCiphers";
        public const String ConfKey_LaunchClients                 = "LaunchClients";
        public const String ConfKey_JavaClientPackages                    = "JavaClientPackages";
        /// <summary>
        /// Most JavaClientPackages_ texts equal a shared value constant: PrinterMapping,
        /// ClientDriveMapping, SecureICA, ZeroLatency, Audio and SSL. The tab characters in the
        /// alignment do not affect the values.
        /// </summary>
        public const String JavaClientPackages_Seamless			  = "Seamless";
        public const String JavaClientPackages_PrinterMapping             = "PrinterMapping";
        public const String JavaClientPackages_CryptoJ			  = "CryptoJ";
        public const String JavaClientPackages_SSL			  = "SSL";
        public const String JavaClientPackages_Audio			  = "Audio";
        public const String JavaClientPackages_ClientDriveMapping         = "ClientDriveMapping";
        /// <summary>
        /// "Clipboard" here has a lower-case b, but CLIPBOARD in the shared list is "ClipBoard".
        /// Under ordinal comparison they differ, so a check written with one name does not accept
        /// the other's text.
        /// </summary>
        public const String JavaClientPackages_Clipboard		  = "Clipboard";
        public const String JavaClientPackages_SecureICA		  = "SecureICA";
        public const String JavaClientPackages_ZeroLatency		  = "ZeroLatency";
        public const String ConfKey_AllowCustomizeJavaClientPackages      = "AllowCustomizeJavaClientPackages";
        public const String ConfKey_AllowUserPasswordChange               = "AllowUserPasswordChange";
        public const String ConfKey_DisablePNAgentLocalConfigCheck        = "DisablePNAgentLocalConfigCheck";
        public const String ConfKey_PNAgentMaxRequestBytes                = "PNAgentMaxRequestBytes";
        public const String ConfKey_AdditionalExplicitAuthentication      = "AdditionalExplicitAuthentication";
        public const String ConfKey_EnableWorkspaceControl                = "EnableWorkspaceControl";
        public const String ConfKey_ReconnectAtLogin                      = "ReconnectAtLogin";
        public const String ConfKey_AllowCustomizeReconnectAtLogin        = "AllowCustomizeReconnectAtLogin";
        public const String ConfKey_ReconnectButton                       = "ReconnectButton";
        public const String ConfKey_AllowCustomizeReconnectButton         = "AllowCustomizeReconnectButton";
        public const String ConfKey_EnableLogoffApplications              = "EnableLogoffApplications";
        public const String ConfKey_AllowCustomizeLogoff                  = "AllowCustomizeLogoff";
        /// <summary>
        /// The matched text is "EnableVirtualCOMPortEmulation", longer than the constant name.
        /// Searching a configuration for "EnableVirtualCOM" would not find it.
        /// </summary>
        public const String ConfKey_EnableVirtualCOM                      = "EnableVirtualCOMPortEmulation";
        /// <summary>
        /// The text adds "Transparent" to the name: the setting matched is
        /// "TransparentKeyPassthrough". The UI key ConfKey_AllowCustomizeKeyPassthrough follows the
        /// same pattern.
        /// </summary>
        public const String ConfKey_KeyPassthrough                        = "TransparentKeyPassthrough";
        public const String ConfKey_OverlayAutologonCredsWithTicket       = "OverlayAutologonCredsWithTicket";
        public const String ConfKey_OverrideIcaClientname                 = "OverrideIcaClientname";
        public const String ConfKey_RequireLaunchReference                = "RequireLaunchReference";
        public const String ConfKey_ErrorCallbackURL                      = "ErrorCallbackURL";

        //
        // UI configuration keys
        //
        public const String ConfKey_SiteLayout                          = "UserInterfaceLayout";
        public const String ConfKey_BrandingColor                       = "BrandingColor";
        public const String ConfKey_CompanyLogo                         = "CompanyLogo";
        public const String ConfKey_DisplayHeader                       = "DisplayHeader";
        public const String ConfKey_HeadingImage                        = "HeadingImage";
        public const String ConfKey_CompactHeaderImage                  = "CompactHeaderImage";
        /// <summary>
        /// Prefix keys end in an underscore, so they are joined with a suffix to form the full key.
        /// FooterText_ plus a suffix S gives FooterText_S. The prefix alone is not a complete
        /// setting name.
        /// </summary>
        public const String ConfKey_FooterTextPrefix                    = "FooterText_";
        public const String ConfKey_WelcomeMessagePrefix                = "WelcomeMessage_";
        public const String ConfKey_AllowBandwidthSelection             = "AllowBandwidthSelection";
        /// <summary>
        /// The text inserts "Client": "AllowCustomizeClientPrinterMapping". Code matching the
        /// configuration must use this constant, not a spelling built from its name.
        /// </summary>
        public const String ConfKey_AllowCustomizePrinterMapping        = "AllowCustomizeClientPrinterMapping";
        public const String ConfKey_AllowCustomizeSpecialFolderRedirection = "AllowCustomizeSpecialFolderRedirection";
        public const String ConfKey_SpecialFolderRedirection            = "SpecialFolderRedirection";
        /// <summary>
        /// As with ConfKey_EnableVirtualCOM, the text ends in "PortEmulation" rather than matching
        /// the shorter constant name.
        /// </summary>
        public const String ConfKey_AllowCustomizeVirtualCOM            = "AllowCustomizeVirtualCOMPortEmulation";
        public const String ConfKey_AllowCustomizeKeyPassthrough        = "AllowCustomizeTransparentKeyPassthrough";
        public const String ConfKey_AllowCustomizeLayout                = "AllowCustomizeLayout";
        public const String ConfKey_KioskMode                           = "KioskMode";
        public const String ConfKey_EnablePassthroughURLs               = "EnablePassthroughURLs";

        //
        // RADIUS
        //
        public const String ConfKey_RadiusServers                 = "RadiusServers";
        public const String ConfKey_RadiusSecret                  = "RadiusSecret";
        public const String ConfKey_RadiusRequestTimeout          = "RadiusRequestTimeout";
        /// <summary>
        /// The text is "EnableRadiusServerLoadBalancing", not "RadiusLoadBalancing". It follows the
        /// Enable...LoadBalancing form used by EnableServerLoadBalancing and
        /// EnableSTALoadBalancing.
        /// </summary>
        public const String ConfKey_RadiusLoadBalancing           = "EnableRadiusServerLoadBalancing";
        public const String ConfKey_BypassFailedRadiusServerDuration = "BypassFailedRadiusServerDuration";

        //
        // CSG (Web Proxy) keys
        //
        public const String ConfKey_CSG_Server                         = "CSG_Server";
        public const String ConfKey_CSG_ServerPort                     = "CSG_ServerPort";
        public const String ConfKey_CSG_EnableSessionReliability       = "CSG_EnableSessionReliability";
        public const String ConfKey_CSG_STA_URL                        = "CSG_STA_URL";

        //
        // Farm configuration keys
        //
        public const String ConfKey_Farm                                = "Farm";
        /// <summary>
        /// This member is an int, not a setting name, so it cannot stand where a string key is
        /// expected. Being const, the value 512 is compiled into each caller.
        /// </summary>
        public const int    Farm_MaxNo                                  = 512;
        public const String ConfKey_MultiFarmAuthenticationMode         = "MultiFarmAuthenticationMode";
        /// <summary>
        /// The constant name is singular, but the text is plural: "ApplicationAccessMethods".
        /// </summary>
        public const String ConfKey_AppAccessMethod                     = "ApplicationAccessMethods";
        public const String ConfKey_RADESessionURL                      = "RADESessionURL";
        public const String ConfKey_LogoffFederationService             = "LogoffFederationService";

        // Application provider types
        public const String AP_WI                       = "WebInterface";
        public const String AP_AG                       = "AccessGateway";
        public const String AP_ADFS                     = "ADFS";
        public const String AP_3RDPARTY                 = "3rdParty";
        public const String AP_WEBSERVER                = "WebServer";

        //
        // Branding Keys
        //
        public const String ConfKey_ShowSearch                              = "ShowSearch";
        public const String ConfKey_AllowCustomizeShowSearch                = "AllowCustomizeShowSearch";
        public const String ConfKey_DefaultViewStyle                        = "DefaultViewStyle";
        public const String ConfKey_DefaultCompactViewStyle                 = "DefaultCompactViewStyle";
        public const String ConfKey_ViewStyles                              = "ViewStyles";
        public const String ConfKey_CompactViewStyles                       = "CompactViewStyles";
        public const String ConfKey_ShowRefresh                             = "ShowRefresh";
        public const String ConfKey_ShowHints	                            = "ShowHints";
        public const String ConfKey_AllowCustomizeShowHints                 = "AllowCustomizeShowHints";
        public const String ConfKey_PersistFolderLocation                   = "PersistFolderLocation";
        public const String ConfKey_AllowCustomizePersistFolderLocation     = "AllowCustomizePersistFolderLocation";
        /// <summary>
        /// Each of these prefixes ends in an underscore, so PreLoginMessageTitle_ plus suffix S
        /// gives PreLoginMessageTitle_S.
        /// </summary>
        public const String ConfKey_PreLoginMessageTitlePrefix              = "PreLoginMessageTitle_";
        public const String ConfKey_PreLoginMessageTextPrefix               = "PreLoginMessageText_";
        public const String ConfKey_PreLoginMessageButtonPrefix             = "PreLoginMessageButton_";
        public const String ConfKey_LoginTitlePrefix                        = "LoginTitle_";
        public const String ConfKey_LoginSysMessagePrefix                   = "LoginSysMessage_";
        public const String ConfKey_AppNavLinkTitlePrefix                   = "AppNavLinkTitle_";
        public const String ConfKey_AppSysMessagePrefix                     = "AppSysMessage_";
        public const String ConfKey_AppWelcomeMessagePrefix                 = "AppWelcomeMessage_";
        /// <summary>
        /// Unlike the prefixes around it, "AppTab" has no trailing underscore. Joining it with
        /// suffix S gives AppTabS directly, so code building keys from several prefixes cannot add
        /// the separator uniformly.
        /// </summary>
        public const String ConfKey_AppTabPrefix                            = "AppTab";
        public const String ConfKey_MessagesNavLinkTitlePrefix             = "MessagesNavLinkTitle_";
        public const String ConfKey_MessagesWelcomeMessagePrefix           = "MessagesWelcomeMessage_";

        /// <summary>
        /// These display keys are complete names, not prefixes. Each Display… key stands beside a
        /// matching image key below, such as ConfKey_BrandingImage, and the two are separate
        /// settings.
        /// </summary>
        public const String ConfKey_DisplayBrandingImage					= "DisplayBrandingImage";
        public const String ConfKey_DisplayContentBgImage					= "DisplayContentBgImage";
        public const String ConfKey_HeadingHomePage							= "HeadingHomePage";

        public const String ConfKey_ContentBgColor							= "ContentBgColor";
        public const String ConfKey_ContentFontColor						= "ContentFontColor";
        public const String ConfKey_ContentBgImage							= "ContentBgImage";
        public const String ConfKey_LoginBgColor							= "LoginBgColor";
        public const String ConfKey_LoginFontColor							= "LoginFontColor";
        public const String ConfKey_LoginLogo								= "LoginLogo";
        public const String ConfKey_BrandingImage							= "BrandingImage";


        /// <summary>
        /// Navigation styling keys are full setting names. The current-link and ordinary-link sets
        /// use distinct texts, so each colour or image is looked up separately.
        /// </summary>
        public const String ConfKey_NavCurrentLinkFontColor					= "NavCurrentLinkFontColor";
        public const String ConfKey_NavCurrentLinkBgColor					= "NavCurrentLinkBgColor";
        public const String ConfKey_DisplayNavCurrentLinkBgImage			= "DisplayNavCurrentLinkBgImage";
        public const String ConfKey_NavCurrentLinkBgImage					= "NavCurrentLinkBgImage";
        public const String ConfKey_NavLinkFontColor						= "NavLinkFontColor";
        public const String ConfKey_NavLinkBgColor							= "NavLinkBgColor";
        public const String ConfKey_DisplayNavLinkBgImage					= "DisplayNavLinkBgImage";
        public const String ConfKey_NavLinkBgImage							= "NavLinkBgImage";

        public const String ConfKey_SiteLayoutMode						    = "UserInterfaceMode";


        //
        // UI view style keys
        //
        public const String ICONS   = "Icons";
        public const String DETAILS = "Details";
        public const String LIST    = "List";
        public const String TREE    = "Tree";
        public const String GROUPS  = "Groups";

        //
        // App. Provider Tab Keys
        //
        public const String TAB_APPS        		= "Applications";
        public const String TAB_DESKTOPS    		= "Desktops";
        public const String TAB_CONTENT     		= "Content";
        public const String TAB_ALLRESOURCES		= "AllResources";
        public const int    TAB_MAXNO       		= 3;

        //
        // Site export layout keys
        //
        public const String ADVANCED_LAYOUT                         = "Advanced";
        public const String SIMPLE_LAYOUT                           = "Simple";

        //
        // Branding key
        //
        public const String APPLICATIONS_BRANDING                    = "Applications";
        public const String DESKTOPS_BRANDING                        = "Desktops";

        //
        // Common constants in the configuration parameters and WnaFileResponse
        //
        public const String DIRECT_ONLY                              = "Direct-Only";
        public const String DIRECT_WITH_FALLBACK                     = "Direct-With-Fallback";
        public const String PROXY                                    = "Proxy";

        /// <summary>
        /// Subkey names, such as the ones ending in _SUBKEY, are mixed in with setting values in
        /// this list. Both kinds are plain strings and differ only in where callers use them.
        /// </summary>
        public const String AGE_PASSTHRU                             = "AGEPassthrough";
        public const String ALL                                      = "All";
        public const String ALTERNATE                                = "Alternate";
        public const String ALWAYS                                   = "Always";
        public const String ANONYMOUS                                = "Anonymous";
        public const String ANY                                      = "Any";
        public const String APP_REMOTE                               = "Remote";
        public const String APP_STREAM                               = "Streaming";
        public const String AUDIO                                    = "Audio";
        public const String AUTHENTICATION_TICKETS_SUBKEY            = "AuthenticationTickets";
        /// <summary>
        /// AUTO is "Auto", the same text as ClientProxyKey_Auto.
        /// </summary>
        public const String AUTO                                     = "Auto";
        public const String UPN                                      = "UPN";
        public const String DOMAIN_USERNAME                          = "DomainUsername";
        public const String BYPASS_DURATION_SUBKEY                   = "BypassDuration";
        public const String CERTIFICATE                              = "Certificate";     
        public const String CERTIFICATE_SINGLE_SIGN_ON               = "CertificateSingleSignOn";
        public const String CGP                                      = "CGP";
        public const String CLIENT                                   = "Client";
        public const String CLIENT_DRIVE_MAPPING                     = "ClientDriveMapping";
        public const String CLIPBOARD                                = "ClipBoard";
        public const String COMPACT                                  = "Compact";
        public const String CONFIG_UI                                = "ConfigUI";
        public const String CUSTOM                                   = "Custom";
        public const String DETECT_ANYCIPHERS                        = "Detect-AnyCiphers";
        public const String DEFAULT                                  = "Default";
        public const String DISCONNECTED                             = "Disconnected";
        public const String DISCONNECTED_AND_ACTIVE                  = "DisconnectedAndActive";
        /// <summary>
        /// DNS, DNS_PORT, IPv4, IPv4_PORT, LDAP and LDAPS are lower case, while most other values
        /// here start with a capital. A case-sensitive comparison needs the exact case shown.
        /// </summary>
        public const String DNS                                      = "dns";
        public const String DNS_PORT                                 = "dns-port";
        public const String EXPIRED_ONLY                             = "Expired-Only";
        public const String EXPLICIT                                 = "Explicit";
        public const String FEDERATED                                = "Federated";
        public const String FULL_SCREEN_ONLY                         = "FullScreenOnly";
        public const String PROTOCOL_ADDRESS_SEPERATOR               = "://";
        public const String HTTP                                     = "HTTP";
        public const String HTTPS                                    = "HTTPS";
        public const String LDAP                                     = "ldap";
        public const String LDAPS                                    = "ldaps";
        public const String ICA_JAVA                                 = "ICA-Java";
        public const String ICA_LOCAL                                = "ICA-Local";
        public const String IPv4                                     = "ipv4";
        public const String IPv4_PORT                                = "ipv4-port";
        public const String LOAD_BALANCE_SUBKEY                      = "LoadBalance";
        public const String LOCAL                                    = "Local";
        public const String MAPPED                                   = "Mapped";
        public const String NAME_SUBKEY                              = "Name";
        public const String NDS                                      = "NDS";
        public const String NEVER                                    = "Never";
        public const String NONE                                     = "None";
        public const String NORMAL                                   = "Normal";
        public const String OFF                                      = "Off";
        public const String ON                                       = "On";
        public const String PRIMARY                                  = "Primary";
        public const String PRINTER_MAPPING                          = "PrinterMapping";
        public const String RADE_TICKET_TIME_TO_LIVE_SUBKEY          = "RADETicketTimeToLive";
        public const String QUIET                                    = "Quiet";
        public const String RADIUS                                   = "RADIUS";
        public const String RDP_EMBEDDED                             = "RDP-Embedded";
        public const String REMOTE                                   = "Remote";
        public const String SAFEWORD                                 = "SafeWord";
        public const String SECURE_ICA                               = "SecureICA";
        public const String SECURID                                  = "SecurID";
        public const String SECURE                                   = "Secure";
        public const String SG                                       = "SG";
        public const String SG_ALTERNATE                             = "SGAlternate";
        public const String SG_TRANSLATED                            = "SGTranslated";
        public const String SINGLE_SIGN_ON                           = "SingleSignOn";
        /// <summary>
        /// "Socks" here differs in case from ClientProxyKey_Socks, "SOCKS". Under ordinal
        /// comparison the two do not match each other.
        /// </summary>
        public const String SOCKS                                    = "Socks";
        /// <summary>
        /// SSL and SSL_RELAY, on the next line, both hold "SSL", as does JavaClientPackages_SSL.
        /// Any of these names passes the same equality check.
        /// </summary>
        public const String SSL                                      = "SSL";
        public const String SSL_RELAY                                = "SSL";
        public const String SSL_RELAY_PORT_SUBKEY                    = "SSLRelayPort";
        public const String SSL_ANYCIPHERS                           = "SSL-AnyCiphers";
        public const String TICKET_TIME_TO_LIVE_SUBKEY               = "TicketTimeToLive";
        public const String TLS_GOVCIPHERS                           = "TLS-GovCiphers";
        public const String THINWIRE1                                = "Thinwire1";
        public const String TRANSLATED                               = "Translated";
        public const String TRANSPORT_SUBKEY                         = "Transport";
        public const String WINDOWS_POLICY                           = "WindowsPolicy";
        public const String WPAD_AUTO                                = "WpadAuto";
        public const String XML_PORT_SUBKEY                          = "XMLPort";
        /// <summary>
        /// "ZeroLatency" equals JavaClientPackages_ZeroLatency. The trailing whitespace after the
        /// statement does not change the value.
        /// </summary>
        public const String ZEROLATENCY                              = "ZeroLatency";  	  

        /// <summary>
        /// The private constructor blocks new WI_Keys() outside this class. Because a derived class
        /// must call an accessible base constructor, it also blocks subclassing from outside. The
        /// members are const, so callers reach them as WI_Keys.Name without an instance.
        /// </summary>
        private WI_Keys()
        {
        }
   }
}
