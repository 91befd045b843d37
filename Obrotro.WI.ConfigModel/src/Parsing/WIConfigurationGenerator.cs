/*
 * Flattens an in-memory site configuration into the key/value settings map held by that
 * configuration and returns the map's text form from its Config property. Each public Get method
 * first writes the settings specific to its site type (the DAC writer reuses the WI one), then the
 * settings all types share. Values are written into the existing map rather than a new one, so
 * keys that no step touches keep whatever they held. Many steps remove a key when its value is
 * empty, and numbered key families (farms, ticket authority URLs, tabs, custom text) are rewritten
 * from 1 and then cleared of stale higher entries. The private String helpers turn enum values
 * into fixed tokens and throw ConfigurationException for values they do not list.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Specialized;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.ConfigModel.Logging;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Configuration;


namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// Holds only static members; the private constructor keeps it from being instantiated, so all
    /// work goes through the static Get and Save methods.
    /// </summary>
    public sealed class WIConfigurationGenerator
    {
        private WIConfigurationGenerator()
        {
        }

        /// <summary>
        /// Writes WI settings and then the common settings into cfg.Settings and returns that same
        /// map's Config text, so the map owned by cfg is changed in place as well as serialized.
        /// </summary>
        public static string GetWIConfiguration(WIConfiguration cfg)
        {
            ConfigurationDataMap settings = cfg.Settings;
            SaveWISettings(cfg, settings);
            SaveCommonSettings(cfg, settings);
          
            return settings.Config;
        }

        /// <summary>
        /// DACConfiguration is passed through SaveDACSettings to SaveWISettings, so a DAC site gets
        /// the same key set as a WI site plus the common settings.
        /// </summary>
        public static string GetDACConfiguration(DACConfiguration cfg)
        {
            ConfigurationDataMap settings = cfg.Settings;
            SaveDACSettings(cfg, settings);
            SaveCommonSettings(cfg, settings);

            return settings.Config;
        }

        /// <summary>
        /// PNA output holds the PNA-specific keys, the shared authentication keys and the common
        /// settings, but none of the branding, UI, workspace or self-service keys that WI writes.
        /// </summary>
        public static string GetPNAConfiguration(PNAConfiguration cfg)
        {
            ConfigurationDataMap settings = cfg.Settings;
            SavePNASettings(cfg, settings);
            SaveCommonSettings(cfg, settings);

            return settings.Config;
        }

        /// <summary>
        /// Writes one key per farm, numbered from 1 in enumeration order (Farm1, Farm2, ...), each
        /// holding a comma-joined list of all connection addresses followed by Name:, XMLPort:,
        /// Transport:, SSLRelayPort:, BypassDuration:, LoadBalance:, AuthenticationTickets:,
        /// TicketTimeToLive: and RADETicketTimeToLive: entries. For example a farm with connections
        /// A and B named X, port 80, HTTP and a 90 second bypass yields
        /// "A,B,Name:X,XMLPort:80,Transport:HTTP,...,BypassDuration:2,...".
        /// </summary>
        private static void SaveFarmConfigs(Configuration cfg, ConfigurationDataMap settings)
        {
            string farmprefix = "Farm";
            int idx = 1;
            foreach (MPSFarmConfig farmConfig in cfg.MPSFarmConfigs)
            {
                // any mps connection will do, as long as its less traditional attributes are optional
                MPSConnectionConfig connCfg = null;

                // The addresses go first, so the list length varies with the connection count and
                // the named entries always follow them.
                ArrayList parts = new ArrayList();
                foreach (MPSConnectionConfig mpsConnConfig in farmConfig.Connections)
                {
                    parts.Add(mpsConnConfig.Address);
                    // After the loop connCfg is the last connection enumerated; its port,
                    // transport and SSL relay port are the ones written for the whole farm.
                    connCfg = mpsConnConfig;
                }

                // Integer ceiling division: 90 seconds gives (90 + 59) / 60 = 2, exactly 60 gives
                // 1, and 0 gives 0.
                const int secs_in_min = 60;
                // Get a value in mins; round up any partial mins
                int mins = (farmConfig.FailedServerBypassDuration + secs_in_min - 1) / secs_in_min;
                parts.Add("Name:"                        + farmConfig.Name);
                parts.Add("XMLPort:"                     + connCfg.Port);
                parts.Add("Transport:"                   + XMLServiceTransportString(connCfg.Transport));
                parts.Add("SSLRelayPort:"                + connCfg.SSLRelayPort);
                parts.Add("BypassDuration:"              + mins);
                parts.Add("LoadBalance:"                 + OnOffString(farmConfig.UseLoadBalancing));
                parts.Add("AuthenticationTickets:"       + OnOffString(farmConfig.UseAuthenticationTickets));
                parts.Add("TicketTimeToLive:"            + farmConfig.TicketTimeToLive);
                parts.Add("RADETicketTimeToLive:"        + farmConfig.RadeTicketTimeToLive);

                // ToArray(typeof(string)) builds a typed string array that String.Join can take;
                // the key is Farm plus the current index, so earlier values under that key are
                // overwritten.
                settings[farmprefix + idx] = String.Join(",", (string[])parts.ToArray(typeof(string)));

                // The group key shares the farm's number, so FarmNGroups always refers to the farm
                // written just above as FarmN.
                SaveFarmGroups(settings, farmConfig, idx);

                idx++;
            }
            // idx is now one past the last farm written, so a map that previously held more farms
            // has its extra numbered keys cleared from that point on.
            RemoveRedundantFarmSettings(settings, idx);
        }

        /// <summary>
        /// Removes FarmN and FarmNGroups for N = startingIdx, startingIdx + 1, ... and stops at the
        /// first N whose FarmN key is missing. For example, with Farm1 to Farm4 in the map and two
        /// farms just written, it removes Farm3, Farm3Groups, Farm4 and Farm4Groups and stops at
        /// Farm5; a gap in the numbering ends the cleanup there.
        /// </summary>
        private static void RemoveRedundantFarmSettings(ConfigurationDataMap settings, int startingIdx)
        {
            int idx = startingIdx;
            string farmKey = "Farm" + idx;
            string farmGroupKey = farmKey + "Groups";
            while (settings.Contains(farmKey))
            {
                settings.Remove(farmKey);
                settings.Remove(farmGroupKey);
                idx++;

                farmKey = "Farm" + idx;
                farmGroupKey = farmKey + "Groups";
            }
        }

        /// <summary>
        /// Writes FarmNGroups as a comma-joined group list when the farm has at least one group,
        /// and removes it when the list is null or empty, so a farm without groups leaves no old
        /// group key behind.
        /// </summary>
        private static void SaveFarmGroups(ConfigurationDataMap settings, MPSFarmConfig farmConfig, int farmNumber)
        {
            if (farmConfig.UserGroups != null && farmConfig.UserGroups.Count > 0)
            {
                string groupList = String.Join(",", farmConfig.UserGroups.ToArray());
                string settingName = "Farm" + farmNumber + "Groups";
                settings[settingName] = groupList;
            }
            else
            {
                settings.Remove("Farm" + farmNumber + "Groups");
            }
        }

        /// <summary>
        /// Writes the global server-communication settings; every key here is always written, never
        /// removed.
        /// </summary>
        private static void SaveGlobalConfiguration(GlobalConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["AddressResolutionType"] = AddressResolutionTypeString(cfg.MPSAddressResolutionType);
            settings["RequestICAClientSecureChannel"] = SSLConnectionModeString(cfg.RequestClientSSLMode);
            settings["MultiFarmAuthenticationMode"] = MultiFarmAuthModeString(cfg.MultiFarmAuthenticationMode);

            // The stored flag is the inverse of the model's: trusting client-supplied addresses
            // writes "Off", not trusting them writes "On".
            settings["IgnoreClientProvidedClientAddress"] = OnOffString(!cfg.TrustClientSuppliedAddresses);
            settings["PooledSockets"] = OnOffString(cfg.SocketPooling);

            // NetworkTimeout and ServerCommunicationAttempts are stored as their plain ToString
            // text with no unit conversion, unlike the minute-rounded durations elsewhere.
            settings["Timeout"] = cfg.NetworkTimeout.ToString();
            settings["ServerCommunicationAttempts"] = cfg.ServerCommunicationAttempts.ToString();
        }

        /// <summary>
        /// Writes the DMZ routing policy: two address translation maps, the gateway settings, the
        /// numbered ticket authority URLs and the ClientAddressMap rule list built from the
        /// policy's rules and its default route.
        /// </summary>
        private static void SaveDMZRoutingPolicy(ConnectionRoutingPolicy crp, ConfigurationDataMap settings)
        {
            // The external map route comes from CreateMapRoute on the policy, while the internal
            // one comes from the gateway data; each goes to its own key.
            AddressTranslationMap mapRoute = crp.CreateMapRoute();
            SGConnectionData sgData = crp.SGData;

            // Save the two legacy address mapping routes
            SaveAddressTranslationMapString("ServerAddressMap", mapRoute, settings);
            SaveAddressTranslationMapString("InternalServerAddressMap", sgData.SGMapRoute, settings);

            // Save the SG configuration
            if (sgData.GatewayAddress == null || sgData.GatewayAddress.Length == 0)
            {
                settings.Remove("CSG_Server");
            }
            else
            {
                settings["CSG_Server"] = sgData.GatewayAddress;
            }
            // The gateway port, session reliability and two-ticket flags are written whether or
            // not a gateway address is set; only CSG_Server depends on the address.
            settings["CSG_ServerPort"] = sgData.GatewayPort.ToString();
            settings["CSG_EnableSessionReliability"] = OnOffString(sgData.EnableGatewaySessionReliablility);
            settings["CSG_UseTwoTickets"] = OnOffString(sgData.EnableUseTwoTickets);

            STAGroup stagrp = sgData.TicketAuthorities;

            // First add some settings assuming no old ones are in the config
            const string stakey = "CSG_STA_URL";
            // URLs are numbered from 1, so three URLs become CSG_STA_URL1 to CSG_STA_URL3,
            // overwriting any previous values under those keys.
            int ntas = 1;
            foreach( string staURL in stagrp.STAURLs )
            {
                settings[stakey + ntas] = staURL;
                ntas++;
            }

            // Remove any remaining old ones
            string removestakey = stakey + ntas;
            // Starting right after the last URL written, higher-numbered keys are removed until
            // the first missing one; with CSG_STA_URL1 to CSG_STA_URL5 present and three URLs
            // written, keys 4 and 5 are removed.
            while ( settings.Contains(removestakey) )
            {
                settings.Remove(removestakey);
                ntas++;
                removestakey = stakey + ntas;
            }
            settings["EnableSTALoadBalancing"] = OnOffString(stagrp.UseLoadBalancing);
            // Same ceiling conversion as for farms: a bypass of 150 seconds is stored as (150 +
            // 59) / 60 = 3 minutes.
            const int secs_in_min = 60;
            // Get a value in mins; round up any partial mins
            int mins = (stagrp.BypassDuration + secs_in_min - 1) / secs_in_min;
            settings["BypassFailedSTADuration"] = mins.ToString();

            ArrayList lines = new ArrayList();

            // Each rule adds two entries, its condition then its route token, so the list holds
            // condition/token pairs in rule order.
            foreach (ConnectionRoutingRule crr in crp.Rules)
            {
                AddDMZRoutingPolicyRoute(crr.Condition, crr.Result, lines, settings);
            }

            // The default route is added last with a null condition, which
            // AddDMZRoutingPolicyRoute writes as "*", so it follows every specific rule.
            AddDMZRoutingPolicyRoute(null, crp.Default, lines, settings);

            if (lines.Count == 0)
            {
                settings.Remove("ClientAddressMap");
            }
            else
            {
                // A single rule plus the default might yield "subnet/mask,Translated,*,Normal".
                settings["ClientAddressMap"] = String.Join(",", (string[])lines.ToArray(typeof(string)));
            }

            // AlternateAddress is always set to "Mapped" whenever the routing policy is saved.
            settings["AlternateAddress"] = "Mapped";
        }

        /// <summary>
        /// Appends exactly two entries to parts: the condition ("*" for null, else subnet/mask) and
        /// a token for the route type. A simple route gives "Alternate" or "Normal" from its
        /// alternate-address flag, a translation map gives "Translated", and a gateway route gives
        /// the SG token from SGRouteString; any other route type throws ConfigurationException.
        /// </summary>
        private static void AddDMZRoutingPolicyRoute(AddressMaskCondition condition, ConnectionRoute route, ArrayList parts, ConfigurationDataMap settings)
        {
            if (condition == null)
            {
                parts.Add("*");
            }
            else
            {
                parts.Add(AddressConditionString(condition));
            }
            if (route is SimpleConnectionRoute)
            {
                SimpleConnectionRoute scr = (SimpleConnectionRoute)route;
                parts.Add(scr.UseAlternateAddress ? "Alternate" : "Normal");
            }
            else if (route is AddressTranslationMap)
            {
                parts.Add("Translated");
            }
            else if (route is SGConnectionRoute)
            {
                parts.Add(SGRouteString((SGConnectionRoute)route, settings));
            }
            else
            {
                throw new ConfigurationException("Unexpected connection route type: " + route.GetType());
            }
        }

        private static void SaveClientProxyPolicy(Configuration config, ConfigurationDataMap settings)
        {
            ClientProxyPolicy clientProxyPolicy = config.ClientProxyPolicy;
            ArrayList parts = new ArrayList();
            foreach (ClientProxyRule rule in clientProxyPolicy.Rules)
            {
              AddressMaskCondition condition = rule.Condition;
              ProxySpecification result = rule.Result;
              if (!result.Equals(clientProxyPolicy.Default))
              {
                parts.Add(AddressConditionString(condition));
                ProxyType pt = result.Type;
                parts.Add(ProxyTypeString(pt));
                // RequiresAddress decides per type whether the third field is a real address;
                // keeping the "-" placeholder keeps every rule exactly three fields wide.
                if (ProxySpecification.RequiresAddress(pt))
                {
                  parts.Add(ServiceAddressString(result.Address));
                }
                else
                {
                  parts.Add("-");
                }
              }
            }

            // The default triple is always appended, so the list ends with the "*" entry after all
            // non-default rules.
            ProxyType pt2 = clientProxyPolicy.Default.Type;
            parts.Add("*");
            parts.Add(ProxyTypeString(pt2));
            if (ProxySpecification.RequiresAddress(pt2))
            {
              parts.Add(ServiceAddressString(clientProxyPolicy.Default.Address));
            }
            else
            {
              parts.Add("-");
            }
            if (parts.Count == 0)
            {
              settings.Remove("ClientProxy");
            }
            else
            {
              settings["ClientProxy"] = String.Join(",", (string[])parts.ToArray(typeof(string)));
            }
        }

        /// <summary>
        /// Both values are stored as their ToString text and always written.
        /// </summary>
        private static void SaveDiagnosticLoggingConfiguration(DiagnosticLogging cfg, ConfigurationDataMap settings)
        {
            settings["DuplicateLogInterval"] = cfg.DuplicateLogInterval.ToString();
            settings["DuplicateLogLimit"] = cfg.DuplicateLogLimit.ToString();
        }

        /// <summary>
        /// Writes the client connection flags; each boolean becomes "On" or "Off", and the key
        /// passthrough option goes through its enum converter, which throws on unknown values.
        /// </summary>
        private static void SaveClientConnectionConfiguration(ClientConnectionConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["EnableVirtualCOMPortEmulation"] = OnOffString(cfg.VirtualCOMEnabled);
            settings["AllowBandwidthSelection"] = OnOffString(cfg.AllowCustomizeBandwidth);
            settings["AllowCustomizeAudio"] = OnOffString(cfg.AllowCustomizeAudio);
            settings["AllowCustomizeClientPrinterMapping"] = OnOffString(cfg.AllowCustomizePrinterMapping);
            settings["AllowCustomizeVirtualCOMPortEmulation"] = OnOffString(cfg.AllowCustomizeVirtualCOM);
            settings["AllowCustomizeWinColor"] = OnOffString(cfg.AllowCustomizeWinColor);
            settings["AllowCustomizeWinSize"] = OnOffString(cfg.AllowCustomizeWinSize);
            settings["AllowCustomizeTransparentKeyPassthrough"] = OnOffString(cfg.AllowCustomizeKeyPassthrough);
            settings["TransparentKeyPassthrough"] = KeyboardPassthroughOptionString(cfg.KeyPassthrough);
            settings["OverlayAutologonCredsWithTicket"] = OnOffString(cfg.OverlayAutologonCredsWithTicket);
            settings["OverrideIcaClientname"] = OnOffString(cfg.OverrideIcaClientname);
            settings["RequireLaunchReference"] = OnOffString(cfg.RequireLaunchReference);
            settings["AllowCustomizeSpecialFolderRedirection"] = OnOffString(cfg.AllowCustomizeSpecialFolderRedirection);
            settings["SpecialFolderRedirection"] = OnOffString(cfg.SpecialFolderRedirection);
        }

        /// <summary>
        /// ApplicationAccessMethods becomes "Remote", "Streaming", "Remote,Streaming" or an empty
        /// string; the comma is added only when both are enabled, and the empty value is still
        /// written rather than removed.
        /// </summary>
        private static void SaveApplicationDeploymentConfiguration(Configuration config, ConfigurationDataMap settings)
        {
            ApplicationDeploymentConfiguration app = config.ApplicationDeployment;
            string tempStr = "";

            if (app.RemoteEnabled)
            {
                tempStr += "Remote";
                if (app.StreamingEnabled)
                {
                    tempStr += ",";
                }
            }
            if (app.StreamingEnabled)
            {
                tempStr += "Streaming";
            }
            settings["ApplicationAccessMethods"] = tempStr;
            settings["EnableWizardAutoMode"] = OnOffString(app.EnableWizardAutoMode);
            settings["UpgradeClientsAtLogin"] = OnOffString(app.UpgradeClientsAtLogin);

            // Each sub-configuration is optional; when one is null its keys are neither written
            // nor removed, so values already in the map stay.
            if (app.RemoteClientDeploymentConfiguration != null)
            {
                SaveRemoteClientDeploymentConfiguration(app.RemoteClientDeploymentConfiguration, settings);
            }
            if (app.StreamingClientDeploymentConfiguration != null)
            {
                // Streaming deployment contributes only the heartbeat URL and version of its RADE
                // client, each written directly.
                RADEClient rc = app.StreamingClientDeploymentConfiguration.RADEClientConfig;
                settings["RADESessionURL"] = rc.HeartbeatURL;
                settings["RadeClientVersion"] = rc.Version;
            }
            if (app.InstallCaptionConfig != null)
            {
                InstallCaptionConfiguration icc = app.InstallCaptionConfig;
                settings["ShowClientInstallCaption"] = icc.ShowInstallCaption;
            }
        }

        /// <summary>
        /// Writes remote client deployment settings: Java packages, the local ICA client version,
        /// the Java fallback mode, the LaunchClients list and then the client connection settings.
        /// </summary>
        private static void SaveRemoteClientDeploymentConfiguration(RemoteClientDeploymentConfiguration cfg, ConfigurationDataMap settings)
        {
            SaveJavaClient(cfg.JavaClientConfig, settings);
            LocalICAClient ic = cfg.LocalICAClientConfig;
            settings["ICAClientVersion"] = ic.ClientVersion;
            settings["AllowCustomizeJavaClientPackages"] = OnOffString(cfg.JavaClientConfig.AllowCustomizeJavaPackages);
            // Concatenating with an empty string stores the fallback value's text form.
            settings["JavaFallbackMode"] = cfg.JavaFallback + "";           // Write out the fallback mode for java hosted
            ArrayList lines = new ArrayList();
            // Clients are listed in a fixed order, ICA-Local, ICA-Java, RDP-Embedded, whatever
            // order they were enabled in.
            if (cfg.LocalICAClientConfig.Enabled)
            {
                lines.Add("ICA-Local");
            }
            if (cfg.JavaClientConfig.Enabled)
            {
                lines.Add("ICA-Java");
            }
            if (cfg.RDPWebClientConfig.Enabled)
            {
                lines.Add("RDP-Embedded");
            }

            // With no client enabled, LaunchClients falls back to "ICA-Local" rather than being
            // left empty or removed.
            if (lines.Count == 0)
            {
                settings["LaunchClients"] = "ICA-Local";
            }
            else
            {
                settings["LaunchClients"] = String.Join(",", (string[]) lines.ToArray(typeof(string)));
            }
            // Client connection settings are written only from here, so they are saved only when a
            // remote client deployment configuration is present.
            SaveClientConnectionConfiguration(cfg.ClientConnectionConfiguration, settings);
        }

        /// <summary>
        /// Display flags are always written as "On"/"Off"; each image URL and color goes through
        /// SaveOptionalSetting with empty values not accepted, so a null or empty value removes its
        /// key instead of storing an empty one.
        /// </summary>
        private static void SaveBrandingConfiguration(BrandingConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["DisplayHeader"] = OnOffString(cfg.DisplayHeader);
            SaveOptionalSetting("HeadingImage", cfg.HeadingImageURL, settings, false);
            SaveOptionalSetting("BrandingColor", cfg.BrandingColor, settings, false);
            SaveOptionalSetting("HeadingHomePage", cfg.HeadingHomePageURL, settings, false);
            settings["DisplayBrandingImage"] = OnOffString(cfg.DisplayBrandingImage);
            SaveOptionalSetting("BrandingImage", cfg.BrandingImageURL, settings, false);
            SaveOptionalSetting("CompactHeaderImage", cfg.CompactHeaderImageURL, settings, false);
            settings["DisplayContentBgImage"] = OnOffString(cfg.DisplayContentBgImage);
            SaveOptionalSetting("ContentBgImage", cfg.ContentBgImage, settings, false);
            SaveOptionalSetting("ContentBgColor", cfg.ContentBgColor, settings, false);
            SaveOptionalSetting("ContentFontColor", cfg.ContentFontColor, settings, false);
            SaveOptionalSetting("NavCurrentLinkFontColor", cfg.NavCurrentLinkFontColor, settings, false);
            SaveOptionalSetting("NavCurrentLinkBgColor", cfg.NavCurrentLinkBgColor, settings, false);
            settings["DisplayNavCurrentLinkBgImage"] = OnOffString(cfg.DisplayNavCurrentLinkBgImage);
            SaveOptionalSetting("NavCurrentLinkBgImage", cfg.NavCurrentLinkBgImageURL, settings, false);
            SaveOptionalSetting("NavLinkFontColor", cfg.NavLinkFontColor, settings, false);
            SaveOptionalSetting("NavLinkBgColor", cfg.NavLinkBgColor, settings, false);
            settings["DisplayNavLinkBgImage"] = OnOffString(cfg.DisplayNavLinkBgImage);
            SaveOptionalSetting("NavLinkBgImage", cfg.NavLinkBgImageURL, settings, false);
            SaveCustomText(cfg.CustomisedText, settings);
        }

        private static void SaveClearTypeRemotingConfiguration(ClearTypeRemotingConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["AllowFontSmoothing"] = OnOffString(cfg.AllowFontSmoothing);
        }

        /// <summary>
        /// The default locale follows the same remove-when-empty rule, while each message family is
        /// cleared by its prefix and rewritten per locale by SaveCustomTextList.
        /// </summary>
        private static void SaveCustomText(CustomText cfg, ConfigurationDataMap settings)
        {
            SaveOptionalSetting("DefaultCustomTextLocale", cfg.CustomTextDefaultLocale, settings, false);
            SaveCustomTextList(cfg.PreLoginTitleList, "PreLoginMessageTitle_", settings);
            SaveCustomTextList(cfg.PreLoginMessageList, "PreLoginMessageText_", settings);
            SaveCustomTextList(cfg.PreLoginButtonList, "PreLoginMessageButton_", settings);
            SaveCustomTextList(cfg.LoginTitleList, "LoginTitle_", settings);
            SaveCustomTextList(cfg.LoginSysMsgList, "LoginSysMessage_", settings);
            SaveCustomTextList(cfg.AccessPointTitleList, "AppNavLinkTitle_", settings);
            SaveCustomTextList(cfg.AccessPointSysMsgList, "AppSysMessage_", settings);
            SaveCustomTextList(cfg.AccessPointWelcomeMsgList, "AppWelcomeMessage_", settings);
            SaveCustomTextList(cfg.MessagesWelcomeMsgList, "MessagesWelcomeMessage_", settings);
            SaveCustomTextList(cfg.MessagesTitleList, "MessagesNavLinkTitle_", settings);
            SaveCustomTextList(cfg.WelcomeMsgList, "WelcomeMessage_", settings);
            SaveCustomTextList(cfg.FooterTextList, "FooterText_", settings);
        }

        /// <summary>
        /// Removes every key that GetKeysStartsWith returns for the prefix, then writes prefix plus
        /// each list key, so entries dropped from the list vanish from the map. Empty texts are
        /// kept because empty values are accepted; only a null text removes its key. For example,
        /// prefix "LoginTitle_" and a list {"en": "Welcome", "fr": ""} gives LoginTitle_en =
        /// "Welcome" and LoginTitle_fr = "".
        /// </summary>
        private static void SaveCustomTextList(SortedList<string,string> customTextList, string prefix, ConfigurationDataMap settings)
        {
          StringCollection keysToBeRemoved = settings.GetKeysStartsWith(prefix);
          foreach (string currentKey in keysToBeRemoved)
          {
            settings.Remove(currentKey);
          }
          // A null list still clears the prefixed keys, leaving no entries of that family.
          if (customTextList != null)
          {
            foreach (string currentKey in customTextList.Keys)
            {
              SaveOptionalSetting(prefix + currentKey, customTextList[currentKey], settings, true);
            }
          }
        }

        /// <summary>
        /// Writes the WI user interface settings: the shared UI keys first, then search, hints and
        /// refresh flags, view styles, folder persistence, the numbered AppTab keys and the
        /// interface mode.
        /// </summary>
        private static void SaveWIUIConfiguration(WIUIConfiguration cfg, ConfigurationDataMap settings)
        {
            SaveUIConfiguration(cfg, settings);
            settings["ShowSearch"] = OnOffString(cfg.ShowSearch);
            settings["AllowCustomizeShowSearch"] = OnOffString(cfg.AllowCustomizeShowSearch);
            OnOffString(cfg.ShowHints);
            settings["ShowHints"] = OnOffString(cfg.ShowHints);
            settings["AllowCustomizeShowHints"] = OnOffString(cfg.AllowCustomizeShowHints);
            settings["ShowRefresh"] = OnOffString(cfg.ShowRefresh);
            settings["DefaultViewStyle"] = ViewStyleString(cfg.DefaultViewStyle);

            ArrayList tempList = new ArrayList();
            foreach (ViewStyleType vt in cfg.ViewStyles)
            {
                tempList.Add(ViewStyleString(vt));
            }

            // Styles are joined in the collection's order; an empty collection stores an empty
            // string.
            settings["ViewStyles"] = String.Join(",", (string[]) tempList.ToArray(typeof(string)));
            settings["DefaultCompactViewStyle"] = ViewStyleString(cfg.DefaultCompactViewStyle);

            tempList = new ArrayList();
            foreach (ViewStyleType vt in cfg.CompactViewStyles)
            {
                tempList.Add(ViewStyleString(vt));
            }
            settings["CompactViewStyles"] = String.Join(",", (string[]) tempList.ToArray(typeof(string)));

            settings["PersistFolderLocation"] = OnOffString(cfg.PersistFolderLocation);
            settings["AllowCustomizePersistFolderLocation"] = OnOffString(cfg.AllowCustomizePersistFolderLocation);

            // All AppTab keys are cleared before the tabs are rewritten, so a shorter tab list
            // leaves no stale higher-numbered tab.
            StringCollection keysToBeRemoved = settings.GetKeysStartsWith("AppTab");
            foreach (string currentKey in keysToBeRemoved)
            {
              settings.Remove(currentKey);
            }

            // The single-tab layout writes only AppTab1 = "AllResources"; other layouts write
            // TabOrder numbered from 1, or when TabOrder is null the three default tabs
            // Applications, Desktops and Content.
            if (cfg.TabLayout == TabLayout.StandardSingle)
            {
              settings["AppTab1"] = "AllResources";
            }
            else
            {
              if (cfg.TabOrder != null)
              {
                IList<StandardTab> st = cfg.TabOrder;
                for (int i = 1; i <= st.Count; i++)
                {
                  // The key number is one more than the list index, so st[0] becomes AppTab1 and a
                  // list of two tabs writes AppTab1 and AppTab2.
                  settings["AppTab" + i] = UIParseUtils.standardTabToConfKey(st[i-1]);
                }
              }
              else
              {
                settings["AppTab1"] = "Applications";
                settings["AppTab2"] = "Desktops";
                settings["AppTab3"] = "Content";
              }
            }

            // SiteLayoutMode is stored as its enum name from ToString, not through a converter.
            settings["UserInterfaceMode"] = cfg.SiteLayoutMode.ToString();
       }

        /// <summary>
        /// Writes the layout keys shared by UI configurations; the error callback URL is removed
        /// when null or empty.
        /// </summary>
        private static void SaveUIConfiguration(UIConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["AllowCustomizeLayout"] = OnOffString(cfg.AllowCustomizeLayout);
            settings["UserInterfaceLayout"] = LayoutTypeString(cfg.SiteLayout);
            SaveOptionalSetting("ErrorCallbackURL", cfg.ErrorCallbackURL, settings, false);
        }

        /// <summary>
        /// Writes the authentication settings shared by WI and PNA sites: explicit UDP and NDS
        /// settings, two-factor settings, the LoginType, the password change policy,
        /// auth-point-specific keys, the method list and the auto-login flags.
        /// </summary>
        private static void SaveCommonAuthConfig(AuthenticationConfiguration cfg, ConfigurationDataMap settings)
        {
            SaveExplicitUDPAuthSettings(cfg.ExplicitUDP, settings);
            SaveExplicitNDSAuthSettings(cfg.ExplicitNDS, settings);
            // Two-factor settings are read from the ExplicitNDS object, which SaveTwoFactor takes
            // as an ExplicitAuth.
            SaveTwoFactor(cfg.ExplicitNDS, settings);
            settings["TwoFactorPasswordIntegration"] = OnOffString(cfg.TwoFactorPasswordIntegration);
            settings["TwoFactorUseFullyQualifiedUserNames"] = OnOffString(cfg.TwoFactorUseFullyQualifiedUserNames);
            settings["EnableKerberosToMPS"] = OnOffString(cfg.SingleSignOn.UseKerberos);
            // LoginType is set to "NDS" here, but DoSaveAuthMethods removes it again whenever the
            // saved method list starts out empty, so the later call can undo this step.
            if (cfg.ExplicitNDS.Enabled)
            {
                settings["LoginType"] = "NDS";
            }
            else
            {
                settings.Remove("LoginType");
            }
            settings["AllowUserPasswordChange"] = AllowChangePasswordString(cfg.ExplicitNDS.PasswordChangePolicy);
            if (cfg.AuthPoint is AuthPointAG)
            {
                settings["AGEWebServiceUrl"] = ((AuthPointAG)cfg.AuthPoint).AuthServiceURL;
            }
            if (cfg.AuthPoint is AuthPointAG)
            {
                AuthPointAG ag = (AuthPointAG)cfg.AuthPoint;
                settings["AGEPromptPassword"] = OnOffString(ag.PromptPassword);
                settings["AGAuthenticationMethod"] = ag.AuthenticationMethod.ToString();
            }
            if (cfg.AuthPoint is AuthPointADFS)
            {
                AuthPointADFS adfs = (AuthPointADFS)cfg.AuthPoint;
                settings["LogoffFederationService"] = OnOffString(adfs.GlobalLogOff);
            }

            // The list is filled by AddEnabledAuthMethods, which takes it as a plain IList, and
            // then handed to SaveAuthMethods.
            List<string> parts = new List<string>();
            AddEnabledAuthMethods(cfg, parts);
            SaveAuthMethods(cfg, parts, settings);

            settings["AllowCustomizeAutoLogin"] = OnOffString(cfg.AllowCustomizeAutoLogin);
            settings["AutoLoginDefault"] = OnOffString(cfg.AutoLogin);

            // The first matching auth point type picks the AuthenticationPoint token; if none of
            // these types matches, the key keeps whatever value it already had.
            if (cfg.AuthPoint is AuthPointWI)
            {
                settings["AuthenticationPoint"] = "WebInterface";
            }
            else if (cfg.AuthPoint is AuthPointAG)
            {
                settings["AuthenticationPoint"] = "AccessGateway";
                AuthPointAG ag = (AuthPointAG)cfg.AuthPoint;
                settings["AGEPromptPassword"] = OnOffString(ag.PromptPassword);
                settings["AGEWebServiceUrl"] = ag.AuthServiceURL;
            }
            else if (cfg.AuthPoint is AuthPointADFS)
            {
                AuthPointADFS adfs = (AuthPointADFS)cfg.AuthPoint;
                settings["AuthenticationPoint"] = "ADFS";
                settings["LogoffFederationService"] = OnOffString(adfs.GlobalLogOff);
            }
            else if (cfg.AuthPoint is AuthPoint3rdParty)
            {
                settings["AuthenticationPoint"] = "3rdParty";
            }
            else if (cfg.AuthPoint is AuthPointWebServer)
            {
                settings["AuthenticationPoint"] = "WebServer";
            }
        }

        /// <summary>
        /// Collects the enabled authentication method tokens. An ADFS auth point yields only
        /// "Federated" and an AG auth point only "AGEPassthrough"; any other auth point adds, in
        /// fixed order, Anonymous, Explicit (once if either NDS or UDP explicit login is enabled),
        /// CertificateSingleSignOn, Certificate and SingleSignOn.
        /// </summary>
        private static void AddEnabledAuthMethods(AuthenticationConfiguration cfg, IList auths)
        {
            if (cfg.AuthPoint is AuthPointADFS)
            {
                auths.Add("Federated");
            }
            else if (cfg.AuthPoint is AuthPointAG)
            {
                auths.Add("AGEPassthrough");
            }
            else
            {
                if (cfg.Anonymous.Enabled)
                {
                    auths.Add("Anonymous");
                }
                if (cfg.ExplicitNDS.Enabled || cfg.ExplicitUDP.Enabled)
                {
                    auths.Add("Explicit");
                }
                if (cfg.SmartCardSingleSignOn.Enabled)
                {
                    auths.Add("CertificateSingleSignOn");
                }
                if (cfg.SmartCard.Enabled)
                {
                    auths.Add("Certificate");
                }
                if (cfg.SingleSignOn.Enabled)
                {
                    auths.Add("SingleSignOn");
                }
            }
        }

        /// <summary>
        /// Only a WI auth point keeps the collected list; every other auth point passes an empty
        /// list, which DoSaveAuthMethods turns into "Explicit". For example, an ADFS auth point
        /// collects "Federated", yet WIAuthenticationMethods is stored as "Explicit" and LoginType
        /// is removed.
        /// </summary>
        private static void SaveAuthMethods(AuthenticationConfiguration cfg, List<string> auths, ConfigurationDataMap settings)
        {
            if (cfg.AuthPoint is AuthPointWI)
            {
                DoSaveAuthMethods("WIAuthenticationMethods", auths, settings);
            }
            else
            {
                DoSaveAuthMethods("WIAuthenticationMethods", new List<string>(), settings);
            }
        }

        /// <summary>
        /// Joins the list with commas under the given key. An empty list gets "Explicit" added to
        /// the caller's list and LoginType removed, so ["Anonymous", "Explicit"] stores
        /// "Anonymous,Explicit" while [] stores "Explicit".
        /// </summary>
        private static void DoSaveAuthMethods(string authMethodsName, List<string> auths, ConfigurationDataMap settings)
        {
            if (auths.Count == 0)
            {
                auths.Add("Explicit");
                settings.Remove("LoginType");
            }
            settings[authMethodsName] = string.Join(",", auths.ToArray());
        }

        /// <summary>
        /// Writes workspace control flags and both reconnect options; the reconnect converter
        /// throws on unknown values.
        /// </summary>
        private static void SaveWorkspaceControlConfiguration(WorkspaceControlConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["EnableWorkspaceControl"] = OnOffString(cfg.Enabled);
            settings["EnableLogoffApplications"] = OnOffString(cfg.LogOffAppsEnabled);
            settings["AllowCustomizeLogoff"] = OnOffString(cfg.AllowCustomizeLogOff);
            settings["AllowCustomizeReconnectAtLogin"] = OnOffString(cfg.AllowCustomizeReconnectAtLogin);
            settings["AllowCustomizeReconnectButton"] = OnOffString(cfg.AllowCustomizeReconnectButton);
            settings["ReconnectAtLogin"] = ReconnectOptionString(cfg.ReconnectAtLogin);
            settings["ReconnectButton"] = ReconnectOptionString(cfg.ReconnectButton);
        }

        /// <summary>
        /// The self-service URL is assigned directly rather than through SaveOptionalSetting, so an
        /// empty URL is stored rather than removing the key.
        /// </summary>
        private static void SaveAccountSelfServiceConfiguration(WIConfiguration cfg, ConfigurationDataMap settings)
        {
            AccountSelfService.AccountSelfServiceConfiguration self = cfg.AccountSelfServiceConfiguration;
            settings["AccountSelfServiceUrl"] = self.AccountSelfServiceUrl;
            settings["AllowUserAccountUnlock"] = OnOffString(self.AllowUserAccountUnlock);
            settings["AllowUserPasswordReset"] = OnOffString(self.AllowUserPasswordReset);
        }

        /// <summary>
        /// Writes the settings every site type shares; each Get method calls it after its
        /// site-specific writer.
        /// </summary>
        public static void SaveCommonSettings(Configuration cfg, ConfigurationDataMap settings)
        {
            SaveGlobalConfiguration(cfg.GlobalConfig, settings);
            SaveFarmConfigs(cfg, settings);
            SaveDMZRoutingPolicy(cfg.DMZRoutingPolicy, settings);
            SaveClientProxyPolicy(cfg, settings);
            SaveDiagnosticLoggingConfiguration(cfg.DiagnosticLogging, settings);
            SaveApplicationDeploymentConfiguration(cfg, settings);
        }

        /// <summary>
        /// Writes the WI site settings, with the web session timeout converted from seconds to
        /// minutes, followed by the ClearType, branding, UI, authentication, workspace control and
        /// self-service sections.
        /// </summary>
        public static void SaveWISettings(WIConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["AllowCustomizeSettings"] = OnOffString(cfg.AllowCustomizeSettings);
            settings["KioskMode"] = OnOffString(cfg.KioskMode);
            settings["EnablePassthroughURLs"] = OnOffString(cfg.EnablePassthroughURLs);

            // For example, a timeout of 1200 seconds is stored as (1200 + 59) / 60 = 20 and 1201
            // seconds as 21.
            const int secs_in_min = 60;
            // Get a value in mins; round up any partial mins
            int mins = (cfg.WebSessionTimeout + secs_in_min - 1) / secs_in_min;
            settings["WebSessionTimeout"] = mins.ToString();

            SaveClearTypeRemotingConfiguration(cfg.ClearTypeRemotingConfiguration, settings);
            SaveBrandingConfiguration(cfg.BrandingConfiguration, settings);
            SaveWIUIConfiguration(cfg.UIConfiguration, settings);
            SaveCommonAuthConfig(cfg.AuthenticationConfiguration, settings);
            SaveWorkspaceControlConfiguration(cfg.WorkspaceControlConfiguration, settings);
            SaveAccountSelfServiceConfiguration(cfg, settings);
        }

        /// <summary>
        /// Delegates entirely to SaveWISettings, so DAC sites store exactly the WI key set.
        /// </summary>
        public static void SaveDACSettings(DACConfiguration cfg, ConfigurationDataMap settings)
        {
            SaveWISettings(cfg, settings);
        }

        /// <summary>
        /// Writes the PNA-specific keys plus the shared authentication and ClearType settings.
        /// </summary>
        private static void SavePNASettings(PNAConfiguration cfg, ConfigurationDataMap settings)
        {
            settings["DisablePNAgentLocalConfigCheck"] = OnOffString(cfg.LocalConfigCheckDisabled);
            settings["PNAgentMaxRequestBytes"] = cfg.MaxRequestBytes.ToString();

            SaveCommonAuthConfig(cfg.AuthenticationConfiguration, settings);
            settings["EnableFileTypeAssociation"] = OnOffString(cfg.EnableFileTypeAssociation);
            // "Direct-Only" is the value for every method other than PROXY and
            // DIRECT_WITH_FALLBACK, which map to "Proxy" and "Direct-With-Fallback".
            string pw = "Direct-Only";
            if (cfg.ChangePasswordMethod == ChangePasswordMethod.PROXY)
            {
                pw = "Proxy";
            }
            else if (cfg.ChangePasswordMethod == ChangePasswordMethod.DIRECT_WITH_FALLBACK)
            {
                pw = "Direct-With-Fallback";
            }
            settings["PNAChangePasswordMethod"] = pw;
            SaveClearTypeRemotingConfiguration(cfg.ClearTypeRemotingConfiguration, settings);
        }

        /// <summary>
        /// Chooses the gateway route token from the type of the route's InternalRoute: a simple
        /// route gives "SG" or "SGAlternate" from the alternate flag of the route's SimpleRoute, a
        /// translation map gives "SGTranslated", and any other type throws ConfigurationException.
        /// </summary>
        private static string SGRouteString(SGConnectionRoute sgRoute, ConfigurationDataMap settings)
        {
            ConnectionRoute internalRoute = sgRoute.InternalRoute;
            if (internalRoute is SimpleConnectionRoute)
            {
                SimpleConnectionRoute scr = sgRoute.SimpleRoute;
                if (!scr.UseAlternateAddress)
                {
                    return "SG";
                }
                else
                {
                    return "SGAlternate";
                }
            }
            else if (internalRoute is AddressTranslationMap)
            {
                return "SGTranslated";
            }
            else
            {
                throw new ConfigurationException("Unexpected connectionRoute type: " + internalRoute.GetType());
            }
        }

        /// <summary>
        /// Lists enabled Java client packages in a fixed order; with none enabled
        /// JavaClientPackages is stored as an empty string rather than removed.
        /// </summary>
        private static void SaveJavaClient(JavaClient jc, ConfigurationDataMap settings)
        {
            ArrayList lines = new ArrayList();

            if (jc.AudioPackageEnabled)
            {
                lines.Add("Audio");
            }
            if (jc.ClientDriveMappingPackageEnabled)
            {
                lines.Add("ClientDriveMapping");
            }
            if (jc.ClipboardPackageEnabled)
            {
                lines.Add("ClipBoard");
            }
            if (jc.ConfigUIPackageEnabled)
            {
                lines.Add("ConfigUI");
            }
            if (jc.PrinterMappingPackageEnabled)
            {
                lines.Add("PrinterMapping");
            }
            if (jc.SecureICAPackageEnabled)
            {
                lines.Add("SecureICA");
            }
            if (jc.SSLPackageEnabled)
            {
                lines.Add("SSL");
            }
            if (jc.ZeroLatenceyPackageEnabled)
            {
                lines.Add("ZeroLatency");
            }
            settings["JavaClientPackages"] = String.Join(",", (string[]) lines.ToArray(typeof(string)));
        }

        /// <summary>
        /// Picks at most one additional explicit method, checking RADIUS, then SafeWord, then
        /// SecurID, then the custom method whose stored value is its Name; with none enabled
        /// AdditionalExplicitAuthentication is removed. RADIUS timing, load balancing and server
        /// settings are written whatever method was picked.
        /// </summary>
        private static void SaveTwoFactor(ExplicitAuth auth, ConfigurationDataMap settings)
        {
            string two = null;
            if (auth.RADIUS.Enabled)
            {
                two = "RADIUS";
            }
            else if (auth.SafeWord.Enabled)
            {
                two = "SafeWord";
            }
            else if (auth.SecurID.Enabled)
            {
                two = "SecurID";
            }
            else if (auth.CustomTwoFactor.Enabled)
            {
                two = auth.CustomTwoFactor.Name;
            }

            if (two == null)
            {
                settings.Remove("AdditionalExplicitAuthentication");
            }
            else
            {
                settings["AdditionalExplicitAuthentication"] = two;
            }

            // The custom method's name is written whenever it is non-empty, even if that method is
            // not enabled, and this key is never removed here.
            if (!string.IsNullOrEmpty(auth.CustomTwoFactor.Name))
            {
              settings["CustomAdditionalExplicitAuthenticationName"] = auth.CustomTwoFactor.Name;
            }

            RADIUSAuth ra = auth.RADIUS;

            // Ceiling conversion again: a failed-server duration of 30 seconds is stored as (30 +
            // 59) / 60 = 1 minute.
            const int secs_in_min = 60;
            // Get a value in mins; round up any partial mins
            int mins = (ra.FailedServerDuration + secs_in_min - 1) / secs_in_min;
            settings["BypassFailedRadiusServerDuration"] = mins.ToString();

            settings["EnableRadiusServerLoadBalancing"] = OnOffString(ra.LoadBalancingEnabled);
            settings["RadiusRequestTimeout"] = ra.RequestTimeout.ToString();

            // clean up 1812s
            ArrayList parts = new ArrayList();
            foreach (ServiceAddress sa in ra.Servers)
            {
                // A server on port 1812 is written with port 0, which ServiceAddressString renders
                // as the bare host, so "radius1:1812" becomes "radius1" while "radius2:1645" is
                // kept. A server with no host on port 1812 becomes host null and port 0, which
                // ServiceAddressString rejects with ConfigurationException.
                if (sa.Port == 1812)
                {
                    parts.Add(ServiceAddressString(new ServiceAddress(sa.Host, 0)));
                }
                else
                {
                    parts.Add(ServiceAddressString(sa));
                }
            }

            if (parts.Count > 0)
            {
                settings["RadiusServers"] = String.Join(",", (string[]) parts.ToArray(typeof(string)));
            }
            else
            {
                settings.Remove("RadiusServers");
            }
        }

        /// <summary>
        /// Writes the NDS tree name and the two context lists, removing each key when its value is
        /// empty, and always writes the lookup load-balancing flag.
        /// </summary>
        private static void SaveExplicitNDSAuthSettings(ExplicitNDSAuth nds, ConfigurationDataMap settings)
        {
            if (nds.TreeName == null || nds.TreeName.Length == 0)
            {
                settings.Remove("NDSTreeName");
            }
            else
            {
                settings["NDSTreeName"] = nds.TreeName;
            }

            ArrayList parts = new ArrayList();
            // The contexts are copied into an ArrayList so they can be counted and joined the same
            // way as the other lists.
            foreach (string ctx in nds.ContextList)
            {
                parts.Add(ctx);
            }
            if (parts.Count > 0)
            {
                settings["SearchContextList"] = String.Join(",", (string[]) parts.ToArray(typeof(string)));
            }
            else
            {
                settings.Remove("SearchContextList");
            }

            parts = new ArrayList();
            foreach (string ctxSrv in nds.ContextServerList)
            {
                parts.Add(ctxSrv);
            }
            if (parts.Count > 0)
            {
                settings["NDSContextLookupServers"] = String.Join(",", (string[])parts.ToArray(typeof(string)));
            }
            else
            {
                settings.Remove("NDSContextLookupServers");
            }

            settings["NDSContextLookupLoadbalancing"] = OnOffString(nds.ContextServerLoadBalance);
        }

        /// <summary>
        /// Writes explicit domain login settings; each list key is comma-joined when non-empty and
        /// removed when empty, and the flag and format keys are always written.
        /// </summary>
        private static void SaveExplicitUDPAuthSettings(ExplicitUDPAuth udp, ConfigurationDataMap settings)
        {
            settings["HideDomainField"] = OnOffString(udp.DomainFieldHidden);

            settings["RestrictDomains"] = OnOffString(udp.DomainsRestricted);
            if (udp.Domains.Count > 0)
            {
                settings["LoginDomains"] = String.Join(",", udp.Domains.ToArray());
            }
            else
            {
                settings.Remove("LoginDomains");
            }

            if (udp.UPNSuffixes.Count > 0)
            {
                settings["UPNSuffixes"] = String.Join(",", udp.UPNSuffixes.ToArray());
            }
            else
            {
                settings.Remove("UPNSuffixes");
            }

            // "All" is stored for any credential format other than UPN and DOMAIN_USERNAME.
            string cf = "All";
            if (udp.CredentialFormatPolicy == Obrotro.WI.ConfigModel.Authentication.CredentialFormat.UPN)
            {
                cf = "UPN";
            }
            else if (udp.CredentialFormatPolicy == Obrotro.WI.ConfigModel.Authentication.CredentialFormat.DOMAIN_USERNAME)
            {
                cf = "DomainUsername";
            }
            settings["CredentialFormat"] = cf;

            settings["ShowPasswordExpiryWarning"] = PasswordExpiryWarningString(udp.PasswordExpiryWarning);
            // The warning period is stored as a plain number whatever warning mode is selected.
            settings["PasswordExpiryWarningPeriod"] = udp.PasswordExpiryWarningPeriod.ToString();

            if (udp.DisplayDomains.Count > 0)
            {
                settings["DomainSelection"] = String.Join(",", udp.DisplayDomains.ToArray());
            }
            else
            {
                settings.Remove("DomainSelection");
            }
        }

        /// <summary>
        /// Removes the key when the value is null, or when it is empty and empty values are not
        /// accepted; otherwise stores it. With acceptEmptyValue false, "" removes the key; with
        /// true, "" is stored; null always removes it.
        /// </summary>
        private static void SaveOptionalSetting(string settingKey, string settingValue, ConfigurationDataMap settings, bool acceptEmptyValue)
        {
          bool removeSetting = settingValue == null || (settingValue.Length == 0 && !acceptEmptyValue);

          if (removeSetting)
          {
            settings.Remove(settingKey);
          }
          else
          {
            settings[settingKey] = settingValue;
          }
        }

        /// <summary>
        /// Renders a condition as subnet/mask from the ToString of each part, converting a
        /// SocketException raised along the way into ConfigurationException.
        /// </summary>
        private static string AddressConditionString(AddressMaskCondition condition)
        {
            try
            {
                string subnet = condition.Subnet.ToString();
                string mask = condition.Mask.ToString();

                // By using this method we handle the case where subnet or mask
                // are hostnames.
                return subnet + "/" + mask;
            }
            catch (SocketException)
            {
                throw new ConfigurationException("Could not resolve address condition");
            }
        }

        /// <summary>
        /// Writes a translation map as internal/external address pairs in rule order, for example
        /// "int1:80,ext1:8080", and removes the key when the map has no rules.
        /// </summary>
        private static void SaveAddressTranslationMapString(string name, AddressTranslationMap atm, ConfigurationDataMap settings)
        {
            ArrayList parts = new ArrayList();
            foreach (AddressTranslationRule rule in atm.Rules)
            {
                parts.Add(ServiceAddressString(rule.InternalAddress));
                parts.Add(ServiceAddressString(rule.ExternalAddress));
            }
            if (parts.Count > 0)
            {
                settings[name] = String.Join(",", (string[])parts.ToArray(typeof(string)));
            }
            else
            {
                settings.Remove(name);
            }
        }

        /// <summary>
        /// Each switch-based converter from here on maps only the enum values it lists and throws
        /// ConfigurationException for any other; here SSL_RELAY is stored as "SSL".
        /// </summary>
        private static string XMLServiceTransportString(XMLServiceTransport xst)
        {
            switch (xst)
            {
                case XMLServiceTransport.HTTPS:
                    return "HTTPS";
                case XMLServiceTransport.HTTP:
                    return "HTTP";
                case XMLServiceTransport.SSL_RELAY:
                    return "SSL";
                default:
                    throw new ConfigurationException("Unknown Xml service transport: " + xst);
            }
        }

        /// <summary>
        /// Host-name resolution types map to lowercase tokens, with the port variants suffixed
        /// "-port".
        /// </summary>
        private static string AddressResolutionTypeString(MPSAddressingType mat)
        {
            switch (mat)
            {
                case MPSAddressingType.DNS:
                    return "dns";
                case MPSAddressingType.DNS_PORT:
                    return "dns-port";
                case MPSAddressingType.IPv4:
                    return "ipv4";
                case MPSAddressingType.IPv4_PORT:
                    return "ipv4-port";
                default:
                    throw new ConfigurationException("Unknown MPS addressing type: " + mat);
            }
        }

        private static string SSLConnectionModeString(SSLConnectionMode scm)
        {
            switch (scm)
            {
                case SSLConnectionMode.SSL_ANYCIPHERS:
                    return "SSL-AnyCiphers";
                case SSLConnectionMode.TLS_GOVCIPHERS:
                    return "TLS-GovCiphers";
                case SSLConnectionMode.DETECT_ANYCIPHERS:
                    return "Detect-AnyCiphers";
                default:
                    throw new ConfigurationException("Unknown SSL connection mode: " + scm);
            }
        }

        private static string MultiFarmAuthModeString(MultiFarmAuthMode mfam)
        {
            switch (mfam)
            {
                case MultiFarmAuthMode.ALL:
                    return "All";
                case MultiFarmAuthMode.ANY:
                    return "Any";
                case MultiFarmAuthMode.PRIMARY:
                    return "Primary";
                default:
                    throw new ConfigurationException("Unknown multi farm authenticatiom mode: " + mfam);
            }
        }

        /// <summary>
        /// HTTPS proxies are stored as "Secure" rather than under their enum name.
        /// </summary>
        private static string ProxyTypeString(ProxyType pt)
        {
            switch (pt)
            {
                case ProxyType.NONE:
                    return "None";
                case ProxyType.CLIENT:
                    return "Client";
                case ProxyType.SOCKS:
                    return "Socks";
                case ProxyType.HTTPS:
                    return "Secure";
                case ProxyType.AUTO:
                    return "Auto";
                case ProxyType.WPADAUTO:
                    return "WpadAuto";
                default:
                    throw new ConfigurationException("Unknown proxy type: " + pt);
            }
        }

        private static string KeyboardPassthroughOptionString(KeyboardPassthroughOption kpo)
        {
            switch (kpo)
            {
                case KeyboardPassthroughOption.LOCAL:
                    return "Local";
                case KeyboardPassthroughOption.REMOTE:
                    return "Remote";
                case KeyboardPassthroughOption.FULL_SCREEN_ONLY:
                    return "FullScreenOnly";
                default:
                    throw new ConfigurationException("Unexpected key passthrough: " + kpo);
            }
        }

        /// <summary>
        /// Joins caption and link with "&amp;", so caption "Get client" and link "/install" give
        /// "Get client&amp;/install".
        /// </summary>
        private static string InstallCaptionString(InstallCaption ic)
        {
            return ic.Caption + "&" + ic.Link;
        }

        private static string ReconnectOptionString(ReconnectOption ro)
        {
            switch (ro)
            {
                case ReconnectOption.NONE:
                    return "None";
                case ReconnectOption.DISCONNECTED:
                    return "Disconnected";
                case ReconnectOption.DISCONNECTED_AND_ACTIVE:
                    return "DisconnectedAndActive";
                default:
                    throw new ConfigurationException("Unknown reconnect value: " + ro);
            }
        }

        private static string LayoutTypeString(LayoutType lt)
        {
            switch (lt)
            {
                case LayoutType.AUTO:
                    return "Auto";
                case LayoutType.COMPACT:
                    return "Compact";
                case LayoutType.NORMAL:
                    return "Normal";
                default:
                    throw new ConfigurationException("Unknown layout type: " + lt);
            }
        }

        private static string AllowChangePasswordString(AllowChangePassword acp)
        {
            switch (acp)
            {
                case AllowChangePassword.ALWAYS:
                    return "Always";
                case AllowChangePassword.EXPIRED_ONLY:
                    return "Expired-Only";
                case AllowChangePassword.NEVER:
                    return "Never";
                default:
                    throw new ConfigurationException("Unknown AllowChangePassword: " + acp);
            }
        }

        /// <summary>
        /// The initial "Never" is replaced in every branch that returns; UNDEFINED throws just like
        /// an unlisted value.
        /// </summary>
        private static string PasswordExpiryWarningString(ShowPasswordExpiryWarning pwdWarning)
        {
        string value = "Never";

        switch (pwdWarning)
        {
            case ShowPasswordExpiryWarning.CUSTOM:
                value = "Custom";
                break;
            case ShowPasswordExpiryWarning.NEVER:
                value = "Never";
                break;
            case ShowPasswordExpiryWarning.WINDOWS:
                value = "WindowsPolicy";
                break;
            case ShowPasswordExpiryWarning.UNDEFINED:
            default:
                throw new ConfigurationException("Unknown ShowPasswordExpiryWarning: " + pwdWarning);
        }
        return value;
        }

        /// <summary>
        /// A missing host gives ":port", a port of 0 gives the host alone, and both present give
        /// "host:port"; a missing host together with port 0 throws ConfigurationException. For
        /// example ("srv", 0) gives "srv", ("srv", 8080) gives "srv:8080" and (null, 443) gives
        /// ":443".
        /// </summary>
        private static string ServiceAddressString(ServiceAddress sa)
        {
            if (sa.Host == null)
            {
                if (sa.Port == 0)
                {
                    throw new ConfigurationException("Service address has no host or port");
                }
                return ":" + sa.Port;
            }
            else
            {
                if (sa.Port == 0)
                {
                    return sa.Host;
                }
                return sa.Host + ":" + sa.Port;
            }
        }

        private static string TriStateString(TriState ts)
        {
            switch (ts)
            {
                case TriState.ON:
                    return "On";
                case TriState.OFF:
                    return "Off";
                case TriState.AUTO:
                    return "Auto";
                default:
                    throw new ConfigurationException("Unknown TriState value:" + ts);
            }
        }

        /// <summary>
        /// The single boolean encoding used for every flag key in the map.
        /// </summary>
        private static string OnOffString(bool onOffValue)
        {
            return onOffValue ? "On" : "Off";
        }

        /// <summary>
        /// Compares with Equals in a fixed chain and returns null for any value outside the five
        /// listed, instead of throwing as the switch-based converters do.
        /// </summary>
        private static string ViewStyleString(ViewStyleType viewStyle)
        {
            String returnStr = null;
            if (viewStyle.Equals(ViewStyleType.ICONS))
            {
                returnStr = "Icons";
            }
            else if (viewStyle.Equals(ViewStyleType.DETAILS))
            {
                returnStr = "Details";
            }
            else if (viewStyle.Equals(ViewStyleType.LIST))
            {
                returnStr = "List";
            }
            else if (viewStyle.Equals(ViewStyleType.TREE))
            {
                returnStr = "Tree";
            }
            else if (viewStyle.Equals(ViewStyleType.GROUPS))
            {
                returnStr = "Groups";
            }
            return returnStr;
        }
    }
}
