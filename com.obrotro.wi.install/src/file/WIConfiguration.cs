/*
 * Holds the key names and fixed values of the configuration file, static helpers for
 * comma-separated multi-values, and the method that saves a configuration. Reading and property
 * storage come from ConfFile. This class adds the string constants used by the upgrade code and
 * helpers that test, add, replace, remove or split sub-values. It also adds writeConfiguration,
 * which copies the comment and non-property lines of a default file as a header before writing
 * this instance's properties. The tokenizing helpers match tokens case-insensitively, with no
 * trimming, and skip empty tokens between commas.
 */
using System;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.util;

namespace com.obrotro.wi.install.@file
{
    /**
     * Processes a WI configuration file
     */
    public class WIConfiguration : ConfFile
    {
        /**
        * Property indicating the types of authentication provided.
        */
        public const string PROP_AUTHENTICATION_METHODS = "AuthenticationMethods";
        /// <summary>
        /// Target key for the authentication method list once Federated and AGEPassthrough have
        /// been moved out into AuthenticationPoint.
        /// </summary>
        public const string PROP_WIAUTHENTICATION_METHODS = "WIAuthenticationMethods";
        /**
        * Value corresponding to federated authentication.
        */
        public const string PROPVAL_FEDERATED = "Federated";
        public const string PROP_VERSION = "Version";
        public const string PROP_ALLOW_CUSTOMIZE_CLIENTS = "AllowCustomizeClients";
        public const string PROP_WEB_CLIENT = "WebClient";
        public const string PROP_APP_ACCESS_METHODS = "ApplicationAccessMethods";
        public const string PROP_DEFAULT_APP_ACCESS_METHOD = "DefaultApplicationAccessMethod";
        public const string PROPVAL_ACCESS_METHOD_REMOTE = "Remote";
        public const string PROP_DEFAULT_WELCOME_LOCALE = "DefaultWelcomeMessageLocale";
        public const string PROP_DEFAULT_FOOTER_LOCALE = "FooterTextDefaultLocale";
        public const string PROP_DEFAULT_CUSTOM_TEXT_LOCALE = "DefaultCustomTextLocale";
        /// <summary>
        /// Old per-platform client keys. The upgrade maps six of them to new ClientIca keys and
        /// drops the others.
        /// </summary>
        public const string PROP_WIN32_CLIENT = "Win32Client";
        public const string PROP_WIN16_CLIENT = "Win16Client";
        public const string PROP_SOLARIS_UNIX_CLIENT = "SolarisUnixClient";
        public const string PROP_LINUX_CLIENT = "LinuxClient";
        public const string PROP_TRU64_CLIENT = "Tru64Client";
        public const string PROP_SCO_UNIX_CLIENT = "ScoUnixClient";
        public const string PROP_IBM_AIX_CLIENT = "IbmAixClient";
        public const string PROP_HPUX_UNIX_CLIENT = "HpUxUnixClient";
        public const string PROP_SGI_UNIX_CLIENT = "SgiUnixClient";
        public const string PROP_MAC_CLIENT = "MacClient";
        public const string PROP_OTHER_CLIENT = "OtherClient";
        /// <summary>
        /// New client keys. Their values are comma-separated key:"value" pairs named by the KEY_
        /// constants below.
        /// </summary>
        public const string PROP_CLIENT_ICA_WIN32 = "ClientIcaWin32";
        public const string PROP_CLIENT_STREAMING_WIN32 = "ClientStreamingWin32";
        public const string PROP_CLIENT_ICA_SOLARIS_SPARC = "ClientIcaSolarisSparc";
        public const string PROP_CLIENT_ICA_LinuxX86 = "ClientIcaLinuxX86";
        public const string PROP_CLIENT_ICA_IbmAix = "ClientIcaIbmAix";
        public const string PROP_CLIENT_ICA_HpUxUnix = "ClientIcaHpUxUnix";
        public const string PROP_CLIENT_ICA_Mac = "ClientIcaMac";
        /// <summary>
        /// Pair names used inside client entry values, as in Description:"...",Url:"...".
        /// </summary>
        public const string KEY_URL = "Url";
        public const string KEY_VERSION = "Version";
        public const string KEY_CLASSID = "ClassID";
        public const string KEY_DESCRIPTION = "Description";
        public const string PROP_OverrideClientInstallCaption = "OverrideClientInstallCaption";
        public const string PROP_DefaultClient = "DefaultClient";
        /// <summary>
        /// The upgrade folds these four old keys into the Win32 ICA and streaming client entries.
        /// </summary>
        public const string PROP_IcaWebClientClassID = "IcaWebClientClassID";
        public const string PROP_IcaClientVersion = "ICAClientVersion";
        public const string PROP_RADEClientClassID = "RADEClientClassID";
        public const string PROP_RADEClientVersion = "RADEClientVersion";
        public const string PROP_ICA_WEB_CLIENT = "IcaWebClient";
        public const string PROP_ICA_WEB_CLIENT_VERSION = "IcaWebClientVersion";
        public const string PROP_AUTO_DEPLOY_WEB_CLIENT = "AutoDeployWebClient";
        public const string PROP_AUTO_DEPLOY_WEB_CLIENT_PACKAGE = "AutoDeployWebClientPackage";
        public const string PROP_AUTO_FALLBACK_TO_JAVA_CLIENT = "AutoFallbackToJavaClient";
        public const string PROP_LAUNCH_METHOD = "LaunchMethod";
        /// <summary>
        /// AuthenticationPoint holds one of the PROPVAL_AUTH_POINT_ values, and the upgrade
        /// defaults it to WebInterface.
        /// </summary>
        public const string PROP_AUTHPOINT = "AuthenticationPoint";
        public const string PROPVAL_AUTH_POINT_WI = "WebInterface";
        public const string PROPVAL_AUTH_POINT_AG = "AccessGateway";
        public const string PROPVAL_AUTH_POINT_3RDPARTY = "3rdParty";
        public const string PROPVAL_AUTH_POINT_ADFS = "ADFS";
        public const string PROPVAL_AGE_PASSTHROUGH = "AGEPassthrough";
        public const string PROP_AGE_PROMPT_PASSWORD = "AGEPromptPassword";
        public const string PROP_AGE_WEB_SVC_URL = "AGEWebServiceURL";
        public const string PROP_ALLOW_CUSTOMIZE_APP_COLUMNS = "AllowCustomizeAppColumns";
        public const string PROP_APP_COLUMNS = "AppColumns";
        public const string PROP_DISPLAY_FOOTER = "DisplayFooter";
        public const string PROP_DISPLAY_MAIN_BOX_TITLE_BAR_BG_IMAGE = "DisplayMainBoxTitleBarBgImage";
        public const string PROP_DISPLAY_SITE_LOGO = "DisplaySiteLogo";
        public const string PROP_MAIN_BOX_TITLE_BAR_BG_COLOR = "MainBoxTitleBarBgColor";
        public const string PROP_MAIN_BOX_TITLE_BAR_BG_IMAGE = "MainBoxTitleBarBgImage";
        public const string PROP_MAIN_BOX_TITLE_FONT_COLOR = "MainBoxTitleFontColor";
        public const string PROP_MESSAGE_HEADING_BG_COLOR = "MessageHeadingBgColor";
        public const string PROP_MESSAGE_HEADING_FONT_COLOR = "MessageHeadingFontColor";
        public const string PROP_COMPANY_LOGO = "CompanyLogo";
        public const string PROP_COMPANY_HOME_PAGE = "CompanyHomePage";
        public const string PROP_BRANDING_COLOR = "BrandingColor";
        public const string PROP_HEADING_HOME_PAGE = "HeadingHomePage";
        public const string PROP_BRANDING_IMAGE = "BrandingImage";
        public const string PROP_COMPACT_HEADING_IMAGE = "CompactHeaderImage";
        public const string PROP_RDP_WEB_CLIENT = "RdpWebClient";
        public const string PROP_RDP_WEB_CLIENT_VERSION = "RdpWebClientVersion";
        public const string PROP_RDP_WEB_CLIENT_CLASS_ID = "RdpWebClientClassID";
        /// <summary>
        /// Same string as PROP_IcaWebClientClassID, so both names refer to one key.
        /// </summary>
        public const string PROP_ICA_WEB_CLIENT_CLASS_ID = "IcaWebClientClassID";
        public const string PROP_ALLOW_CUSTOMIZE_APPLICATION_ACCESS_METHOD = "AllowCustomizeApplicationAccessMethod";
        /// <summary>
        /// Same string as PROP_DEFAULT_APP_ACCESS_METHOD, so both names refer to one key.
        /// </summary>
        public const string PROP_DEFAULT_APPLICATION_ACCESS_METHOD = "DefaultApplicationAccessMethod";
        public const string PROP_ENABLE_CLIENT_DETECTION_FOR_AG = "EnableClientDetectionForAG";
        public const string PROP_JAVA_CLIENT_ROOT_CERTIFICATE = "JavaClientRootCertificate";
        public const string PROP_JAVA_FALLBACK_MODE = "JavaFallbackMode";
        public const string PROPVAL_FALLBACK_MODE_AUTO = "Auto";
        public const string PROP_LAUNCH_CLIENTS = "LaunchClients";
        /// <summary>
        /// Tokens of the LaunchClients list; the upgrade compares them without regard to case.
        /// </summary>
        public const string PROPVAL_ICA_LOCAL = "Ica-Local";
        public const string PROPVAL_ICA_EMBEDDED = "Ica-Embedded";
        public const string PROPVAL_JAVA = "Ica-Java";
        /// <summary>
        /// Renamed to ServerCommunicationAttempts on upgrade, and the value is kept.
        /// </summary>
        public const string PROP_RETRY_COUNT = "RetryCount";
        public const string PROP_SERVER_COMMUNICATION_ATTEMPTS = "ServerCommunicationAttempts";

