/*
 * Converts a configuration from an older release into the current key layout. upgradeWIConf walks
 * every property of the old configuration once and renames, merges, drops or copies each key into
 * a fresh WIConfiguration. It holds back the AllowCustomizeClients and LaunchClients values until
 * the loop ends, because the launch list depends on both. Old per-platform client entries and
 * separate class-ID and version keys are folded into combined client entries through
 * appendExtraClientConfigData and the static key map. After the loop the launch list and the
 * authentication methods are rewritten, and the version is set last.
 */
using System;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install.@file
{
    public class WIConfUpgrade
    {
        /// <summary>
        /// Lookups ignore case, so an old key spelled "win32client" still finds its new client key.
        /// </summary>
        private static readonly java.util.Map newClientConfigKey = new com.obrotro.wi.install.cli.CaseInsensitiveHashMap();

        /// <summary>
        /// The key of the client entry that each old per-platform client key becomes.
        /// </summary>
        static WIConfUpgrade()
        {
            newClientConfigKey.put(WIConfiguration.PROP_WIN32_CLIENT, WIConfiguration.PROP_CLIENT_ICA_WIN32);
            newClientConfigKey.put(WIConfiguration.PROP_SOLARIS_UNIX_CLIENT, WIConfiguration.PROP_CLIENT_ICA_SOLARIS_SPARC);
            newClientConfigKey.put(WIConfiguration.PROP_LINUX_CLIENT, WIConfiguration.PROP_CLIENT_ICA_LinuxX86);
            newClientConfigKey.put(WIConfiguration.PROP_IBM_AIX_CLIENT, WIConfiguration.PROP_CLIENT_ICA_IbmAix);
            newClientConfigKey.put(WIConfiguration.PROP_HPUX_UNIX_CLIENT, WIConfiguration.PROP_CLIENT_ICA_HpUxUnix);
            newClientConfigKey.put(WIConfiguration.PROP_MAC_CLIENT, WIConfiguration.PROP_CLIENT_ICA_Mac);
        }

        /// <summary>
        /// Only static members are used, and the private constructor stops instances from being
        /// made.
        /// </summary>
        private WIConfUpgrade()
        {
        }

        public static WIConfiguration upgradeWIConf(WIConfiguration oldConfiguration)
        {
            Logger.getLogger().log(java.lang.Class.FromType(typeof(WIConfUpgrade)), "Upgrading configuration", MessageSeverity.INFO);

            WIConfiguration newConfiguration = new WIConfiguration();
            // Starts off, so an old file without AllowCustomizeClients is treated as not allowing
            // customization.
            bool allowCustomizeClients = false;
            // Starts empty so that an old file without LaunchClients still gets the Ica-Local
            // default below. Only a null value read for that key leaves LaunchClients unset.
            string launch = "";

            java.util.Iterator props = oldConfiguration.getPropertyNames();
            while (props.hasNext())
            {
                string key = (string) props.next();
                string val = oldConfiguration.getPropertyValue(key);

                if (equalsIgnoreCase(key, WIConfiguration.PROP_RETRY_COUNT))
                {
                    // A key in 3.5 called "RetryCount", has been updated to "ServerCommunicationAttempts" in 4.0.
                    newConfiguration.setPropertyValue(WIConfiguration.PROP_SERVER_COMMUNICATION_ATTEMPTS, val);
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_BRANDING_COLOR))
                {
                    // The value "#666699", in any case, is dropped; any other value, null
                    // included, is kept under the same key.
                    if (! equalsIgnoreCase("#666699", val))
                        newConfiguration.setPropertyValue(key, val);
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_COMPANY_LOGO))
                {
                    // A custom logo is copied to both the branding image and the compact header
                    // image. A null value or the old default image path is dropped.
                    if (val != null && ! equalsIgnoreCase("../media/obrotro.gif", val))
                    {
                        newConfiguration.setPropertyValue(WIConfiguration.PROP_BRANDING_IMAGE, val);
                        newConfiguration.setPropertyValue(WIConfiguration.PROP_COMPACT_HEADING_IMAGE, val);
                    }
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_COMPANY_HOME_PAGE))
                {
                    if (val != null)
                        newConfiguration.setPropertyValue(WIConfiguration.PROP_HEADING_HOME_PAGE, val);
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_ALLOW_CUSTOMIZE_CLIENTS))
                {
                    // Only "On", in any case, enables customization; null or any other value
                    // leaves it off.
                    allowCustomizeClients = equalsIgnoreCase(val, "On") ? true : false;
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_LAUNCH_CLIENTS))
                {
                    launch = val;
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_WIN32_CLIENT) ||
                         equalsIgnoreCase(key, WIConfiguration.PROP_SOLARIS_UNIX_CLIENT) ||
                         equalsIgnoreCase(key, WIConfiguration.PROP_LINUX_CLIENT) ||
                         equalsIgnoreCase(key, WIConfiguration.PROP_IBM_AIX_CLIENT) ||
                         equalsIgnoreCase(key, WIConfiguration.PROP_HPUX_UNIX_CLIENT) ||
                         equalsIgnoreCase(key, WIConfiguration.PROP_MAC_CLIENT))
                {
                    // Only the first comma-separated entry is used, and it must split on '&' into
                    // exactly two parts. For example, Win32Client "Win32&/clients/setup.exe,extra"
                    // appends Description:"Win32",Url:"/clients/setup.exe" to ClientIcaWin32.
                    string[] web1 = WIConfiguration.getSubVals(val);
                    string web2 = (web1 != null && web1.Length > 0) ? web1[0] : null;
                    if (web2 != null)
                    {
                        string[] descAndUrl = WIConfiguration.getSubVals(web2, "&");
                        if (descAndUrl != null && descAndUrl.Length == 2)
                        {
                            appendExtraClientConfigData(newConfiguration, (string)newClientConfigKey.get(key),
                                                          WIConfiguration.KEY_DESCRIPTION + ":\"" + descAndUrl[0] + "\"," +
                                WIConfiguration.KEY_URL + ":\"" + descAndUrl[1] + "\"" );
                        }
                    }
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_IcaWebClientClassID))
                {
                    // The old class-ID and version keys are appended to the same Win32 ICA entry
                    // as its description and URL. The entry therefore collects several key:"value"
                    // pairs, in the order the keys are met.
                    appendExtraClientConfigData(newConfiguration,
                                                  WIConfiguration.PROP_CLIENT_ICA_WIN32,
                                                  WIConfiguration.KEY_CLASSID + ":\"" + val + "\"");
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_IcaClientVersion))
                {
                    // Commas in the version become dots, so "10,0,2650" is written as
                    // Version:"10.0.2650".
                    appendExtraClientConfigData(newConfiguration,
                                                  WIConfiguration.PROP_CLIENT_ICA_WIN32,
                                                  WIConfiguration.KEY_VERSION + ":\"" + val.Replace(',', '.') + "\"");
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_RADEClientClassID))
                {
                    // The streaming client's class ID and version go into a separate
                    // ClientStreamingWin32 entry, built the same way.
                    appendExtraClientConfigData(newConfiguration,
                                                  WIConfiguration.PROP_CLIENT_STREAMING_WIN32,
                                                  WIConfiguration.KEY_CLASSID + ":\"" + val + "\"");
                }
                else if (equalsIgnoreCase(key, WIConfiguration.PROP_RADEClientVersion))
                {
                    appendExtraClientConfigData(newConfiguration,
                                                  WIConfiguration.PROP_CLIENT_STREAMING_WIN32,
                                                  WIConfiguration.KEY_VERSION + ":\"" + val.Replace(',', '.') + "\"");
                }
                else if (! (equalsIgnoreCase(key, WIConfiguration.PROP_OTHER_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_WIN16_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_WEB_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ICA_WEB_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ICA_WEB_CLIENT_VERSION) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_AUTO_DEPLOY_WEB_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_AUTO_DEPLOY_WEB_CLIENT_PACKAGE) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_AUTO_FALLBACK_TO_JAVA_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_LAUNCH_METHOD) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ALLOW_CUSTOMIZE_APP_COLUMNS) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_APP_COLUMNS) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_DISPLAY_MAIN_BOX_TITLE_BAR_BG_IMAGE) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_DISPLAY_SITE_LOGO) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_MAIN_BOX_TITLE_BAR_BG_COLOR) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_MAIN_BOX_TITLE_BAR_BG_IMAGE) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_MAIN_BOX_TITLE_FONT_COLOR) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_MESSAGE_HEADING_BG_COLOR) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_MESSAGE_HEADING_FONT_COLOR) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_DISPLAY_FOOTER) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_RDP_WEB_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_RDP_WEB_CLIENT_VERSION) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_RDP_WEB_CLIENT_CLASS_ID) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ICA_WEB_CLIENT_CLASS_ID) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ALLOW_CUSTOMIZE_APPLICATION_ACCESS_METHOD) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_DEFAULT_APPLICATION_ACCESS_METHOD) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_OverrideClientInstallCaption) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_DefaultClient) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_TRU64_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_SCO_UNIX_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_SGI_UNIX_CLIENT) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_ENABLE_CLIENT_DETECTION_FOR_AG) ||
                            equalsIgnoreCase(key, WIConfiguration.PROP_JAVA_CLIENT_ROOT_CERTIFICATE)))
                {
                    // A key that no branch above handles and that is not in the list of retired
                    // keys is copied unchanged. This includes AuthenticationMethods,
                    // AuthenticationPoint and Version, which later steps read or overwrite. Keys
                    // in the list are dropped.
                    newConfiguration.setPropertyValue(key, val);
                }
            }

            if (launch != null)
            {
                if (launch.Length > 0)
                {
                       // Normalises the list: it is lower-cased, Ica-Embedded is removed, a
                       // doubled comma is collapsed and commas at either end are trimmed.
                       // "Ica-Local,Ica-Embedded,Ica-Java" becomes "ica-local,ica-java".
                       launch = launch.Trim().ToLower();
                       launch = launch.Replace(WIConfiguration.PROPVAL_ICA_EMBEDDED.ToLower(), "");//For backward compatibility.
                       launch = launch.Replace(",,", ",");
                       launch = launch.Trim(new char[]{','});

                       //special case for upgrading configurations with Fallback to Java Client Mode selected 
                       if (!allowCustomizeClients) {
                         // When clients can't be customized and the list is exactly the local
                         // client followed by the Java client, it becomes Ica-Local alone and
                         // JavaFallbackMode is set to Auto.
                         string[] tokens = launch.Split(new char[]{','});
                         if (tokens != null && tokens.Length == 2 &&
                             equalsIgnoreCase(tokens[0], WIConfiguration.PROPVAL_ICA_LOCAL) &&
                             equalsIgnoreCase(tokens[1], WIConfiguration.PROPVAL_JAVA))
                         {
                             launch = WIConfiguration.PROPVAL_ICA_LOCAL;
                             newConfiguration.setPropertyValue(WIConfiguration.PROP_JAVA_FALLBACK_MODE, WIConfiguration.PROPVAL_FALLBACK_MODE_AUTO);
                         }
                       }
                }
                // An empty list, such as one that held only Ica-Embedded, falls back to Ica-Local.
                if (launch.Length == 0)
                    launch = WIConfiguration.PROPVAL_ICA_LOCAL;
                newConfiguration.setPropertyValue(WIConfiguration.PROP_LAUNCH_CLIENTS, launch);
            }

            string authMethod;

            // Reads the AuthenticationMethods value that the loop copied through. The original key
            // stays in the new configuration, and the cleaned list is written to
            // WIAuthenticationMethods.
            authMethod = newConfiguration.getPropertyValue(WIConfiguration.PROP_AUTHENTICATION_METHODS);
            if (authMethod != null)
            {
                if (WIConfiguration.containsSubval(authMethod, WIConfiguration.PROPVAL_FEDERATED))
                {
                    // Federated is removed from the list and recorded as a 3rdParty authentication
                    // point, so "Explicit,Federated" becomes "Explicit".
                    authMethod = WIConfiguration.removeSubval(authMethod, WIConfiguration.PROPVAL_FEDERATED);
                    newConfiguration.setPropertyValue(WIConfiguration.PROP_AUTHPOINT, WIConfiguration.PROPVAL_AUTH_POINT_3RDPARTY);
                }
                // Tested after Federated, so when both are present AccessGateway is the
                // authentication point written last.
                if (WIConfiguration.containsSubval(authMethod, WIConfiguration.PROPVAL_AGE_PASSTHROUGH))
                {
                    authMethod = WIConfiguration.removeSubval(authMethod, WIConfiguration.PROPVAL_AGE_PASSTHROUGH);
                    newConfiguration.setPropertyValue(WIConfiguration.PROP_AUTHPOINT, WIConfiguration.PROPVAL_AUTH_POINT_AG);
                }
                newConfiguration.setPropertyValue(WIConfiguration.PROP_WIAUTHENTICATION_METHODS, authMethod);
            }
            // An AuthenticationPoint copied from the old file, or one set above, is kept;
            // otherwise WebInterface is the default.
            if (newConfiguration.getPropertyValue(WIConfiguration.PROP_AUTHPOINT) == null)
                newConfiguration.setPropertyValue(WIConfiguration.PROP_AUTHPOINT, WIConfiguration.PROPVAL_AUTH_POINT_WI);


            // Set after the loop so that it overwrites any Version copied from the old file.
            newConfiguration.setPropertyValue(WIConfiguration.PROP_VERSION, "5.3.0.34");

            return newConfiguration;
        }

        /// <summary>
        /// A null in either argument gives false, so a missing value never matches.
        /// </summary>
        private static bool equalsIgnoreCase(string first, string second)
        {
            return first != null && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sets the entry when it is missing or empty, and otherwise joins the new data on with a
        /// comma. ClassID:"x" followed by Version:"1.0" gives ClassID:"x",Version:"1.0".
        /// </summary>
        private static void appendExtraClientConfigData (WIConfiguration newConfiguration,
                                                         string key,
                                                         string extraValueData)
        {
            string oldStr = newConfiguration.getPropertyValue(key);

            if (oldStr == null || "".Equals(oldStr))
                newConfiguration.setPropertyValue(key, extraValueData);
            else
                newConfiguration.setPropertyValue(key, oldStr + "," + extraValueData);
        }
    }
}