        public const string PROP_AG_AUTHENTICATION_METHOD = "AGAuthenticationMethod";
        public const string PROPVAL_EXPLICIT = "Explicit";
        public const string PROPVAL_SMART_CARD = "SmartCard";
        public const string PROPVAL_SMART_CARD_KERBEROS = "SmartCardKerberos";



        /**
         * Creates a new instance of WI Configuration
         */
        public WIConfiguration ()
        {
        }

        /**
         * Creates a new instance of WIConfiguration. Reads in the configuration from
         * the specified file.
         * 
         * @param confFile The location of the WI <code>config</code> file.
         * @exception SiteLibException if there is an error reading the 
         * configuration from the specified file.
         */
        public WIConfiguration (string confFile)
        {
            // A null path is rejected before any read. The file is then read with the class's
            // default encoding.
            if (confFile == null)
                throw new java.lang.IllegalArgumentException("confFile cannot be null");

            readInConfiguration(confFile, DEFAULT_ENCODING);
        }

        public static bool containsSubval(string value, string subval)
        {
            // Splits on commas and looks for a whole token equal to subval, ignoring case.
            // "Explicit,federated" contains "Federated", but " Federated" with a leading space
            // does not match.
            java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(value, ",");
            while (tokenizer.hasMoreTokens())
            {
                string token = tokenizer.nextToken();
                if (string.Equals(token, subval, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public static string addSubval(string value, string subval)
        {
            // An empty value yields just the subval, avoiding a leading comma. Otherwise the
            // subval is appended without checking for duplicates.
            if (value == "")
                return subval;
            return value + "," + subval;
        }

        /// <summary>
        /// Each token equal to oldSubval, ignoring case, is swapped for newSubval and the tokens
        /// are rejoined. "A,B,C" with "b" replaced by "X" gives "A,X,C", and the empty token in
        /// "A,,C" is not kept.
        /// </summary>
        public static string replaceSubval(string value, string oldSubval, string newSubval)
        {
            java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(value, ",");
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            while (tokenizer.hasMoreTokens())
            {
                string token = tokenizer.nextToken();
                if (string.Equals(token, oldSubval, StringComparison.OrdinalIgnoreCase))
                    buf.Append(newSubval);
                else
                    buf.Append(token);
                // The comma goes in only when more tokens follow, so the result has no trailing
                // comma.
                if (tokenizer.hasMoreTokens())
                    buf.Append(",");
            }
            return buf.ToString();
        }

        /// <summary>
        /// Removes every matching token, not just the first. "Explicit,Federated,federated" minus
        /// "Federated" gives "Explicit", and removing the only token gives an empty string.
        /// </summary>
        public static string removeSubval(string value, string oldSubval)
        {
            java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(value, ",");
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            while (tokenizer.hasMoreTokens())
            {
                string token = tokenizer.nextToken();
                if (!string.Equals(token, oldSubval, StringComparison.OrdinalIgnoreCase))
                {
                    // A comma goes before each kept token after the first, so a removed leading
                    // token leaves no leading comma.
                    if (buf.Length > 0)
                        buf.Append(",");
                    buf.Append(token);
                }
            }
            return buf.ToString();
        }

        public static string[] getSubVals(string value)
        {
            return getSubVals(value, ",");
        }

        /// <summary>
        /// Returns null for null input, and otherwise an array sized from countTokens, so a value
        /// made only of separators yields an empty array. As with StringTokenizer, each character
        /// of separator counts as a delimiter on its own.
        /// </summary>
        public static string[] getSubVals(string value, string separator)
        {
            string[] subValues = null;

            if (value != null)
            {
                java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(value, separator);
                subValues = new string[tokenizer.countTokens()];

                for (int i = 0; i < subValues.Length; i++)
                    if (tokenizer.hasMoreTokens())
                        subValues[i] = tokenizer.nextToken();
            }
            return subValues;
        }

        /**
         * Writes out the configuration (that is, the system state)
         * that is stored in this instance to the specified file.
         * This method may only be called for instances that have
         * had the <code>readInConfiguration</code> method
         * called successfully, or whose system configuration
         * state has been set using setProperty
         * 
         * 
         * @param defaultConfPath The location of the default <code>config</code> file.
         * @param confPath The configuration file to write out
         * @exception SiteLibException if there is an error writing out 
         * the configuration to the specified file.
         * @see ConfFile.readInConfiguration
         */
        public virtual void writeConfiguration(string defaultConfPath, string confPath)
        {
            Logger.getLogger().log(java.lang.Class.FromType(typeof(WIConfiguration)), "Writing configuration to " + confPath, MessageSeverity.INFO);

            java.io.BufferedReader defaultReader = null;
            java.io.OutputStreamWriter writer = null;
            try
            {
                writer = StreamRWFactory.getOutputStreamWriter(new java.io.FileOutputStream(confPath), DEFAULT_ENCODING);
                // Autoflush is on. PrintWriter reports write failures only through checkError,
                // which is tested below.
                java.io.PrintWriter printWriter = new java.io.PrintWriter(writer, true);

                defaultReader = new java.io.BufferedReader(StreamRWFactory.getInputStreamReader(new java.io.FileInputStream(defaultConfPath), DEFAULT_ENCODING));

                // Only comment lines (those starting with '#') and lines without '=', such as
                // blank lines, are copied from the default file, so none of its property settings
                // reach the output.
                while (defaultReader.ready())
                {
                    string line = defaultReader.readLine();
                    if (line.StartsWith("#", StringComparison.Ordinal) || line.IndexOf('=') == -1)
                        printWriter.println(line);
                }

                // A blank line separates the copied header from what the PrintWriter overload
                // writes next.
                printWriter.println();
                writeConfiguration(printWriter);

                // Turns a silent PrintWriter failure into an IOException so it reaches the handler
                // below.
                if (printWriter.checkError())
                    throw new java.io.IOException("Error writing configuration file");
            }
            catch (java.io.IOException e)
            {
                // Every IOException, including the one thrown above, is reported as a
                // SiteLibException with the CONF_UPGRADE_FAILED code and the original message.
                throw new SiteLibException(SiteLibException.CONF_UPGRADE_FAILED, e.getMessage());
            }
            finally
            {
                // Each stream is closed separately and close failures are ignored, so a close
                // error cannot replace an exception that is already being thrown.
                if (defaultReader != null)
                {
                    try
                    {
                        defaultReader.close();
                    }
                    catch (java.io.IOException) {}
                }
                if (writer != null)
                {
                    try
                    {
                        writer.close();
                    }
                    catch (java.io.IOException) {}
                }
            }
        }
    }
}
