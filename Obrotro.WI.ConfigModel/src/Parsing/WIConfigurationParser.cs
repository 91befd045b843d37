/*
 * Turns a flat map of named settings into a configuration object model, filling a WIConfiguration,
 * DACConfiguration or PNAConfiguration in place. Each public builder first clears the error log
 * taken from the configuration and attaches the settings map. It then runs the builders for that
 * kind, followed by the common builders for global options, farms, DMZ routing, client proxies,
 * diagnostic logging and application deployment. Every builder looks up keys by name, trims and
 * upper-cases text, and maps known keywords to enums, flags or lists. An unknown or malformed
 * value is reported to the one shared ErrorRecorder with a numeric code, the key, the value and
 * its line, and a default is used instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Resources;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.ConfigModel.UI;


namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// The parser for Obrotro Web Interface 5.x and 4.x style configuration files.
    /// </summary>
  public sealed class WIConfigurationParser
    {
        //THIS CLASS IS NOT INTENDED TO BE INSTANTIATED - USE THE STATIC METHODS TO CONSTRUCT INSTANCES
        private WIConfigurationParser()
        {
        }

        //PARSER METHODS
        private static ErrorRecorder InitializeConfigParsing(Configuration cfg, ConfigurationDataMap settings)
        {
            // The recorder is obtained from cfg itself. Clearing its log before anything else
            // means errors recorded by an earlier build of the same object are not mixed with the
            // errors of this run.
            ErrorRecorder errorRecorder = cfg;
            errorRecorder.ClearErrorLog();
            // The settings are attached before any builder runs, so the configuration holds the
            // same map that every builder below reads from.
            cfg.Settings = settings;
            return errorRecorder;
        }

        /// <summary>
        /// Fills a <see cref="WIConfiguration"/> object from Web Interface style parameters
        /// </summary>
        /// <param name="cfg">The <see cref="WIConfiguration"/> object to be updated.</param>
        /// <param name="settings">The Web Interface configuration settings</param>
        public static void BuildWIConfiguration(WIConfiguration cfg, ConfigurationDataMap settings)
        {
            // WI-specific builders run first and the common builders second. Both write into the
            // same cfg and report through the one recorder returned by the reset step.
            ErrorRecorder errorRecorder = InitializeConfigParsing(cfg, settings);
            BuildWISettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }

        /// <summary>
        /// Fills a <see cref="DACConfiguration"/> object from Web Interface style parameters
        /// </summary>
        /// <param name="cfg">The <see cref="DACConfiguration"/> object to be updated.</param>
        /// <param name="settings">The Web Interface configuration settings</param>
        public static void BuildDACConfiguration(DACConfiguration cfg, ConfigurationDataMap settings)
        {
            // A DAC build goes through BuildDACSettings, which runs the full WI settings pass, and
            // then the common settings.
            ErrorRecorder errorRecorder = InitializeConfigParsing(cfg, settings);
            BuildDACSettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }

        /// <summary>
        /// Fills a <see cref="PNAConfiguration"/> object from Web Interface style parameters
        /// </summary>
        /// <param name="cfg">The <see cref="PNAConfiguration"/> object to be updated.</param>
        /// <param name="settings">The Web Interface configuration settings</param>
        public static void BuildPNAConfiguration(PNAConfiguration cfg, ConfigurationDataMap settings)
        {
            // The same reset comes first, then the PNA-specific settings, which include PNA's own
            // authentication pass, then the common settings.
            ErrorRecorder errorRecorder = InitializeConfigParsing(cfg, settings);
            BuildPNASettings(cfg, settings, errorRecorder);
            BuildCommonSettings(cfg, settings, errorRecorder);
        }
        /// <summary>
        /// Parses the WI Farm config value
        /// </summary>
        /// <param name="config">The WI Farm configuration</param>
        /// <param name="xmlServices">The XML Services servers</param>
        /// <param name="configElements">The config elements</param>
        /// <param name="errorRecorder">The parser error handler</param>
        /// <param name="key">The named configuration value</param>
        /// <param name="line">The line number of the configuration value</param>
        private static void SplitFarmConfig(String config, ArrayList xmlServices, Hashtable configElements, ErrorRecorder errorRecorder, string key, int line)
        {
            // The caller reuses both collections for every farm key. They are emptied here so that
            // servers and commands from the previous farm do not carry over into this one.
            xmlServices.Clear();
            configElements.Clear();
            // format: <serverspec>,[<command>,]*
            // <serverspec> := servername
            // <command> := command : value
            // <servername> := servername
            // | servername : port
            // | : port
            string[] tempElements = config.Split(new Char[] { ',' });

            // This stays true until the first command is seen. Bare server names are expected only
            // before any command.
            bool isFirstElement = true;
            for (int k = 0; k < tempElements.Length; k++)
            {
                // Each piece is trimmed, so spaces around commas never reach server names, command
                // names or command values.
                string tempElement = tempElements[k].Trim();
                // Only the first colon splits a command from its value. A value that holds further
                // colons keeps them.
                int colonIndex = tempElement.IndexOf(':');

                // A piece with no colon is a server name. Example: "srv1, srv2, Name:Prod, srv3"
                // adds srv1, srv2 and srv3 as servers. srv3 comes after a command, so it is
                // reported with code 41, but it is still added.
                if (colonIndex < 0)
                {
                    if (!isFirstElement)
                    {
                        const int code = 41;
                        errorRecorder.RecordWIParseError(code, key, tempElement, line);
                    }
                    xmlServices.Add(tempElement);
                }
                else
                {
                    string command = tempElement.Substring(0, colonIndex).Trim();
                    // Command names are stored upper-cased. "name" and "NAME" therefore count as
                    // the same command, and every lookup by the caller must use an upper-case key.
                    string commandUpper = command.ToUpper();
                    // A repeated command keeps its first value. The repeat is reported with code
                    // 42 and dropped.
                    if (configElements.ContainsKey(commandUpper))
                    {
                        const int code2 = 42;
                        errorRecorder.RecordWIParseError(code2, key, command, line);
                    }
                    else
                    {
                        configElements.Add(commandUpper, tempElement.Substring(colonIndex + 1).Trim());
                    }
                    // Once a command has been seen, any later bare server name is reported.
                    isFirstElement = false;
                }
            }
        }

        /// <summary>
        /// Reads Farm1, Farm2 and so on in order and builds one MPSFarmConfig per key. It stops at
        /// the first key that is missing or blank, so a gap (Farm1 and Farm3 with no Farm2) drops
        /// every farm after the gap. The loop never goes past Farm511. The list that is built
        /// replaces cfg.MPSFarmConfigs.
        /// </summary>
        private static void BuildFarmConfigs(Configuration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key_prefix = "Farm";
            var result = new ArrayList();

            // These two collections are shared by all iterations. SplitFarmConfig clears them for
            // each farm.
            var farmElements = new ArrayList();
            var configElements = new Hashtable();

            for (int farmIndex = 1; farmIndex < 512; farmIndex++)
            {
                string key = key_prefix + farmIndex;
                string config = settings[key];
                if (config == null) break;
                config = config.Trim();
                if (config.Length == 0) break;
                // The line is looked up once, so every error for this farm points at its own FarmN
                // key.
                int line = settings.GetLineNumber(key);
                SplitFarmConfig(config, farmElements, configElements, errorRecorder, key, line);

                // A value that holds only commands produces no server names. This is reported with
                // code 40, and the farm falls back to a single server named localhost.
                if (farmElements.Count == 0)
                {
                    const int code = 40;
                    errorRecorder.RecordWIParseError(code, key, config, settings.GetLineNumber(key));
                    farmElements.Add("localhost");
                }

                MPSFarmConfig mpsCfg = new MPSFarmConfig(cfg);
                // The keys in configElements are upper-cased by SplitFarmConfig, which is why
                // every command name here is upper-cased before the lookup.
                var temp_name = (String)configElements["Name".ToUpper()];
                // A farm without a Name command is reported with code 32 and named after its
                // position. For example, the third farm key becomes Farm3.
                if (temp_name == null)
                {
                    const int code2 = 32;
                    errorRecorder.RecordWIParseError(code2, key, config, line);
                    temp_name = "Farm" + farmIndex;
                }
                mpsCfg.Name = temp_name;

                // temp_constr is a template that holds the port, SSL relay port and transport.
                // Each server below gets its own connection built from this template, with only
                // the address set separately.
                MPSConnectionConfig temp_constr = new MPSConnectionConfig("template");

                var temp_xmlPort = (String)configElements["XMLPort".ToUpper()];
                // XMLPort is applied only when the command is present. A present value that is not
                // a number records code 33 and sets the port to 80. The error reports the whole
                // FarmN value, because ParseInt logs settings[key].
                if (temp_xmlPort != null)
                {
                    const int code3 = 33;
                    temp_constr.Port = ParseInt(temp_xmlPort, key, settings, 80, code3, errorRecorder);
                }

                // SSLRelayPort works the same way. An unparsable value records code 34 and falls
                // back to 443.
                var temp_sslRelayPort = (String)configElements["SSLRelayPort".ToUpper()];
                if (temp_sslRelayPort != null)
                {
                    const int code4 = 34;
                    temp_constr.SSLRelayPort = ParseInt(temp_sslRelayPort, key, settings, 443, code4, errorRecorder);
                }

                var temp_transport = (String)configElements["Transport".ToUpper()];
                // Transport accepts HTTP, HTTPS or SSL in any case, where SSL means the relay
                // transport. Any other word records code 35 and gives HTTP.
                if (temp_transport != null)
                {
                    const int code5 = 35;
                    temp_constr.Transport = ParseXMLServiceTransport(temp_transport, key, settings, XMLServiceTransport.HTTP, code5, errorRecorder);
                }

                var temp_bypassDuration = (String)configElements["BypassDuration".ToUpper()];
                const int code6 = 36;
                const int defaultValue = 3600;
                const int baseUnit = 60;
                // BypassDuration is given in minutes and stored in seconds through the base-unit
                // overload of ParseInt. An absent command gives 3600. "10" gives 600. An
                // unparsable value records code 36 and also gives 3600.
                mpsCfg.FailedServerBypassDuration = ParseInt(temp_bypassDuration, key, settings, defaultValue, baseUnit, code6, errorRecorder);

                var temp_lb = (String)configElements["LoadBalance".ToUpper()];
                const int code7 = 39;
                const bool lbDefault = false;
                // LoadBalance must be On or Off in any case. An absent command means off. Any
                // other word records code 39 and is treated as off.
                mpsCfg.UseLoadBalancing = ParseOnOff(temp_lb, key, settings, lbDefault, code7, errorRecorder);

                var temp_tickets = (String)configElements["AuthenticationTickets".ToUpper()];
                const int code8 = 37;
                const bool ticketDefault = true;
                // Authentication tickets default to on. An unrecognised word records code 37 and
                // keeps that default.
                mpsCfg.UseAuthenticationTickets = ParseOnOff(temp_tickets, key, settings, ticketDefault, code8, errorRecorder);

                var temp_ticketttl = (String)configElements["TicketTimeToLive".ToUpper()];
                const int code9 = 38;
                const int ticketTTLDefault = 200;
                // The ticket lifetime is stored as given, with no unit conversion. It is 200 when
                // absent, and an unparsable value records code 38 and also gives 200.
                mpsCfg.TicketTimeToLive = ParseInt(temp_ticketttl, key, settings, ticketTTLDefault, code9, errorRecorder);

                var temp_radettl = (String)configElements["RADETicketTimeToLive".ToUpper()];
                const int code10 = 43;
                const int radeTTLDefault = 200;
                // The RADE ticket lifetime follows the same rules, with code 43 and a default of
                // 200.
                mpsCfg.RadeTicketTimeToLive = ParseInt(temp_radettl, key, settings, radeTTLDefault, code10, errorRecorder);

                var newConns = new ArrayList();
                // Each server name gets its own connection, built from the template and given that
                // server's address. The farm therefore has one connection per server, in the order
                // the servers were listed.
                foreach (string farmElement in farmElements)
                {
                    var constr = new MPSConnectionConfig(temp_constr);
                    constr.Address = farmElement;
                    newConns.Add(constr);
                }
                mpsCfg.Connections = newConns;

                // User groups come from a separate FarmNGroups key whose number matches this
                // farm's index.
                mpsCfg.UserGroups = ParseFarmGroups(settings, farmIndex);

                result.Add(mpsCfg);
            }
            // The whole list is assigned at the end, replacing any farms already on cfg. With no
            // Farm1 key the list is empty.
            cfg.MPSFarmConfigs = result;
        }

        /// <summary>
        /// Reads FarmNGroups, for example "Farm2Groups" when i is 2, as a comma-separated list.
        /// Each entry is trimmed and empty entries are skipped, so "a, ,b," gives [a, b]. A missing
        /// key gives an empty list rather than null.
        /// </summary>
        private static List<string> ParseFarmGroups(ConfigurationDataMap settings, int i)
        {
            var groups = new List<string>();
            var key_user = "Farm" + i + "Groups";
            var temp_groups = settings[key_user];
            if (temp_groups != null)
            {
                foreach (string value in temp_groups.Split(','))
                {
                    string user = value.Trim();
                    if (user != string.Empty)
                    {
                        groups.Add(user);
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Fills the global options from top-level keys. Each key that is absent gives its default
        /// without recording anything.
        /// </summary>
        private static void BuildGlobalConfiguration(GlobalConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            //Address resolution
            const string key1 = "AddressResolutionType";
            const MPSAddressingType defaultValue = MPSAddressingType.DNS_PORT;
            // Address resolution accepts DNS, DNS-Port, IPv4 and IPv4-Port and defaults to DNS
            // with port. Unknown words record code 3.
            cfg.MPSAddressResolutionType = ParseAddressResolutionType(key1, settings, defaultValue, errorRecorder);

            //SG SSL mode
            const string key2 = "RequestICAClientSecureChannel";
            const SSLConnectionMode connectionMode = SSLConnectionMode.DETECT_ANYCIPHERS;
            // The client secure channel mode defaults to detect with any ciphers. An unrecognised
            // mode also records code 3.
            cfg.RequestClientSSLMode = ParseSSLConnectionMode(key2, settings, connectionMode, errorRecorder);

            //Multifarm Auth type
            const string key3 = "MultiFarmAuthenticationMode";
            const MultiFarmAuthMode authMode = MultiFarmAuthMode.ALL;
            // Multi-farm authentication defaults to requiring all farms. Unknown words record code
            // 20.
            cfg.MultiFarmAuthenticationMode = ParseMultiFarmAuthMode(key3, settings, authMode, errorRecorder);

            //Trust client supplied address & client address
            const string name4 = "IgnoreClientProvidedClientAddress";
            const bool invertDefault = false;
            // The key says the opposite of the property, so the parsed value is negated. The
            // default passed in is !invertDefault, which is true. An absent key therefore gives
            // TrustClientSuppliedAddresses = false, "On" also gives false, and "Off" gives true.
            // An unrecognised word records code 2 and behaves like an absent key.
            cfg.TrustClientSuppliedAddresses = !ParseOnOff(name4, settings, !invertDefault, errorRecorder);

           //Socket pooling
            const string key5 = "PooledSockets";
            const bool socketDefault = true;
            cfg.SocketPooling = ParseOnOff(key5, settings, socketDefault, errorRecorder);

            //Network timeout
            const string key6 = "Timeout";
            const int timeoutDefault = 60;
            // Timeout is stored as given, and is 60 when absent. An unparsable value records code
            // 1 and keeps the default.
            cfg.NetworkTimeout = ParseInt(key6, settings, timeoutDefault, errorRecorder);

            //Server communication attempts
            const string key7 = "ServerCommunicationAttempts";
            const int attemptsDefault = 2;
            // Server communication attempts default to 2 and follow the same integer rules as the
            // timeout.
            cfg.ServerCommunicationAttempts = ParseInt(key7, settings, attemptsDefault, errorRecorder);
        }


        /// <summary>
        /// Builds the connection routing policy in four parts: a primary translation map from
        /// ServerAddressMap, the gateway data, a default route chosen by AlternateAddress and, in
        /// mapped mode, condition and route rules read in pairs from ClientAddressMap. Rules are
        /// assigned to crp on both exit paths, as an empty list when nothing is parsed.
        /// </summary>
        private static void BuildDMZRoutingPolicy(ConnectionRoutingPolicy crp, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // primary_map is created once. The same object becomes the target of every Translated
            // route, both the default and any rules.
            AddressTranslationMap primary_map = crp.CreateMapRoute();
            SGConnectionData sg_route_pack = crp.SGData;
            ArrayList rules = new ArrayList();

            // Both translation maps and the gateway settings are read before the rules. The SG
            // checks at the end of the mapped branch look at this gateway data.
            BuildAddressTranslationMap(primary_map, "ServerAddressMap", settings, errorRecorder);
            BuildAddressTranslationMap(sg_route_pack.SGMapRoute, "InternalServerAddressMap", settings, errorRecorder);
            BuildSGData(sg_route_pack, settings, errorRecorder);

            const string key1 = "AlternateAddress";
            string type1 = settings[key1];
            // An absent AlternateAddress means Off. The mode word is upper-cased once so that
            // EqualsInUpper can compare it.
            string default_type1;
            if (type1 != null)
            {
                default_type1 = type1.ToUpper();
            }
            else
            {
                default_type1 = "Off".ToUpper();
            }

            // The default starts as a plain route without the alternate address. On replaces it
            // with a route that uses the alternate address, and Off keeps it as is.
            crp.Default = crp.CreateSimpleRoute(false);

            if (EqualsInUpper(default_type1, "On"))
            {
                crp.Default = crp.CreateSimpleRoute(true);
            }
            else if (EqualsInUpper(default_type1, "Off"))
            {
                //Nothing: crp already set to simple
            }
            else
            {
                // Any other word, including an unrecognised one, takes the mapped path. Only words
                // other than Mapped are reported, with code 17.
                if (!EqualsInUpper(default_type1, "Mapped"))
                {
                    const int code1 = 17;
                    errorRecorder.RecordWIParseError(code1, key1, type1, settings.GetLineNumber(key1));
                }
                //Unknown defaults to Mapped

                const string key2 = "ClientAddressMap";
                string value2 = settings[key2];
                // In mapped mode with no ClientAddressMap, the plain default stays and an empty
                // rule list is installed.
                if (value2 == null)
                {
                    crp.Rules = rules;
                    return;
                }
                else
                {
                    value2 = value2.Trim();
                }

                // The entries alternate between a condition and a route. Example: four entries, an
                // address/mask pair, Alternate, *, SG, give one rule that sends matching clients
                // to the alternate address and make the policy default go through the gateway.
                string[] entries = value2.Split(new Char[] { ',' });

                //If any of the routes are SG, then the additional settings must be checked
                bool hasSGRoutes = false;

                //Basic sanity check - there must be two entries for each rule, one for the condition and one
                //for the route
                if (entries.Length % 2 != 0)
                {
                    // An odd entry count is reported with code 48. The loop below stops before the
                    // unpaired last entry, so that entry is ignored.
                    const int code2 = 48;
                    errorRecorder.RecordWIParseError(code2, key2, value2, settings.GetLineNumber(key2));
                }

                for (int j = 0; j < (entries.Length - 1); j += 2)
                {
                    string condition_str = entries[j].Trim();
                    string action_str = entries[j + 1].Trim();
                    string action_str_upper = action_str.ToUpper();
                    // A condition of * sets the policy default instead of adding a rule. A later *
                    // pair overrides an earlier one.
                    if (condition_str.Equals("*"))
                    {
                        //default route
                        if (EqualsInUpper(action_str_upper, "Normal"))
                        {
                            crp.Default = crp.CreateSimpleRoute(false);
                        }
                        else if (EqualsInUpper(action_str_upper, "Alternate"))
                        {
                            crp.Default = crp.CreateSimpleRoute(true);
                        }
                        else if (EqualsInUpper(action_str_upper, "Translated"))
                        {
                            crp.Default = primary_map;
                        }
                        else if (EqualsInUpper(action_str_upper, "SG"))
                        {
                            // An SG route's internal leg reuses the route's own simple route, with
                            // the alternate address off here and on for SGAlternate. SGTranslated
                            // uses the route's map route for the internal leg instead.
                            SGConnectionRoute tempRoute = crp.CreateSGRoute();
                            tempRoute.InternalRoute = tempRoute.SimpleRoute;
                            tempRoute.SimpleRoute.UseAlternateAddress = false;
                            crp.Default = tempRoute;
                            // Remembered so that the gateway prerequisites are checked once, after
                            // the whole list has been read.
                            hasSGRoutes = true;
                        }
                        else if (EqualsInUpper(action_str_upper, "SGAlternate"))
                        {
                            SGConnectionRoute tempRoute = crp.CreateSGRoute();
                            tempRoute.InternalRoute = tempRoute.SimpleRoute;
                            tempRoute.SimpleRoute.UseAlternateAddress = true;
                            crp.Default = tempRoute;
                            hasSGRoutes = true;
                        }
                        else if (EqualsInUpper(action_str_upper, "SGTranslated"))
                        {
                            SGConnectionRoute tempRoute = crp.CreateSGRoute();
                            tempRoute.InternalRoute = tempRoute.MapRoute;
                            crp.Default = tempRoute;
                            hasSGRoutes = true;
                        }
                        else
                        {
                            // An unknown route word for * records code 49 and makes the default a
                            // plain route.
                            const int code3 = 49;
                            errorRecorder.RecordWIParseError(code3, key2, action_str, settings.GetLineNumber(key2));
                            crp.Default = crp.CreateSimpleRoute(false);
                        }
                    }
                    else
                    {
                        // Every route word builds a new route object for this rule. Only
                        // Translated rules share the primary map.
                        ConnectionRoutingRule newRule = null;
                        //assign a route to the expression rule
                        if (EqualsInUpper(action_str_upper, "Normal"))
                        {
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)crp.CreateSimpleRoute(false));
                        }
                        else if (EqualsInUpper(action_str_upper, "Alternate"))
                        {
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)crp.CreateSimpleRoute(true));
                        }
                        else if (EqualsInUpper(action_str_upper, "Translated"))
                        {
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)primary_map);
                        }
                        else if (EqualsInUpper(action_str_upper, "SG"))
                        {
                            SGConnectionRoute sg_route = crp.CreateSGRoute();
                            sg_route.InternalRoute = sg_route.SimpleRoute;
                            sg_route.SimpleRoute.UseAlternateAddress = false;
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)sg_route);
                            hasSGRoutes = true;
                        }
                        else if (EqualsInUpper(action_str_upper, "SGAlternate"))
                        {
                            SGConnectionRoute sg_route = crp.CreateSGRoute();
                            sg_route.InternalRoute = sg_route.SimpleRoute;
                            sg_route.SimpleRoute.UseAlternateAddress = true;
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)sg_route);
                            hasSGRoutes = true;
                        }
                        else if (EqualsInUpper(action_str_upper, "SGTranslated"))
                        {
                            SGConnectionRoute sg_route = crp.CreateSGRoute();
                            sg_route.InternalRoute = sg_route.MapRoute;
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)sg_route);
                            hasSGRoutes = true;
                        }
                        else
                        {
                            // An unknown route word records code 49 and gives the rule a plain
                            // route. The rule is still added only if its condition parses.
                            const int code4 = 49;
                            errorRecorder.RecordWIParseError(code4, key2, action_str, settings.GetLineNumber(key2));
                            newRule = crp.CreateConnectionRoutingRule((ConnectionRoute)crp.CreateSimpleRoute(false));
                        }

                        //Attach the condition
                        const int code5 = 50;
                        // The condition must be an address/mask pair. A condition that is empty,
                        // or whose parts are empty or fail IP parsing, records code 50. A
                        // condition with no slash after its first character returns null without
                        // an error. In every null case the rule is dropped.
                        AddressMaskCondition cond = ParseAddressMaskCondition(condition_str, key2, settings, code5, errorRecorder);
                        if (cond != null)
                        {
                            newRule.Condition = cond;
                            rules.Add(newRule);
                        }

                    }
                }
                // If any route uses the gateway, three prerequisites are checked, each reported
                // against ClientAddressMap: a gateway address (code 51), a positive gateway port
                // (code 52) and at least one ticket authority URL (code 53). The rules are kept
                // whether or not these checks pass.
                if (hasSGRoutes)
                {
                    int key3_last_line = settings.GetLineNumber(key2);
                    if (sg_route_pack.GatewayAddress.Length == 0)
                    {
                        const int code6 = 51;
                        errorRecorder.RecordWIParseError(code6, key2, value2, key3_last_line);
                    }
                    if (sg_route_pack.GatewayPort <= 0)
                    {
                        const int code7 = 52;
                        errorRecorder.RecordWIParseError(code7, key2, value2, key3_last_line);
                    }
                    // The only test is whether the URL collection yields a first element.
                    IEnumerator temp_it = sg_route_pack.TicketAuthorities.STAURLs.GetEnumerator();
                    if (!temp_it.MoveNext())
                    {
                        const int code8 = 53;
                        errorRecorder.RecordWIParseError(code8, key2, value2, key3_last_line);
                    }
                }
            }

            // This point is reached after On, after Off and after a full ClientAddressMap parse.
            // The default route has already been set on crp by then.
            crp.Rules = rules;
        }


        /// <summary>
        /// Reads ClientProxy as triples of condition, proxy type and address. A condition of * sets
        /// the policy default, and any other condition must be an address/mask pair and becomes a
        /// rule. Example: "*,Socks,proxy:1080" makes the default a SOCKS proxy at host proxy, port
        /// 1080.
        /// </summary>
        private static void BuildClientProxyPolicy(Configuration config, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            ClientProxyPolicy cpp = config.ClientProxyPolicy;
            const string key1 = "ClientProxy";
            string value1 = settings[key1];
            ArrayList rules = new ArrayList();

            // With no ClientProxy key the default is left untouched and the rules are replaced
            // with an empty list.
            if (value1 == null)
            {
                cpp.Rules = rules;
                return;
            }
            else
            {
                value1 = value1.Trim();
            }


            String[] entries = value1.Split(new Char[] { ',' });
            // A count that is not a multiple of three records code 64. The loop takes complete
            // triples only, so any trailing entries are ignored.
            if (entries.Length % 3 != 0)
            {
                const int code1 = 64;
                errorRecorder.RecordWIParseError(code1, key1, value1, settings.GetLineNumber(key1));
            }

            for (int i = 0; i <= entries.Length - 3; i += 3)
            {
                string condition_str = entries[i].Trim();
                string pt_str = entries[i + 1].Trim();
                // The address is left untrimmed here. BuildProxySpecification trims it itself.
                string address_str = entries[i + 2];

                ProxySpecification proxy_spec = null;
                // proxy_type starts as NONE. An unrecognised type word is reported with code 65
                // and is then treated as no proxy.
                ProxyType proxy_type = ProxyType.NONE;
                const int code2 = 65;
                if (pt_str == null)
                {
                    errorRecorder.RecordWIParseError(code2, key1, "", settings.GetLineNumber(key1));
                }
                else
                {
                    // Type words match in any case: None, Client, Socks, Secure for HTTPS, Auto
                    // and WpadAuto.
                    string pt_upper = pt_str.ToUpper();
                    if (EqualsInUpper(pt_upper, "None"))
                    {
                        proxy_type = ProxyType.NONE;
                    }
                    else if (EqualsInUpper(pt_upper, "Client"))
                    {
                        proxy_type = ProxyType.CLIENT;
                    }
                    else if (EqualsInUpper(pt_upper, "Socks"))
                    {
                        proxy_type = ProxyType.SOCKS;
                    }
                    else if (EqualsInUpper(pt_upper, "Secure"))
                    {
                        proxy_type = ProxyType.HTTPS;
                    }
                    else if (EqualsInUpper(pt_upper, "Auto"))
                    {
                        proxy_type = ProxyType.AUTO;
                    }
                    else if (EqualsInUpper(pt_upper, "WpadAuto"))
                    {
                        proxy_type = ProxyType.WPADAUTO;
                    }
                    else
                    {
                        errorRecorder.RecordWIParseError(code2, key1, pt_str, settings.GetLineNumber(key1));
                    }
                }

                // ProxySpecification.RequiresAddress decides whether the type needs an address.
                // For such a type, "-" as the address records code 66 and leaves proxy_spec null.
                if (ProxySpecification.RequiresAddress(proxy_type))
                {
                    if (address_str.Equals("-"))
                    {
                        const int code3 = 66;
                        errorRecorder.RecordWIParseError(code3, key1, pt_str, settings.GetLineNumber(key1));
                    }
                    else
                    {
                        proxy_spec = BuildProxySpecification(cpp, proxy_type, address_str, errorRecorder, key1, settings.GetLineNumber(key1));
                    }
                }
                else
                {
                    // A type that needs no address ignores the third entry.
                    proxy_spec = cpp.CreateProxySpecification(proxy_type);
                }

                if (condition_str.Equals("*"))
                {
                    // For * the spec is assigned as it is, so an address that failed to parse
                    // leaves the policy with a null default.
                    cpp.Default = proxy_spec;
                }
                else
                {
                    const int code4 = 67;
                    // A rule is added only when both its condition and its proxy specification
                    // parsed. Condition errors use code 67.
                    AddressMaskCondition cond = ParseAddressMaskCondition(condition_str, key1, settings, code4, errorRecorder);
                    if (cond != null && proxy_spec != null)
                    {
                        ClientProxyRule tempRule = cpp.CreateRule();
                        tempRule.Condition = cond;
                        tempRule.Result = proxy_spec;
                        rules.Add(tempRule);
                    }
                }
            }
            cpp.Rules = rules;
        }

        /// <summary>
        /// Reads the settings for suppressing duplicate log entries. The interval defaults to 60
        /// and the limit to 10; each is stored as given, and an unparsable value records code 1.
        /// </summary>
        private static void BuildDiagnosticLoggingConfiguration(DiagnosticLogging cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "DuplicateLogInterval";
            const string name2 = "DuplicateLogLimit";

            const int interval_default = 60;
            const int limit_default = 10;
            cfg.DuplicateLogInterval = ParseInt(name1, settings, interval_default, errorRecorder);
            cfg.DuplicateLogLimit = ParseInt(name2, settings, limit_default, errorRecorder);
        }

        /// <summary>
        /// Sets the wizard and upgrade flags, decides remote and streaming access from
        /// ApplicationAccessMethods, and then fills whichever deployment sub-configurations the
        /// configuration provides.
        /// </summary>
        private static void BuildApplicationDeploymentConfiguration(Configuration config, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            ApplicationDeploymentConfiguration aCfg = config.ApplicationDeployment;

            const string name1 = "EnableWizardAutoMode";
            const string name2 = "UpgradeClientsAtLogin";

            const bool auto_default = true;
            const bool upgrade_default = false;
            // The wizard auto mode defaults to on and upgrading clients at login defaults to off.
            // Unknown words record code 2.
            aCfg.EnableWizardAutoMode = ParseOnOff(name1, settings, auto_default, errorRecorder);
            aCfg.UpgradeClientsAtLogin = ParseOnOff(name2, settings, upgrade_default, errorRecorder);

            const string name_csv = "ApplicationAccessMethods";
            const string name_csv_default = "Remote";
            // An absent ApplicationAccessMethods means Remote only. CSVMap is backed by a
            // StringDictionary, so its keys are case-insensitive and "remote, STREAMING" matches
            // both words.
            string value_csv = TrimmedSetting(name_csv, name_csv_default, settings);
            CSVMap csv = new CSVMap(value_csv);
            aCfg.RemoteEnabled = csv.Remove("Remote");
            aCfg.StreamingEnabled = csv.Remove("Streaming");

            // When neither method is named, for example when the value lists only unknown words,
            // remote access is switched on. Unknown words here are not reported.
            if (!aCfg.RemoteEnabled && !aCfg.StreamingEnabled)
            {
                //Neither remote nor streaming is enabled: fall back to remote
                aCfg.RemoteEnabled = true;
            }

            // Each sub-configuration is filled only when the configuration provides it. A null one
            // is skipped.
            if (aCfg.RemoteClientDeploymentConfiguration != null)
            {
                BuildRemoteClientDeploymentConfiguration(aCfg.RemoteClientDeploymentConfiguration, settings, errorRecorder);
            }

            if (aCfg.StreamingClientDeploymentConfiguration != null)
            {
                RADEClient radeCfg = aCfg.StreamingClientDeploymentConfiguration.RADEClientConfig;
                // The streaming client is made the default. Its heartbeat URL comes from
                // RADESessionURL, or "auto" when the key is absent.
                radeCfg.Default = true;
                radeCfg.HeartbeatURL = TrimmedSetting("RADESessionURL", "auto", settings);
            }
            if (aCfg.InstallCaptionConfig != null)
            {
                InstallCaptionConfiguration ic = aCfg.InstallCaptionConfig;
                const string showInstallCaptionName = "ShowClientInstallCaption";
                const string showInstallCaptionDefault = "Auto";
                // The install caption accepts Auto, Quiet or Off in any case and stores the
                // canonical spelling. Any other word records code 21 and gives Auto.
                ic.ShowInstallCaption = ParseInstallCaption(showInstallCaptionName, settings, showInstallCaptionDefault, errorRecorder);
            }
        }

        /// <summary>
        /// Reads the client connection switches. Each is an On/Off key with its own default, and an
        /// unknown word records code 2 and keeps that default. Only AllowCustomizeWinSize,
        /// OverlayAutologonCredsWithTicket and RequireLaunchReference default to on.
        /// </summary>
        private static void BuildClientConnectionConfiguration(ClientConnectionConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "EnableVirtualCOMPortEmulation";
            const bool virt_def = false;
            cfg.VirtualCOMEnabled = ParseOnOff(name1, settings, virt_def, errorRecorder);

            const string name2 = "AllowBandwidthSelection";
            const bool band_def = false;
            cfg.AllowCustomizeBandwidth = ParseOnOff(name2, settings, band_def, errorRecorder);

            const string name3 = "AllowCustomizeAudio";
            const bool audio_def = false;
            cfg.AllowCustomizeAudio = ParseOnOff(name3, settings, audio_def, errorRecorder);

            const string name4 = "AllowCustomizeClientPrinterMapping";
            const bool pm_def = false;
            cfg.AllowCustomizePrinterMapping = ParseOnOff(name4, settings, pm_def, errorRecorder);

            const string name5 = "AllowCustomizeSpecialFolderRedirection";
            const bool sfr_def = false;
            cfg.AllowCustomizeSpecialFolderRedirection = ParseOnOff(name5, settings, sfr_def, errorRecorder);

            const string name6 = "SpecialFolderRedirection";
            const bool sfr2_def = false;
            cfg.SpecialFolderRedirection = ParseOnOff(name6, settings, sfr2_def, errorRecorder);

            const string name7 = "AllowCustomizeVirtualCOMPortEmulation";
            const bool virtCOM_def = false;
            cfg.AllowCustomizeVirtualCOM = ParseOnOff(name7, settings, virtCOM_def, errorRecorder);

            const string name8 = "AllowCustomizeWinColor";
            const bool color_def = false;
            cfg.AllowCustomizeWinColor = ParseOnOff(name8, settings, color_def, errorRecorder);

            const string name9 = "AllowCustomizeWinSize";
            const bool winSize_def = true;
            cfg.AllowCustomizeWinSize = ParseOnOff(name9, settings, winSize_def, errorRecorder);

            const string name10 = "AllowCustomizeTransparentKeyPassthrough";
            const bool section_def = false;
            cfg.AllowCustomizeKeyPassthrough = ParseOnOff(name10, settings, section_def, errorRecorder);

            const string name11 = "OverlayAutologonCredsWithTicket";
            const bool auto_def = true;
            cfg.OverlayAutologonCredsWithTicket = ParseOnOff(name11, settings, auto_def, errorRecorder);
            const string name12 = "OverrideIcaClientname";
            const bool icaClientName_def = false;
            cfg.OverrideIcaClientname = ParseOnOff(name12, settings, icaClientName_def, errorRecorder);
            const string name13 = "RequireLaunchReference";
            const bool reference_def = true;
            cfg.RequireLaunchReference = ParseOnOff(name13, settings, reference_def, errorRecorder);
            const string name14 = "TransparentKeyPassthrough";
            const KeyboardPassthroughOption passthrough_def = KeyboardPassthroughOption.FULL_SCREEN_ONLY;
            // Key passthrough accepts Local, Remote or FullScreenOnly in any case. Any other word
            // records code 5 and gives full-screen-only.
            cfg.KeyPassthrough = ParseKeyboardPassthroughOption(name14, settings, passthrough_def, errorRecorder);
        }

        /// <summary>
        /// Fills the remote client deployment: client version, Java fallback and Java packages,
        /// which launch clients are enabled, and finally the connection switches.
        /// </summary>
        private static void BuildRemoteClientDeploymentConfiguration(RemoteClientDeploymentConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {

            LocalICAClient local_cfg = cfg.LocalICAClientConfig;

            const string name_Version = "ICAClientVersion";
            // Without ICAClientVersion, the version is the local client's own
            // DefaultClientVersion.
            local_cfg.ClientVersion = TrimmedSetting(name_Version, local_cfg.DefaultClientVersion, settings);

            const string name1 = "JavaFallbackMode";
            const JavaFallbackMode java_def = JavaFallbackMode.None;
            // JavaFallbackMode is parsed by enum name in any case. A name that fails to parse
            // records code 23.
            cfg.JavaFallback = ParseJavaFallbackMode(name1, settings, java_def, errorRecorder);

            BuildJavaClient(cfg.JavaClientConfig, settings, errorRecorder);

            const string name_csv = "LaunchClients";
            const string name_csv_default = "ICA-Local";
            string value_csv = TrimmedSetting(name_csv, name_csv_default, settings);
            // Each Remove both tests for a known word and takes it out of the map, so whatever is
            // left afterwards is unknown. An absent key means ICA-Local only. Example: "ICA-Local,
            // Foo" enables only the local client and leaves one unknown word behind.
            CSVMap csv = new CSVMap(value_csv);
            cfg.LocalICAClientConfig.Enabled = csv.Remove("ICA-Local");
            cfg.JavaClientConfig.Enabled = csv.Remove("ICA-Java");
            cfg.RDPWebClientConfig.Enabled = csv.Remove("RDP-Embedded");

            foreach (string key in csv.Keys)
            {
                const int code1 = 9;
                // Each leftover word records code 9 against LaunchClients. Because the keys come
                // from a StringDictionary, the word is reported in lower case.
                errorRecorder.RecordWIParseError(code1, "LaunchClients", key, settings.GetLineNumber("LaunchClients"));
            }

            // The connection switches are built last and only on this remote deployment path.
            BuildClientConnectionConfiguration(cfg.ClientConnectionConfiguration, settings, errorRecorder);

        }

        /// <summary>
        /// Reads the branding flags, colours and image URLs. Each one is trimmed and falls back to
        /// a built-in default only when its key is absent; a key that is present but blank gives an
        /// empty string. The localised custom text is built last.
        /// </summary>
        private static void BuildBrandingConfiguration(BrandingConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "DisplayHeader";
            const bool displayDefault = true;
            cfg.DisplayHeader = ParseOnOff(name1, settings, displayDefault, errorRecorder);
            cfg.BrandingColor = TrimmedSetting("BrandingColor", "#000000", settings);
            cfg.HeadingImageURL = TrimmedSetting("HeadingImage", "../media/ObrotroLogoHeader.gif", settings);
            // HeadingHomePage has no default, so it stays null when the key is absent.
            cfg.HeadingHomePageURL = TrimmedSetting("HeadingHomePage", settings);
            cfg.CompactHeaderImageURL = TrimmedSetting("CompactHeaderImage", "../media/ObrotroLogo.gif", settings);
            const string name2 = "DisplayBrandingImage";
            const bool displayImageDefault = true;
            cfg.DisplayBrandingImage = ParseOnOff(name2, settings, displayImageDefault, errorRecorder);
            cfg.BrandingImageURL = TrimmedSetting("BrandingImage", "../media/HeaderBlack.gif", settings);

            const string name3 = "DisplayContentBgImage";
            cfg.DisplayContentBgImage = ParseOnOff(name3, settings, true, errorRecorder);
            cfg.ContentBgImage = TrimmedSetting("ContentBgImage", "../media/CenterBlueBkg.jpg", settings);
            cfg.ContentBgColor = TrimmedSetting("ContentBgColor", "#003C96", settings);

            cfg.ContentFontColor = TrimmedSetting("ContentFontColor", "#FFFFFF", settings);

            cfg.NavCurrentLinkFontColor = TrimmedSetting("NavCurrentLinkFontColor", "#FFFFFF", settings);
            cfg.NavCurrentLinkBgColor = TrimmedSetting("NavCurrentLinkBgColor", "#52ACEE", settings);
            const string name4 = "DisplayNavCurrentLinkBgImage";
            cfg.DisplayNavCurrentLinkBgImage = ParseOnOff(name4, settings, true, errorRecorder);
            cfg.NavCurrentLinkBgImageURL = TrimmedSetting("NavCurrentLinkBgImage", "../media/NavCurrentBarLink.gif", settings);

            cfg.NavLinkFontColor = TrimmedSetting("NavLinkFontColor", "#FFFFFF", settings);
            cfg.NavLinkBgColor = TrimmedSetting("NavLinkBgColor", "#3D3D3D", settings);
            const string name5 = "DisplayNavLinkBgImage";
            cfg.DisplayNavLinkBgImage = ParseOnOff(name5, settings, true, errorRecorder);
            cfg.NavLinkBgImageURL = TrimmedSetting("NavLinkBgImage", "../media/NavBarLink.gif", settings);

            BuildCustomText(cfg, settings, errorRecorder);
        }

        /// <summary>
        /// Each block of custom text is a set of per-locale keys that share a prefix. Each block is
        /// collected into a list sorted and keyed by locale.
        /// </summary>
        private static void BuildCustomText(BrandingConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            CustomText customText = cfg.CustomisedText;

            // The default locale is null when DefaultCustomTextLocale is absent.
            String temp_customTextDefaultLocale = TrimmedSetting("DefaultCustomTextLocale", settings);
            customText.CustomTextDefaultLocale = temp_customTextDefaultLocale;

            customText.PreLoginTitleList = BuildCustomTextList(settings, "PreLoginMessageTitle_");
            customText.PreLoginMessageList = BuildCustomTextList(settings, "PreLoginMessageText_");
            customText.PreLoginButtonList = BuildCustomTextList(settings, "PreLoginMessageButton_");

            customText.LoginTitleList = BuildCustomTextList(settings, "LoginTitle_");
            customText.LoginSysMsgList = BuildCustomTextList(settings, "LoginSysMessage_");

            customText.AccessPointTitleList = BuildCustomTextList(settings, "AppNavLinkTitle_");
            customText.AccessPointSysMsgList = BuildCustomTextList(settings, "AppSysMessage_");
            customText.AccessPointWelcomeMsgList = BuildCustomTextList(settings, "AppWelcomeMessage_");

            customText.MessagesWelcomeMsgList = BuildCustomTextList(settings, "MessagesWelcomeMessage_");
            customText.MessagesTitleList = BuildCustomTextList(settings, "MessagesNavLinkTitle_");


            cfg.CustomisedText.WelcomeMsgList = BuildCustomTextList(settings, "WelcomeMessage_");
            cfg.CustomisedText.FooterTextList = BuildCustomTextList(settings, "FooterText_");
        }

        /// <summary>
        /// Collects every key that starts with prefix and maps the text after the prefix to the
        /// trimmed value. Example: with prefix "LoginTitle_", the key "LoginTitle_de" adds the
        /// locale "de". The prefix is passed to GetKeysStartsWith in upper case.
        /// </summary>
        private static SortedList<string, string> BuildCustomTextList(ConfigurationDataMap settings, string prefix)
        {
            StringCollection keys = settings.GetKeysStartsWith(prefix.ToUpper());
            SortedList<string, string> list = new SortedList<string, string>();
            foreach (String key in keys)
            {
                String value = TrimmedSetting(key, settings);
                // The locale is cut from the returned key by prefix length, so it keeps the case
                // the key has. A key that equals the prefix gives an empty locale and is skipped.
                String locale = key.Substring(prefix.Length);
                if ((locale != null) && (locale.Length > 0) && (value != null))
                {
                    list.Add(locale, value);
                }
            }
            return list;
        }


        /// <summary>
        /// Fills the WI UI options. The shared layout settings come first, then search, hints,
        /// folder and refresh switches, view styles, tabs and the layout mode.
        /// </summary>
        private static void BuildWIUIConfiguration(WIUIConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildUIConfiguration(cfg, settings, errorRecorder);
            cfg.ShowSearch = ParseOnOff("ShowSearch", settings, true, errorRecorder);
            cfg.AllowCustomizeShowSearch = ParseOnOff("AllowCustomizeShowSearch", settings, false, errorRecorder);
            cfg.ShowHints = ParseOnOff("ShowHints", settings, true, errorRecorder);
            cfg.AllowCustomizeShowHints = ParseOnOff("AllowCustomizeShowHints", settings, true, errorRecorder);
            cfg.PersistFolderLocation = ParseOnOff("PersistFolderLocation", settings, false, errorRecorder);
            cfg.AllowCustomizePersistFolderLocation = ParseOnOff("AllowCustomizePersistFolderLocation", settings, false, errorRecorder);
            cfg.ShowRefresh = ParseOnOff("ShowRefresh", settings, false, errorRecorder);
            // ParseViewStyleType turns any unknown word into Icons without recording an error.
            cfg.DefaultViewStyle = ParseViewStyleType(TrimmedSetting("DefaultViewStyle", "Icons", settings));
            var styles = settings["ViewStyles"];
            var view_styles = new ArrayList();
            // A present ViewStyles list is used as written, so duplicates are kept and unknown
            // words become Icons. An absent key allows all five styles.
            if (styles != null)
            {
                foreach (string viewStyle in styles.Split(new Char[] { ',' }))
                {
                    view_styles.Add(ParseViewStyleType(viewStyle));
                }
            }
            else
            {
                view_styles.Add(ViewStyleType.ICONS);
                view_styles.Add(ViewStyleType.DETAILS);
                view_styles.Add(ViewStyleType.LIST);
                view_styles.Add(ViewStyleType.TREE);
                view_styles.Add(ViewStyleType.GROUPS);
            }
            cfg.ViewStyles = view_styles;

            cfg.DefaultCompactViewStyle = ParseViewStyleType(TrimmedSetting("DefaultCompactViewStyle", "List", settings));
            var compactStyles = settings["CompactViewStyles"];
            var list = new ArrayList();
            // Compact view styles default to Icons and List only.
            if (compactStyles != null)
            {
                foreach (string viewStyle in compactStyles.Split(new Char[] { ',' }))
                {
                    list.Add(ParseViewStyleType(viewStyle));
                }
            }
            else
            {
                list.Add(ViewStyleType.ICONS);
                list.Add(ViewStyleType.LIST);
            }
            cfg.CompactViewStyles = list;

            // Tab Option
            IList<StandardTab> appTabConfigList;
            // One valid tab, AllResources, gives a single-tab layout with the default order. A
            // valid set of three gives a multi-tab layout in the order listed. Anything else falls
            // back to a multi-tab layout with the default order.
            Boolean tryParse = tryParseAppTabConfig(settings, out appTabConfigList);
            if (tryParse && appTabConfigList != null && appTabConfigList.Count >= 1)
            {
                if (appTabConfigList.Count == 1)
                {
                    cfg.TabLayout = TabLayout.StandardSingle;
                    cfg.TabOrder = WIUIConfiguration.defaultTabOrder;
                }
                else
                {
                    cfg.TabLayout = TabLayout.StandardMulti;
                    cfg.TabOrder = appTabConfigList;
                }
            }
            else
            {
                cfg.TabLayout = TabLayout.StandardMulti;
                cfg.TabOrder = WIUIConfiguration.defaultTabOrder;
            }

            //Layout mode
            string temp_mode = "Simple";
            // Only Advanced selects the advanced mode. Any other value, including an absent key,
            // gives Simple.
            cfg.SiteLayoutMode = ParseLayoutMode(TrimmedSetting("UserInterfaceMode", temp_mode, settings));
        }

        /// <summary>
        /// Reads the shared UI options. The site layout is Auto when UserInterfaceLayout is absent
        /// or holds an unknown word, and an unknown word also records code 10.
        /// </summary>
        private static void BuildUIConfiguration(UIConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key1 = "AllowCustomizeLayout";
            const bool layout_def = false;
            cfg.AllowCustomizeLayout = ParseOnOff(key1, settings, layout_def, errorRecorder);

            // ErrorCallbackURL defaults to an empty string, not null.
            cfg.ErrorCallbackURL = TrimmedSetting("ErrorCallbackURL", "", settings);

            const string key2 = "UserInterfaceLayout";
            string layout_value = settings[key2];

            if (layout_value == null)
            {
                cfg.SiteLayout = Obrotro.WI.ConfigModel.UI.LayoutType.AUTO;
                // The early return comes only after the two settings above have been stored.
                return;
            }
            else
            {
                layout_value = layout_value.Trim();
            }

            string layout_value_upper = layout_value.ToUpper();

            if (EqualsInUpper(layout_value_upper, "Auto"))
            {
                cfg.SiteLayout = Obrotro.WI.ConfigModel.UI.LayoutType.AUTO;
            }
            else if (EqualsInUpper(layout_value_upper, "Compact"))
            {
                cfg.SiteLayout = Obrotro.WI.ConfigModel.UI.LayoutType.COMPACT;
            }
            else if (EqualsInUpper(layout_value_upper, "Normal"))
            {
                cfg.SiteLayout = Obrotro.WI.ConfigModel.UI.LayoutType.NORMAL;
            }
            else
            {
                const int code1 = 10;
                errorRecorder.RecordWIParseError(code1, key2, layout_value, settings.GetLineNumber(key2));
                cfg.SiteLayout = Obrotro.WI.ConfigModel.UI.LayoutType.AUTO;
            }
        }


        /// <summary>
        /// Runs the common authentication pass, the password change policy and the method list,
        /// then reads the auto-login keys and AuthenticationPoint again. The point left by the
        /// earlier passes is the starting value. A recognised AuthenticationPoint word replaces it,
        /// while an unknown word records code 22 and leaves it as it was.
        /// </summary>
        private static void BuildWIAuthenticationConfiguration(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildCommonAuthConfig(cfg, settings, errorRecorder);

            BuildChangePassword(cfg, settings, errorRecorder);

            BuildEnabledAuthMethods(cfg, settings, errorRecorder);

            const string name1 = "AutoLoginDefault";
            const bool auto_default = true;
            // These auto-login keys and defaults are the same as in BuildCommonAuthConfig, so the
            // values end up the same as that pass produced.
            cfg.AutoLogin = ParseOnOff(name1, settings, auto_default, errorRecorder);
            const string name2 = "AllowCustomizeAutoLogin";
            const bool customAuto_default = true;
            cfg.AllowCustomizeAutoLogin = ParseOnOff(name2, settings, customAuto_default, errorRecorder);

            const string key1 = "AuthenticationPoint";
            AuthPoint authPoint = cfg.AuthPoint;
            string session_value = TrimmedSetting(key1, settings);
            if (session_value != null)
            {
                if (EqualsIgnoreCase(session_value, "WebInterface"))
                {
                    authPoint = new AuthPointWI();
                }
                else if (EqualsIgnoreCase(session_value, "AccessGateway"))
                {
                    bool promptPassword = false;
                    string authServiceURL = "";
                    AGAuthenticationMethod authMethod = AGAuthenticationMethod.Explicit;
                    // Switching to AccessGateway keeps the URL, prompt flag and method of an
                    // existing gateway point. Otherwise it starts with an empty URL, no prompt and
                    // explicit authentication.
                    if (cfg.AuthPoint is AuthPointAG)
                    {
                        authServiceURL = ((AuthPointAG)cfg.AuthPoint).AuthServiceURL;
                        promptPassword = ((AuthPointAG)cfg.AuthPoint).PromptPassword;
                        authMethod = ((AuthPointAG)cfg.AuthPoint).AuthenticationMethod;
                    }
                    authPoint = new AuthPointAG(authServiceURL, promptPassword, authMethod);
                }
                else if (EqualsIgnoreCase(session_value, "ADFS"))
                {
                    // If the parameter was present but value set to anything other than
                    // "off" and "on", we default to true in ParseOnOff().
                    authPoint = new AuthPointADFS();
                    ((AuthPointADFS)authPoint).GlobalLogOff = ParseOnOff("LogoffFederationService", settings, true, errorRecorder);
                }
                else if (EqualsIgnoreCase(session_value, "3rdParty"))
                {
                    authPoint = new AuthPoint3rdParty();
                }
                else if (EqualsIgnoreCase(session_value, "WebServer"))
                {
                    authPoint = new AuthPointWebServer();
                }
                else
                {
                    const int code1 = 22;
                    errorRecorder.RecordWIParseError(code1, key1, session_value, settings.GetLineNumber(key1));
                }
            }
            else
            {
                //Default: keep the point already set by the common settings or the method list
                authPoint = cfg.AuthPoint;
            }

            cfg.AuthPoint = authPoint;
        }


        /// <summary>
        /// Enables the authentication methods named in WIAuthenticationMethods, or Explicit when
        /// the key is absent. Every method is switched off first, so only the ones listed end up
        /// on. Explicit enables NDS or Windows explicit login, depending on LoginType. Two later
        /// passes handle AGEPassthrough and Federated, and either can replace the authentication
        /// point.
        /// </summary>
        private static void BuildEnabledAuthMethods(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            string methodList = GetAuthMethodsString(cfg, settings);
            cfg.Anonymous.Enabled = false;
            cfg.SmartCard.Enabled = false;
            cfg.SingleSignOn.Enabled = false;
            cfg.SmartCardSingleSignOn.Enabled = false;
            ExplicitNDSAuth nds = cfg.ExplicitNDS;
            nds.Enabled = false;
            ExplicitUDPAuth udp = cfg.ExplicitUDP;
            udp.Enabled = false;

            foreach (string item in methodList.Split(new Char[] { ',' }))
            {
                // Entries are trimmed and upper-cased before comparison, so " explicit " matches
                // Explicit.
                string entryUpper = item.Trim().ToUpper();
                if (EqualsInUpper(entryUpper, "Anonymous"))
                {
                    cfg.Anonymous.Enabled = true;
                }
                else if (EqualsInUpper(entryUpper, "Certificate"))
                {
                    cfg.SmartCard.Enabled = true;
                }
                else if (EqualsInUpper(entryUpper, "SingleSignOn"))
                {
                    cfg.SingleSignOn.Enabled = true;
                }
                else if (EqualsInUpper(entryUpper, "CertificateSingleSignOn"))
                {
                    cfg.SmartCardSingleSignOn.Enabled = true;
                }
                else if (EqualsInUpper(entryUpper, "Explicit"))
                {
                    const string loginTypeName = "LoginType";
                    // LoginType is read only when Explicit is listed. NDS enables NDS login and
                    // turns off two-factor password integration. Default enables Windows explicit
                    // login.
                    string temp_loginType = TrimmedSetting(loginTypeName, "Default", settings);
                    string temp_loginTypeUpper = temp_loginType.ToUpper();
                    if (EqualsInUpper(temp_loginTypeUpper, "NDS"))
                    {
                        nds.Enabled = true;
                        cfg.TwoFactorPasswordIntegration = false;
                    }
                    else if (EqualsInUpper(temp_loginTypeUpper, "Default"))
                    {
                        udp.Enabled = true;
                    }
                    else
                    {
                        // An unknown LoginType records code 13, reported at the line of
                        // WIAuthenticationMethods, and falls back to Windows explicit login.
                        const int code1 = 13;
                        errorRecorder.RecordWIParseError(code1, loginTypeName, temp_loginType, settings.GetLineNumber("WIAuthenticationMethods"));
                        udp.Enabled = true;
                    }
                }
                else
                {
                    // Any word not matched above records code 14. This includes AGEPassthrough and
                    // Federated, which the passes below then act on separately.
                    const int code2 = 14;
                    errorRecorder.RecordWIParseError(code2, "WIAuthenticationMethods", item.Trim(), settings.GetLineNumber("WIAuthenticationMethods"));
                }
            }

            //Special processing of AGEPassthrough
            if (methodList != null)
            {
                // The list is split again so that AGEPassthrough can be acted on after all the
                // other words have been processed.
                foreach (string item in methodList.Split(new Char[] { ',' }))
                {

                    // The raw entry is compared with trimming and without regard to case, unlike
                    // the upper-cased match in the first loop.
                    if (EqualsIgnoreCase(item, "AGEPassthrough"))
                    {
                        // With a gateway point that has a URL, AGEPassthrough switches off every
                        // other method. Without a URL it records code 112 and keeps Windows
                        // explicit login on. In both cases the loop stops at this entry.
                        if (cfg.AuthPoint is AuthPointAG)
                        {
                            string agwURL = ((AuthPointAG)cfg.AuthPoint).AuthServiceURL;
                            if (agwURL.Length > 0)
                            {
                                //remove all other authentication schemes
                                cfg.Anonymous.Enabled = false;
                                cfg.ExplicitNDS.Enabled = false;
                                cfg.ExplicitUDP.Enabled = false;
                                cfg.SingleSignOn.Enabled = false;
                                cfg.SmartCard.Enabled = false;
                                cfg.SmartCardSingleSignOn.Enabled = false;
                            }
                            else
                            {
                                const int code3 = 112;
                                errorRecorder.RecordWIParseError(code3, "WIAuthenticationMethods", item, settings.GetLineNumber("WIAuthenticationMethods"));
                                cfg.ExplicitUDP.Enabled = true; //Default
                            }
                            break;
                        }
                        else
                        {
                            // If the point is not yet a gateway, it becomes a default gateway
                            // point and the loop moves on without changing any enabled methods.
                            cfg.AuthPoint = new AuthPointAG();
                        }
                    }
                }
            }

            //Special processing of Federated authentication point
            CSVMap csv = new CSVMap(GetAuthMethodsString(cfg, settings));
            // The method list is read again into a CSVMap, which matches Federated in any case.
            if (csv.Remove("Federated"))
            {
                // Federated with LogoffFederationService present gives an ADFS point with that
                // logoff flag, and an unknown word counts as on. Without that key it gives a
                // third-party point.
                if (TrimmedSetting("LogoffFederationService", settings) != null)
                {
                    bool logoff = ParseOnOff("LogoffFederationService", settings, true, errorRecorder);
                    cfg.AuthPoint = new AuthPointADFS(logoff);
                }
                else
                {
                    cfg.AuthPoint = new AuthPoint3rdParty();
                }
            }
        }

        /// <summary>
        /// Shared authentication pass for WI and PNA. It reads Kerberos, two-factor and RADIUS
        /// settings, the NDS tree, contexts and lookup servers, the domain lists, the gateway
        /// settings, explicit login options and auto-login flags. It finishes with the
        /// authentication point, which becomes Web Interface when AuthenticationPoint is absent.
        /// </summary>
        private static void BuildCommonAuthConfig(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            //Integrated Windows Authentication
            const string key1 = "EnableKerberosToMPS";
            const bool kerberos_def = false;
            // Kerberos to the farm servers defaults to off.
            cfg.SingleSignOn.UseKerberos = ParseOnOff(key1, settings, kerberos_def, errorRecorder);

            BuildTwoFactor(cfg, settings, errorRecorder);

            //Explicit Authentications

            ExplicitNDSAuth nds = cfg.ExplicitNDS;
            ExplicitUDPAuth udp = cfg.ExplicitUDP;

            // The NDS tree name defaults to an empty string.
            nds.TreeName = TrimmedSetting("NDSTreeName", "", settings);

            String context_value = settings["SearchContextList"];
            ArrayList contextList = new ArrayList();
            if (context_value != null)
            {
                // Contexts are trimmed, but empty entries are kept.
                foreach (string context in context_value.Split(new Char[] { ',' }))
                {
                    contextList.Add(context.Trim());
                }
            }
            nds.ContextList = contextList;

            const string key2 = "NDSContextLookupServers";
            String temp_servers = settings[key2];
            ArrayList temp_servers_array = new ArrayList();
            if (temp_servers != null)
            {
                foreach (string server_entry in temp_servers.Split(new Char[] { ',' }))
                {
                    string server_str = server_entry.Trim();
                    int ldapindex = server_str.IndexOf("://");
                    if (ldapindex < 0)
                    {
                        const int code1 = 96;
                        errorRecorder.RecordWIParseError(code1, key2, server_str, settings.GetLineNumber(key2));
                        break;
                    }
                    string protocol = server_str.Substring(0, ldapindex);
                    string address = server_str.Substring(ldapindex + "://".Length);
                    string protocolUpper = protocol.ToUpper();
                    if ((!EqualsInUpper(protocolUpper, "ldap")) && (!EqualsInUpper(protocolUpper, "ldaps")))
                    {
                        const int code2 = 96;
                        errorRecorder.RecordWIParseError(code2, key2, server_str, settings.GetLineNumber(key2));
                        break;
                    }
                    else
                    {
                        // The text after the first colon of the address is only checked for being
                        // a number. A bad port records code 96, but the entry is still kept as
                        // written.
                        int portindex = address.IndexOf(':');
                        if (portindex > 0)
                        {
                            string port_string = address.Substring(portindex + 1);
                            try
                            {
                                Int32.Parse(port_string);
                            }
                            catch (Exception)
                            {
                                const int code3 = 96;
                                errorRecorder.RecordWIParseError(code3, key2, server_str, settings.GetLineNumber(key2));
                            }
                        }
                        // The whole trimmed entry is stored, protocol included.
                        temp_servers_array.Add(server_str);
                    }
                }
            }
            nds.ContextServerList = temp_servers_array;

            const string key3 = "NDSContextLookupLoadbalancing";
            const bool lb_def = false;
            // Load balancing across the lookup servers defaults to off.
            nds.ContextServerLoadBalance = ParseOnOff(key3, settings, lb_def, errorRecorder);


            const string name4 = "HideDomainField";
            const bool hide_def = false;
            udp.DomainFieldHidden = ParseOnOff(name4, settings, hide_def, errorRecorder);

            const string name5 = "RestrictDomains";
            const bool resDom_Def = false;
            udp.DomainsRestricted = ParseOnOff(name5, settings, resDom_Def, errorRecorder);

            String list;
            List<string> tempList;

            // LoginDomains and UPNSuffixes become trimmed lists with empty entries kept. An absent
            // key gives an empty list.
            list = settings["LoginDomains"];
            tempList = new List<string>();
            if (list != null)
            {
                foreach (string domain in list.Split(new Char[] { ',' }))
                {
                    tempList.Add(domain.Trim());
                }
            }
            udp.Domains = tempList;

            list = settings["UPNSuffixes"];
            tempList = new List<string>();
            if (list != null)
            {
                foreach (string upn in list.Split(new Char[] { ',' }))
                {
                    tempList.Add(upn.Trim());
                }
            }
            udp.UPNSuffixes = tempList;

            // Access Gateway Authentication Service URL
            const string name6 = "AGEWebServiceUrl";
            // A non-empty AGEWebServiceUrl makes the point a gateway point before the explicit
            // login options and the gateway details are read.
            string tempAGEURL = TrimmedSetting(name6, settings);
            if (!String.IsNullOrEmpty(tempAGEURL))
            {
                cfg.AuthPoint = new AuthPointAG(tempAGEURL);
            }

            BuildExplicitUDPAuth(cfg, settings, errorRecorder);

            // Access Gateway Authentication Configuration
            const string name7 = "AGEPromptPassword";
            const string name8 = "AGAuthenticationMethod";
            // A gateway point is rebuilt with AGEPromptPassword, off by default, and
            // AGAuthenticationMethod, keeping its URL. An unknown method name becomes Explicit
            // without recording an error.
            if (cfg.AuthPoint is AuthPointAG)
            {
                string agAuth = ((AuthPointAG)cfg.AuthPoint).AuthServiceURL;
                bool agPrompt = ParseOnOff(name7, settings, false, errorRecorder);
                AGAuthenticationMethod agAuthentication = ParseAGAuthMethod(TrimmedSetting(name8, settings));
                cfg.AuthPoint = new AuthPointAG(agAuth, agPrompt, agAuthentication);
            }

            const string key5 = "AutoLoginDefault";
            const bool auto_def = true;
            cfg.AutoLogin = ParseOnOff(key5, settings, auto_def, errorRecorder);

            const string name2 = "AllowCustomizeAutoLogin";
            const bool customAuto_def = true;
            cfg.AllowCustomizeAutoLogin = ParseOnOff(name2, settings, customAuto_def, errorRecorder);


            //Authentication Point
            AuthPoint authPoint = cfg.AuthPoint;
            const string key6 = "AuthenticationPoint";
            string session_value = TrimmedSetting(key6, settings);

            // A gateway point set from AGEWebServiceUrl survives only when AuthenticationPoint
            // names AccessGateway or holds an unknown word. Any other recognised word replaces it,
            // and an absent key replaces it with a Web Interface point.
            if (session_value != null)
            {
                if (EqualsIgnoreCase(session_value, "WebInterface"))
                {
                    authPoint = new AuthPointWI();
                }
                else if (EqualsIgnoreCase(session_value, "AccessGateway"))
                {
                    bool promptPassword = false;
                    string authServiceURL = "";
                    AGAuthenticationMethod authMethod = AGAuthenticationMethod.Explicit;
                    // Here the method is parsed again from AGAuthenticationMethod instead of being
                    // copied from the existing point.
                    if (cfg.AuthPoint is AuthPointAG)
                    {
                        promptPassword = ((AuthPointAG)cfg.AuthPoint).PromptPassword;
                        authServiceURL = ((AuthPointAG)cfg.AuthPoint).AuthServiceURL;
                        authMethod = ParseAGAuthMethod(TrimmedSetting(name8, settings));
                    }
                    authPoint = new AuthPointAG(authServiceURL, promptPassword, authMethod);
                }
                else if (EqualsIgnoreCase(session_value, "ADFS"))
                {
                    // If the parameter was present but value set to anything other than
                    // "off" and "on", we default to true in ParseOnOff().
                    authPoint = new AuthPointADFS();
                    ((AuthPointADFS)authPoint).GlobalLogOff = ParseOnOff("LogoffFederationService", settings, true, errorRecorder);
                }
                else if (EqualsIgnoreCase(session_value, "3rdParty"))
                {
                    authPoint = new AuthPoint3rdParty();
                }
                else if (EqualsIgnoreCase(session_value, "WebServer"))
                {
                    authPoint = new AuthPointWebServer();
                }
                else
                {
                    const int code1 = 22;
                    errorRecorder.RecordWIParseError(code1, key6, session_value, settings.GetLineNumber(key6));
                }
            }
            else
            {
                //Default
                authPoint = new AuthPointWI();
            }

            cfg.AuthPoint = authPoint;
        }

        /// <summary>
        /// Sets the NDS password change policy from AllowUserPasswordChange, which is Never when
        /// absent. Two-factor password integration raises Never to Expired-Only. This relies on
        /// BuildCommonAuthConfig having run first, because BuildTwoFactor sets the integration flag
        /// read here.
        /// </summary>
        private static void BuildChangePassword(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string key = "AllowUserPasswordChange";
            const AllowChangePassword allowChangePw = AllowChangePassword.NEVER;

            ExplicitNDSAuth nds = cfg.ExplicitNDS;
            nds.PasswordChangePolicy = ParseAllowChangePassword(key, settings, allowChangePw, errorRecorder);

            if (cfg.TwoFactorPasswordIntegration && (nds.PasswordChangePolicy == AllowChangePassword.NEVER))
            {
                nds.PasswordChangePolicy = AllowChangePassword.EXPIRED_ONLY;
            }
        }

        /// <summary>
        /// Windows explicit login options: the credential format, the password expiry warning and
        /// its period, and the domains offered for selection.
        /// </summary>
        private static void BuildExplicitUDPAuth(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            ExplicitUDPAuth udp = cfg.ExplicitUDP;

            const string credenialFormatKey = "CredentialFormat";
            String temp_credentialFormat = TrimmedSetting(credenialFormatKey, settings);
            CredentialFormat credentialFormatPolicy = CredentialFormat.ALL;
            // CredentialFormat is applied only when the key is present. An unknown word records
            // code 18 and applies All.
            if (temp_credentialFormat != null)
            {
                if (EqualsIgnoreCase(temp_credentialFormat, "All"))
                {
                    credentialFormatPolicy = CredentialFormat.ALL;
                }
                else if (EqualsIgnoreCase(temp_credentialFormat, "UPN"))
                {
                    credentialFormatPolicy = CredentialFormat.UPN;
                }
                else if (EqualsIgnoreCase(temp_credentialFormat, "DomainUsername"))
                {
                    credentialFormatPolicy = CredentialFormat.DOMAIN_USERNAME;
                }
                else
                {
                    const int code = 18;
                    errorRecorder.RecordWIParseError(code, credenialFormatKey, temp_credentialFormat, settings.GetLineNumber(credenialFormatKey));
                }
                udp.CredentialFormatPolicy = credentialFormatPolicy;
            }
            

            const string pwdWarningKey = "ShowPasswordExpiryWarning";
            // The expiry warning words Never, WindowsPolicy and Custom match in any case. Any
            // other word gives Never without recording an error.
            String temp_pwdWarning = TrimmedSetting(pwdWarningKey, "Never", settings);
            ShowPasswordExpiryWarning pwdWarningPolicy = ShowPasswordExpiryWarning.NEVER;
            if (EqualsIgnoreCase(temp_pwdWarning, "Never"))
            {
                pwdWarningPolicy = ShowPasswordExpiryWarning.NEVER;
            }
            else if (EqualsIgnoreCase(temp_pwdWarning, "WindowsPolicy"))
            {
                pwdWarningPolicy = ShowPasswordExpiryWarning.WINDOWS;
            }
            else if (EqualsIgnoreCase(temp_pwdWarning, "Custom"))
            {
                pwdWarningPolicy = ShowPasswordExpiryWarning.CUSTOM;
            }
            udp.PasswordExpiryWarning = pwdWarningPolicy;

            const string pwdWarningPeriodKey = "PasswordExpiryWarningPeriod";
            const int pwdWarningPeriodDefault = 14;
            int temp_warningPeriod = ParseInt(pwdWarningPeriodKey, settings, pwdWarningPeriodDefault, errorRecorder);
            // The setter may reject the period with ArgumentException. In that case code 19 is
            // recorded and the default of 14 is stored.
            try
            {
                udp.PasswordExpiryWarningPeriod = temp_warningPeriod;
            }
            catch (ArgumentException)
            {
                const int code = 19;
                errorRecorder.RecordWIParseError(code, pwdWarningPeriodKey, temp_warningPeriod.ToString(), settings.GetLineNumber(pwdWarningPeriodKey));
                udp.PasswordExpiryWarningPeriod = pwdWarningPeriodDefault;
            }

            const string displayDomainsKey = "DomainSelection";
            String temp_displayDomains = settings[displayDomainsKey];
            List<string> displayDomainsTmp = new List<string>();
            // DomainSelection entries are trimmed, and empty entries are kept.
            if (temp_displayDomains != null)
            {
                foreach (string domain in temp_displayDomains.Split(new Char[] { ',' }))
                {
                    displayDomainsTmp.Add(domain.Trim());
                }
            }
            udp.DisplayDomains = displayDomainsTmp;
        }

        /// <summary>
        /// Returns the trimmed WIAuthenticationMethods value, or Explicit when the key is absent. A
        /// present but blank value stays an empty string, which the method loop then reports as
        /// unknown.
        /// </summary>
        private static string GetAuthMethodsString(AuthenticationConfiguration cfg, ConfigurationDataMap settings)
        {
            const string key = "WIAuthenticationMethods";
            string value = TrimmedSetting(key, null, settings);
            return value ?? "Explicit";
        }

        /// <summary>
        /// The workspace control switches all default to on. Both reconnect options accept None,
        /// Disconnected or DisconnectedAndActive, default to the last, and record code 15 for
        /// unknown words.
        /// </summary>
        private static void BuildWorkspaceControlConfiguration(WorkspaceControlConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "EnableWorkspaceControl";
            const bool en_def = true;
            cfg.Enabled = ParseOnOff(name1, settings, en_def, errorRecorder);

            const string name2 = "EnableLogoffApplications";
            const bool logoff_def = true;
            cfg.LogOffAppsEnabled = ParseOnOff(name2, settings, logoff_def, errorRecorder);

            const string name3 = "AllowCustomizeLogoff";
            const bool cust_logoff_def = true;
            cfg.AllowCustomizeLogOff = ParseOnOff(name3, settings, cust_logoff_def, errorRecorder);

            const string name4 = "AllowCustomizeReconnectAtLogin";
            const bool cust_raal_def = true;
            cfg.AllowCustomizeReconnectAtLogin = ParseOnOff(name4, settings, cust_raal_def, errorRecorder);

            const string name5 = "AllowCustomizeReconnectButton";
            const bool cust_rb_def = true;
            cfg.AllowCustomizeReconnectButton = ParseOnOff(name5, settings, cust_rb_def, errorRecorder);

            const string name6 = "ReconnectAtLogin";
            const ReconnectOption rr_alogin_def = ReconnectOption.DISCONNECTED_AND_ACTIVE;
            cfg.ReconnectAtLogin = ParseReconnectOption(name6, settings, rr_alogin_def, errorRecorder);

            const string name7 = "ReconnectButton";
            const ReconnectOption r_button_def = ReconnectOption.DISCONNECTED_AND_ACTIVE;
            cfg.ReconnectButton = ParseReconnectOption(name7, settings, r_button_def, errorRecorder);
        }

        /// <summary>
        /// The self-service URL defaults to an empty string. Account unlock and password reset both
        /// default to off.
        /// </summary>
        private static void BuildAccountSelfServiceConfiguration(WIConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            Obrotro.WI.ConfigModel.AccountSelfService.AccountSelfServiceConfiguration assCfg = cfg.AccountSelfServiceConfiguration;

            const string name1 = "AccountSelfServiceUrl";
            string def1 = "";
            assCfg.AccountSelfServiceUrl = TrimmedSetting(name1, def1, settings);

            const string name2 = "AllowUserAccountUnlock";
            const bool def2 = false;
            assCfg.AllowUserAccountUnlock = ParseOnOff(name2, settings, def2, errorRecorder);

            const string name3 = "AllowUserPasswordReset";
            const bool def3 = false;
            assCfg.AllowUserPasswordReset = ParseOnOff(name3, settings, def3, errorRecorder);
        }

        /// <summary>
        /// Common settings for every kind of configuration. Each public builder runs them after the
        /// pass for its own kind.
        /// </summary>
        private static void BuildCommonSettings(Configuration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildGlobalConfiguration(cfg.GlobalConfig, settings, errorRecorder);
            BuildFarmConfigs(cfg, settings, errorRecorder);
            BuildDMZRoutingPolicy(cfg.DMZRoutingPolicy, settings, errorRecorder);
            BuildClientProxyPolicy(cfg, settings, errorRecorder);
            BuildDiagnosticLoggingConfiguration(cfg.DiagnosticLogging, settings, errorRecorder);
            BuildApplicationDeploymentConfiguration(cfg, settings, errorRecorder);
        }


        /// <summary>
        /// Reads the WI-level switches and the web session timeout, then builds each WI
        /// sub-configuration in turn. BuildDACSettings reuses this method unchanged.
        /// </summary>
        static void BuildWISettings(WIConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "AllowCustomizeSettings";
            const bool allowcust_def = true;
            cfg.AllowCustomizeSettings = ParseOnOff(name1, settings, allowcust_def, errorRecorder);

            const string name2 = "KioskMode";
            const bool kiosk_def = false;
            cfg.KioskMode = ParseOnOff(name2, settings, kiosk_def, errorRecorder);

            const string name3 = "EnablePassthroughURLs";
            const bool passthrough_def = false;
            cfg.EnablePassthroughURLs = ParseOnOff(name3, settings, passthrough_def, errorRecorder);

            //Session timeout, configured in minutes
            string temp_timeout = settings["WebSessionTimeout"];
            // WebSessionTimeout is given in minutes and stored in seconds. An absent key gives
            // 1200, and "30" gives 1800.
            const int timeout_default = 1200;
            const int timeout_baseunit = 60;
            const int timeout_code = 1;

            // The setter may reject the value with ArgumentException. In that case code 1 is
            // recorded and 1200 is stored directly.
            try
            {
                cfg.WebSessionTimeout = ParseInt(temp_timeout, "WebSessionTimeout", settings, timeout_default, timeout_baseunit, timeout_code, errorRecorder);
            }
            catch (ArgumentException)
            {
                errorRecorder.RecordWIParseError(timeout_code, "WebSessionTimeout", temp_timeout, settings.GetLineNumber("WebSessionTimeout"));
                cfg.WebSessionTimeout = timeout_default;
            };

            BuildClearTypeRemotingConfiguration(cfg.ClearTypeRemotingConfiguration, settings, errorRecorder);
            BuildBrandingConfiguration(cfg.BrandingConfiguration, settings, errorRecorder);
            BuildWIUIConfiguration(cfg.UIConfiguration, settings, errorRecorder);
            // Authentication is built after branding and the UI, and it runs the full common
            // authentication pass.
            BuildWIAuthenticationConfiguration(cfg.AuthenticationConfiguration, settings, errorRecorder);
            BuildWorkspaceControlConfiguration(cfg.WorkspaceControlConfiguration, settings, errorRecorder);
            BuildAccountSelfServiceConfiguration(cfg, settings, errorRecorder);
        }


        /// <summary>
        /// Fills a <see cref="DACConfiguration"/> object from Web Interface style parameters
        /// </summary>
        /// <param name="cfg">The <see cref="DACConfiguration"/> object to be updated.</param>
        /// <param name="settings">The Web Interface configuration settings</param>
        static void BuildDACSettings(DACConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            BuildWISettings(cfg, settings, errorRecorder);
        }


        static void BuildClearTypeRemotingConfiguration(ClearTypeRemotingConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "AllowFontSmoothing";
            const bool font_def = true;
            cfg.AllowFontSmoothing = ParseOnOff(name1, settings, font_def, errorRecorder);
        }

        /// <summary>
        /// Fills a <see cref="PNAConfiguration"/> object from Web Interface style parameters
        /// </summary>
        /// <param name="cfg">The <see cref="PNAConfiguration"/> object to be updated.</param>
        /// <param name="settings">The Web Interface configuration settings</param>
        static void BuildPNASettings(PNAConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Local config checks stay enabled unless DisablePNAgentLocalConfigCheck is On.
            const string name = "DisablePNAgentLocalConfigCheck";
            cfg.LocalConfigCheckDisabled = ParseOnOff(name, settings, false, errorRecorder);

            const string name2 = "PNAgentMaxRequestBytes";
            const int MAX_REQ_DEFAULT = 8360;
            // The maximum request size is stored as given, and is 8360 when absent.
            cfg.MaxRequestBytes = ParseInt(name2, settings, MAX_REQ_DEFAULT, errorRecorder);

            AuthenticationConfiguration authCfg = cfg.AuthenticationConfiguration;

            // PNA builds its authentication with the same three steps as WI, but without the
            // auto-login and AuthenticationPoint keys being read a second time.
            BuildCommonAuthConfig(authCfg, settings, errorRecorder);

            BuildChangePassword(authCfg, settings, errorRecorder);

            BuildEnabledAuthMethods(authCfg, settings, errorRecorder);

            const string name_filetype = "EnableFileTypeAssociation";
            const bool filetype_default = true;
            cfg.EnableFileTypeAssociation = ParseOnOff(name_filetype, settings, filetype_default, errorRecorder);

            const string name_changepw = "PNAChangePasswordMethod";
            const ChangePasswordMethod changePw_default = ChangePasswordMethod.DIRECT_ONLY;
            // The password change method accepts Direct-With-Fallback, Direct-Only or Proxy in any
            // case. Other words record code 11 and give Direct-Only.
            cfg.ChangePasswordMethod = ParseChangePasswordMethod(name_changepw, settings, changePw_default, errorRecorder);

            BuildClearTypeRemotingConfiguration(cfg.ClearTypeRemotingConfiguration, settings, errorRecorder);

        }

        //CHILD PARSING METHODS

        private static void BuildAddressTranslationMap(AddressTranslationMap atm, string key, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            // Reads key as pairs of source and target service addresses, each written as host,
            // host: or host:port, and replaces the map's rules. A pair is dropped if either side
            // fails to parse. An odd entry count records code 48, and the last entry is ignored.
            var newEntries = new ArrayList();
            var value = settings[key];
            // Every error for this map is reported at the key's own line.
            int pair_line_base = settings.GetLineNumber(key);

            if (value == null)
            {
                atm.Rules = newEntries;
                return;
            }
            value = value.Trim();

            var entries = value.Split(new Char[] { ',' });
            if (entries.Length % 2 != 0)
            {
                const int code1 = 48;
                errorRecorder.RecordWIParseError(code1, key, value, pair_line_base);
            }

            for (int i = 0; i <= entries.Length - 2; i += 2)
            {
                var source = ParseServiceAddress(entries[i], errorRecorder, key, pair_line_base);
                var target = ParseServiceAddress(entries[i + 1], errorRecorder, key, pair_line_base);
                if (source != null && target != null)
                {
                    newEntries.Add(atm.CreateRule(source, target));
                }
            }
            atm.Rules = newEntries;
        }

        /// <summary>
        /// Gateway settings: the address, empty when absent; the port, 443 by default; session
        /// reliability, on by default; two tickets, off by default. The ticket authority URLs
        /// follow, with their load balancing and bypass time.
        /// </summary>
        private static void BuildSGData(SGConnectionData sgData, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            sgData.GatewayAddress = TrimmedSetting("CSG_Server", "", settings);
            const string port_name = "CSG_ServerPort";
            const int port_default = 443;
            sgData.GatewayPort = ParseInt(port_name, settings, port_default, errorRecorder);

            const string key2 = "CSG_EnableSessionReliability";
            const bool relay_def = true;
            sgData.EnableGatewaySessionReliablility = ParseOnOff(key2, settings, relay_def, errorRecorder);

            const string key3 = "CSG_UseTwoTickets";
            const bool twotickets_def = false;
            sgData.EnableUseTwoTickets = ParseOnOff(key3, settings, twotickets_def, errorRecorder);


            STAGroup sta = sgData.TicketAuthorities;
            string keyPrefix = "CSG_STA_URL";

            ArrayList staURLs = new ArrayList();
            // Ticket authority URLs are read as CSG_STA_URL1, CSG_STA_URL2 and so on until the
            // first missing index, so the numbering must have no gaps. A present but blank value
            // is kept as an empty URL.
            for (int i = 1; ; i++)
            {
                string staValue = settings[keyPrefix + i];
                if (staValue == null) break;
                staURLs.Add(staValue.Trim());
            }
            sta.STAURLs = staURLs;

            const string key4 = "EnableSTALoadBalancing";
            const bool lb_def = false;
            sta.UseLoadBalancing = ParseOnOff(key4, settings, lb_def, errorRecorder);

            const string key5 = "BypassFailedSTADuration";
            var temp_duration = settings[key5];
            const int datum1 = 1;
            const int datum2 = 3600;
            const int datum3 = 60;
            // BypassFailedSTADuration is given in minutes and stored in seconds. An absent key
            // gives 3600, and "5" gives 300. Errors use code 1.
            sta.BypassDuration = ParseInt(temp_duration, key5, settings, datum2, datum3, datum1, errorRecorder);
        }


        /// <summary>
        /// Reads the Java client options. When JavaClientPackages is present, each package flag is
        /// set from whether its name appears, so any package not listed is switched off. When the
        /// key is absent, the package flags are left as they are.
        /// </summary>
        static void BuildJavaClient(JavaClient jc, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            const string name1 = "AllowCustomizeJavaClientPackages";
            const bool custpkg_def = false;
            jc.AllowCustomizeJavaPackages = ParseOnOff(name1, settings, custpkg_def, errorRecorder);

            //Package list (CSV)
            const string key2 = "JavaClientPackages";
            string value2 = settings[key2];
            if (value2 != null)
            {
                List<String> pkglist = new List<String>();
                foreach (string type in value2.Split(new Char[] { ',' }))
                {
                    // Names are compared upper-cased but stored in their canonical spelling, so
                    // the Contains checks below match exactly.
                    String temp_value = type.Trim().ToUpper();
                    if (EqualsInUpper(temp_value, "Audio"))
                    {
                        pkglist.Add("Audio");
                    }
                    else if (EqualsInUpper(temp_value, "ClientDriveMapping"))
                    {
                        pkglist.Add("ClientDriveMapping");
                    }
                    else if (EqualsInUpper(temp_value, "ClipBoard"))
                    {
                        pkglist.Add("ClipBoard");
                    }
                    else if (EqualsInUpper(temp_value, "ConfigUI"))
                    {
                        pkglist.Add("ConfigUI");
                    }
                    else if (EqualsInUpper(temp_value, "PrinterMapping"))
                    {
                        pkglist.Add("PrinterMapping");
                    }
                    else if (EqualsInUpper(temp_value, "SecureICA"))
                    {
                        pkglist.Add("SecureICA");
                    }
                    else if (EqualsInUpper(temp_value, "SSL"))
                    {
                        pkglist.Add("SSL");
                    }
                    else if (EqualsInUpper(temp_value, "ZeroLatency"))
                    {
                        pkglist.Add("ZeroLatency");
                    }
                    else
                    {
                        const int code1 = 8;
                        // An unknown package name records code 8 with the entry as written,
                        // untrimmed.
                        errorRecorder.RecordWIParseError(code1, key2, type, settings.GetLineNumber(key2));
                    }
                }
                jc.AudioPackageEnabled = pkglist.Contains("Audio");
                jc.ClientDriveMappingPackageEnabled = pkglist.Contains("ClientDriveMapping");
                jc.ClipboardPackageEnabled = pkglist.Contains("ClipBoard");
                jc.ConfigUIPackageEnabled = pkglist.Contains("ConfigUI");
                jc.PrinterMappingPackageEnabled = pkglist.Contains("PrinterMapping");
                jc.SecureICAPackageEnabled = pkglist.Contains("SecureICA");
                jc.SSLPackageEnabled = pkglist.Contains("SSL");
                jc.ZeroLatenceyPackageEnabled = pkglist.Contains("ZeroLatency");
            }
        }


        /// <summary>
        /// Reads the RADIUS server settings and the two-factor options, then enables at most one
        /// second factor from AdditionalExplicitAuthentication. The choices are SecurID, SafeWord,
        /// RADIUS (only with at least one accepted server) or a custom name. An absent or blank
        /// value disables two-factor.
        /// </summary>
        private static void BuildTwoFactor(AuthenticationConfiguration cfg, ConfigurationDataMap settings, ErrorRecorder errorRecorder)
        {
            RADIUSAuth radiusConfig = cfg.ExplicitNDS.RADIUS;

            const string key1 = "BypassFailedRadiusServerDuration";
            string temp_key1 = settings[key1];
            //Server bypass time calculation - converting from minutes to seconds
            const int datum1 = 1;//Error code
            const int datum2 = 3600; //Default value
            const int datum3 = 60; //Base unit = min

            // Minutes are converted to seconds as elsewhere: an absent key gives 3600, and "2"
            // gives 120.
            radiusConfig.FailedServerDuration = ParseInt(temp_key1, key1, settings, datum2, datum3, datum1, errorRecorder);

            const string key2 = "EnableRadiusServerLoadBalancing";
            const bool lb_def = false;
            radiusConfig.LoadBalancingEnabled = ParseOnOff(key2, settings, lb_def, errorRecorder);

            const string key3 = "RadiusRequestTimeout";
            const int timeout_def = 30;
            // The RADIUS request timeout is stored as given, and is 30 when absent.
            radiusConfig.RequestTimeout = ParseInt(key3, settings, timeout_def, errorRecorder);

            const string key4 = "RadiusServers";
            string temp_key4 = settings[key4];
            int count = 0;
            int mConfiguredNoOfRadiusServers = radiusConfig.MaximumNumberOfRadiusServers;
            if (temp_key4 != null)
            {
                ArrayList radiusConfigList = new ArrayList();
                int pair_line_base = settings.GetLineNumber(key4);
                foreach (string radius in temp_key4.Split(new Char[] { ',' }))
                {
                    // Once count exceeds the configured maximum, code 80 is recorded with the
                    // whole list and the remaining entries are ignored.
                    if (count > mConfiguredNoOfRadiusServers)
                    {
                        const int code2 = 80;
                        errorRecorder.RecordWIParseError(code2, key4, temp_key4.Trim(), pair_line_base);
                        break;
                    }
                    string radiusAddress;
                    // Each server starts with port 1812, which is kept when the entry gives no
                    // port.
                    int radiusPort = 1812;
                    const int code3 = 81;
                    ParseServiceAddress(radius.Trim(), out radiusAddress, ref radiusPort, errorRecorder, key4, pair_line_base);
                    // An entry with no host part gives a null address. It records code 81 and is
                    // skipped without being counted.
                    if (radiusAddress == null)
                    {
                        errorRecorder.RecordWIParseError(code3, key4, radius.Trim(), pair_line_base);
                    }
                    else
                    {
                        radiusConfigList.Add(radiusConfig.CreateServiceAddress(radiusAddress, radiusPort));
                        count++;
                    }
                }
                // Servers are replaced only when RadiusServers is present. Otherwise the existing
                // list stays.
                radiusConfig.Servers = radiusConfigList;
            }


            const string key5 = "TwoFactorPasswordIntegration";
            const bool twofactor_def = false;
            cfg.TwoFactorPasswordIntegration = ParseOnOff(key5, settings, twofactor_def, errorRecorder);


            const string key6 = "TwoFactorUseFullyQualifiedUserNames";
            const bool fqun_def = false;
            cfg.TwoFactorUseFullyQualifiedUserNames = ParseOnOff(key6, settings, fqun_def, errorRecorder);

            const string key7 = "AdditionalExplicitAuthentication";
            string temp_key7 = settings[key7];
            // The custom two-factor name is taken as given, untrimmed. A custom word in
            // AdditionalExplicitAuthentication below can overwrite it.
            if (settings.Contains("CustomAdditionalExplicitAuthenticationName"))
            {
                cfg.ExplicitNDS.CustomTwoFactor.Name = settings["CustomAdditionalExplicitAuthenticationName"];
            }
            if (temp_key7 == null)
            {
                cfg.DisableTwoFactor();
            }
            else
            {
                temp_key7 = temp_key7.Trim();
                string temp_key2_upper = temp_key7.ToUpper();
                ExplicitAuth explAuthConfig = cfg.ExplicitNDS;
                if (EqualsInUpper(temp_key2_upper, "SecurID"))
                {
                    explAuthConfig.SecurID.Enabled = true;
                }
                else if (EqualsInUpper(temp_key2_upper, "SafeWord"))
                {
                    explAuthConfig.SafeWord.Enabled = true;
                }
                else if (EqualsInUpper(temp_key2_upper, "RADIUS"))
                {
                    // RADIUS needs at least one accepted server. With none, it records code 82 and
                    // disables two-factor.
                    if (count == 0)
                    {
                        const int code3 = 82;
                        errorRecorder.RecordWIParseError(code3, key7, temp_key7, settings.GetLineNumber(key7));
                        cfg.DisableTwoFactor();
                        return;
                    }
                    explAuthConfig.RADIUS.Enabled = true;
                }
                else if (temp_key7.Length == 0)
                {
                    // A blank value disables two-factor, just like an absent key.
                    cfg.DisableTwoFactor();
                    return;
                }
                else
                {
                    // Any other word is used as the name of a custom second factor.
                    explAuthConfig.CustomTwoFactor.Name = temp_key7;
                    explAuthConfig.CustomTwoFactor.Enabled = true;
                }
            }
        }

        //FIELD TYPE PARSE METHODS

        static AddressMaskCondition ParseAddressMaskCondition(string str, string key, ConfigurationDataMap settings, int errorCode, ErrorRecorder errorRecorder)
        {
            // Parses "address/mask" into a condition, reading both parts with IPAddress.Parse. A
            // null or empty string, an empty part, or a part that fails to parse records errorCode
            // and returns null. A string with no slash after its first character returns null
            // without recording anything.
            if (str == null)
            {
                errorRecorder.RecordWIParseError(errorCode, key, "", settings.GetLineNumber(key));
                return null;
            }

            if (str.Length == 0)
            {
                errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
                return null;
            }

            AddressMaskCondition result;
            if (str.IndexOf('/') > 0)
            {
                // ip address and mask
                var additional_str = str.Split(new Char[] { '/' });
                // Only the first two slash-separated parts are used.
                additional_str[0] = additional_str[0].Trim();
                additional_str[1] = additional_str[1].Trim();
                if (additional_str[0].Length == 0 || additional_str[1].Length == 0)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
                    return null;
                }

                try
                {
                    IPAddress ip = IPAddress.Parse(additional_str[0]);
                    IPAddress mask = IPAddress.Parse(additional_str[1]);
                    result = new AddressMaskCondition(ip, mask);
                }
                catch (FormatException)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
                    result = null;
                }
            }
            else
            {
                return null;
            }
            return result;
        }

        static XMLServiceTransport ParseXMLServiceTransport(string str, string key, ConfigurationDataMap settings, XMLServiceTransport defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            // A null value records errorCode with an empty value and returns the default.
            if (str == null)
            {
                errorRecorder.RecordWIParseError(errorCode, key, "", settings.GetLineNumber(key));
                return defaultValue;
            }

            str = str.Trim();
            string temp_str = str.ToUpper();
            if (EqualsInUpper(temp_str, "HTTPS"))
            {
                return XMLServiceTransport.HTTPS;
            }
            else if (EqualsInUpper(temp_str, "HTTP"))
            {
                return XMLServiceTransport.HTTP;
            }
            else if (EqualsInUpper(temp_str, "SSL"))
            {
                // SSL selects the relay transport.
                return XMLServiceTransport.SSL_RELAY;
            }
            errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static MPSAddressingType ParseAddressResolutionType(string key, ConfigurationDataMap settings, MPSAddressingType defaultValue, ErrorRecorder errorRecorder)
        {
            // An absent key returns the default without recording anything. The four keywords
            // match in any case, and anything else records code 3.
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            string temp_str = str.Trim().ToUpper();

            if (EqualsInUpper(temp_str, "dns"))
            {
                return MPSAddressingType.DNS;
            }
            else if (EqualsInUpper(temp_str, "dns-port"))
            {
                return MPSAddressingType.DNS_PORT;
            }
            else if (EqualsInUpper(temp_str, "ipv4"))
            {
                return MPSAddressingType.IPv4;
            }
            else if (EqualsInUpper(temp_str, "ipv4-port"))
            {
                return MPSAddressingType.IPv4_PORT;
            }
            errorRecorder.RecordWIParseError(3, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static SSLConnectionMode ParseSSLConnectionMode(string key, ConfigurationDataMap settings, SSLConnectionMode defaultValue, ErrorRecorder errorRecorder)
        {
            // Follows the same pattern as address resolution and shares code 3 with it.
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            str = str.Trim();
            string temp_str = str.ToUpper();

            if (EqualsInUpper(temp_str, "SSL-AnyCiphers"))
            {
                return SSLConnectionMode.SSL_ANYCIPHERS;
            }
            else if (EqualsInUpper(temp_str, "TLS-GovCiphers"))
            {
                return SSLConnectionMode.TLS_GOVCIPHERS;
            }
            else if (EqualsInUpper(temp_str, "Detect-AnyCiphers"))
            {
                return SSLConnectionMode.DETECT_ANYCIPHERS;
            }
            errorRecorder.RecordWIParseError(3, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static MultiFarmAuthMode ParseMultiFarmAuthMode(string key, ConfigurationDataMap settings, MultiFarmAuthMode defaultValue, ErrorRecorder errorRecorder)
        {
            // All, Any or Primary in any case. Other words record code 20.
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            str = str.Trim();
            string temp_str = str.ToUpper();

            if (EqualsInUpper(temp_str, "All"))
            {
                return MultiFarmAuthMode.ALL;

            }
            else if (EqualsInUpper(temp_str, "Any"))
            {
                return MultiFarmAuthMode.ANY;
            }
            else if (EqualsInUpper(temp_str, "Primary"))
            {
                return MultiFarmAuthMode.PRIMARY;
            }
            errorRecorder.RecordWIParseError(20, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static KeyboardPassthroughOption ParseKeyboardPassthroughOption(string key, ConfigurationDataMap settings, KeyboardPassthroughOption defaultValue, ErrorRecorder errorRecorder)
        {
            // Local, Remote or FullScreenOnly in any case. Other words record code 5.
            String str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            string temp_str = str.Trim().ToUpper();

            if (EqualsInUpper(temp_str, "Local"))
            {
                return KeyboardPassthroughOption.LOCAL;
            }
            else if (EqualsInUpper(temp_str, "Remote"))
            {
                return KeyboardPassthroughOption.REMOTE;
            }
            else if (EqualsInUpper(temp_str, "FullScreenOnly"))
            {
                return KeyboardPassthroughOption.FULL_SCREEN_ONLY;
            }
            errorRecorder.RecordWIParseError(5, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static ReconnectOption ParseReconnectOption(string key, ConfigurationDataMap settings, ReconnectOption defaultValue, ErrorRecorder errorRecorder)
        {
            // None, Disconnected or DisconnectedAndActive in any case. Other words record code 15.
            String str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            str = str.Trim();
            string temp_str = str.ToUpper();

            if (EqualsInUpper(temp_str, "None"))
            {
                return ReconnectOption.NONE;
            }
            else if (EqualsInUpper(temp_str, "Disconnected"))
            {
                return ReconnectOption.DISCONNECTED;
            }
            else if (EqualsInUpper(temp_str, "DisconnectedAndActive"))
            {
                return ReconnectOption.DISCONNECTED_AND_ACTIVE;
            }
            errorRecorder.RecordWIParseError(15, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static ChangePasswordMethod ParseChangePasswordMethod(string key, ConfigurationDataMap settings, ChangePasswordMethod defaultValue, ErrorRecorder errorRecorder)
        {
            // Matched with EqualsIgnoreCase, which trims both sides. Code 11 is shared with
            // AllowUserPasswordChange.
            String str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            str = str.Trim();

            if (EqualsIgnoreCase(str, "Direct-With-Fallback"))
            {
                return ChangePasswordMethod.DIRECT_WITH_FALLBACK;
            }
            else if (EqualsIgnoreCase(str, "Direct-Only"))
            {
                return ChangePasswordMethod.DIRECT_ONLY;
            }
            else if (EqualsIgnoreCase(str, "Proxy"))
            {
                return ChangePasswordMethod.PROXY;
            }
            errorRecorder.RecordWIParseError(11, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static AllowChangePassword ParseAllowChangePassword(string key, ConfigurationDataMap settings, AllowChangePassword defaultValue, ErrorRecorder errorRecorder)
        {
            // Always, Expired-Only or Never in any case. Other words record code 11 and return the
            // default.
            String str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            str = str.Trim();

            if (EqualsIgnoreCase(str, "Always"))
            {
                return AllowChangePassword.ALWAYS;
            }
            else if (EqualsIgnoreCase(str, "Expired-Only"))
            {
                return AllowChangePassword.EXPIRED_ONLY;
            }
            else if (EqualsIgnoreCase(str, "Never"))
            {
                return AllowChangePassword.NEVER;
            }
            errorRecorder.RecordWIParseError(11, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        /// <summary>
        /// Builds a proxy spec from host, host: or host:port. "proxy:8080" gives host proxy and
        /// port 8080, and "proxy:" gives host proxy with no port. ":8080", an empty string, and a
        /// port that is not a positive number each record code 68 and return null.
        /// </summary>
        static ProxySpecification BuildProxySpecification(ClientProxyPolicy cpp, ProxyType proxyType, string addressStr, ErrorRecorder errorRecorder, string key, int line)
        {
            ProxySpecification proxy_tmp = null;
            const int code = 68;

            if (addressStr == null)
            {
                errorRecorder.RecordWIParseError(code, key, "", line);
                return null;
            }
            addressStr = addressStr.Trim();
            if (addressStr.Length == 0)
            {
                errorRecorder.RecordWIParseError(code, key, addressStr, line);
                return null;
            }

            int n = addressStr.IndexOf(':');
            if (n < 0)
            {
                // With no colon, the spec is built without a port.
                proxy_tmp = cpp.CreateProxySpecification(proxyType, addressStr);
            }
            else
            {
                if (addressStr.StartsWith(":"))
                {
                    errorRecorder.RecordWIParseError(code, key, addressStr, line);
                }
                else if (addressStr.EndsWith(":"))
                {
                    proxy_tmp = cpp.CreateProxySpecification(proxyType, addressStr.Substring(0, addressStr.Length - 1));
                }
                else
                {
                    int port2;
                    bool parse_ok = ParsePort(addressStr.Substring(n + 1), out port2, errorRecorder, code, key, line);
                    if (parse_ok)
                    {
                        proxy_tmp = cpp.CreateProxySpecification(proxyType, addressStr.Substring(0, n), port2);
                    }
                }
            }
            return proxy_tmp;
        }

        /// <summary>
        /// Splits host, host: or host:port. When the string gives no port, port is left as the
        /// caller set it. Returns false for a null or empty string or a port that fails to parse,
        /// each recorded as code 12. A leading colon leaves host null, which the RADIUS builder
        /// treats as an entry with no host.
        /// </summary>
        static bool ParseServiceAddress(string str, out string host, ref int port, ErrorRecorder errorRecorder, string key, int line)
        {
            host = "";
            if (str == null)
            {
                errorRecorder.RecordWIParseError(12, key, "", line);
                return false;
            }
            str = str.Trim();

            if (str.Length == 0)
            {
                errorRecorder.RecordWIParseError(12, key, str, line);
                return false;
            }

            if (str.IndexOf(':') < 0)
            {
                host = str;
            }
            else
            {
                if (str.StartsWith(":"))
                {
                    host = null;
                    if (!ParsePort(str, out port, errorRecorder, 12, key, line))
                    {
                        return false;
                    }
                }
                else if (str.EndsWith(":"))
                {
                    host = str.Substring(0, str.Length - 1);
                }
                else
                {
                    string[] temp_array = str.Split(new Char[] { ':' });

                    host = temp_array[0].Trim();
                    if (!ParsePort(temp_array[1], out port, errorRecorder, 12, key, line))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        static ServiceAddress ParseServiceAddress(string str, ErrorRecorder errorRecorder, string key, int line)
        {
            string host;
            // port starts at 0, so a bare host produces a ServiceAddress with port 0. Any parse
            // failure returns null, so the caller can drop the pair.
            int port = 0;

            bool parse_ok = ParseServiceAddress(str, out host, ref port, errorRecorder, key, line);
            if (!parse_ok)
            {
                return null;
            }
            else
            {
                return new ServiceAddress(host, port);
            }

        }

        /// <summary>
        /// Returns the canonical spelling of Auto, Quiet or Off, so callers can compare the result
        /// exactly.
        /// </summary>
        static String ParseInstallCaption(string key, ConfigurationDataMap settings, string defaultValue, ErrorRecorder errorRecorder)
        {
            String str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            string temp_str = str.Trim().ToUpper();

            if (EqualsInUpper(temp_str, "Auto"))
            {
                return "Auto";
            }
            else if (EqualsInUpper(temp_str, "Quiet"))
            {
                return "Quiet";
            }
            else if (EqualsInUpper(temp_str, "Off"))
            {
                return "Off";
            }
            errorRecorder.RecordWIParseError(21, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }



        /// <summary>
        /// On, Off or Auto in any case. Other words record code 6.
        /// </summary>
        static TriState ParseTriState(string key, ConfigurationDataMap settings, TriState defaultValue, ErrorRecorder errorRecorder)
        {
            string str = settings[key];
            if (str == null)
            {
                return defaultValue;
            }
            string temp_str = str.Trim().ToUpper();

            if (EqualsInUpper(temp_str, "On"))
            {
                return TriState.ON;
            }
            else if (EqualsInUpper(temp_str, "Off"))
            {
                return TriState.OFF;
            }
            else if (EqualsInUpper(temp_str, "Auto"))
            {
                return TriState.AUTO;
            }
            errorRecorder.RecordWIParseError(6, key, str, settings.GetLineNumber(key));
            return defaultValue;
        }

        static bool ParseOnOff(string key, ConfigurationDataMap settings, bool defaultValue, ErrorRecorder errorRecorder)
        {
            // Key-based form: reads the value itself and reports unknown words with code 2.
            return ParseOnOff(settings[key], key, settings, defaultValue, 2, errorRecorder);
        }

        static bool ParseOnOff(string setting, string key, ConfigurationDataMap settings, bool defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            // An absent value gives the default without recording anything. Otherwise only On and
            // Off, in any case, are accepted. Any other text records errorCode and gives the
            // default. The value is not trimmed here, so " On" is not accepted.
            if (setting == null)
            {
                return defaultValue;
            }
            string str = setting.ToUpper();
            if (EqualsInUpper(str, "On"))
            {
                return true;
            }
            if (EqualsInUpper(str, "Off"))
            {
                return false;
            }
            errorRecorder.RecordWIParseError(errorCode, key, setting, settings.GetLineNumber(key));
            return defaultValue;
        }


        static int ParseInt(string key, ConfigurationDataMap settings, int defaultValue, ErrorRecorder errorRecorder)
        {
            // Code 1 is the default error code for integer keys.
            return ParseInt(settings[key], key, settings, defaultValue, 1, errorRecorder);
        }


        static int ParseInt(string key, ConfigurationDataMap settings, int defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            return ParseInt(settings[key], key, settings, defaultValue, errorCode, errorRecorder);
        }

        static int ParseInt(string str, string key, ConfigurationDataMap settings, int defaultValue, int errorCode, ErrorRecorder errorRecorder)
        {
            // Accepts anything Int32.Parse accepts after trimming, negatives included. A null
            // value gives the default without recording anything. A format or overflow failure
            // records errorCode with the key's stored value and returns the default.
            int port = defaultValue;
            if (str != null)
            {
                try
                {
                    port = Int32.Parse(str.Trim());
                }
                catch (Exception)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, settings[key], settings.GetLineNumber(key));
                }
            }
            return port;
        }

        static int ParseInt(string str, string key, ConfigurationDataMap settings, int defaultValue, int baseUnit, int errorCode, ErrorRecorder errorRecorder)
        {
            // The value is given in baseUnit-sized units and returned multiplied out. The default
            // is divided first, so a fallback multiplied back equals defaultValue when it is a
            // multiple of baseUnit. A value above Int32.MaxValue / baseUnit would overflow when
            // multiplied, so it records errorCode and returns defaultValue. Example with baseUnit
            // 60: "20" gives 1200.
            int defaultPortion = defaultValue / baseUnit;
            int maxPortion = Int32.MaxValue / baseUnit;
            int val = ParseInt(str, key, settings, defaultPortion, errorCode, errorRecorder);
            if (val > maxPortion)
            {
                errorRecorder.RecordWIParseError(errorCode, key, str, settings.GetLineNumber(key));
                return defaultValue;
            }
            return val * baseUnit;
        }

        static bool ParsePort(string str, out int port, ErrorRecorder errorRecorder, int errorCode, string key, int line)
        {
            // Succeeds only for a positive integer. port is 0 after a format failure and holds the
            // rejected value when that value is not positive, so callers must check the returned
            // flag before using the port.
            port = 0;
            bool success = false;
            if (str != null)
            {
                try
                {
                    port = Int32.Parse(str.Trim());
                    if (port <= 0)
                    {
                        errorRecorder.RecordWIParseError(errorCode, key, str, line);
                    }
                    else
                    {
                        success = true;
                    }
                }
                catch (Exception)
                {
                    errorRecorder.RecordWIParseError(errorCode, key, str, line);
                }
            }
            return success;
        }

        static ViewStyleType ParseViewStyleType(string viewStyle)
        {
            // Unknown words fall back to Icons without recording an error. viewStyle is trimmed
            // directly, so it must not be null.
            String temp_viewstyle = viewStyle.Trim().ToUpper();
            ViewStyleType vs_default = ViewStyleType.ICONS;
            if (EqualsInUpper(temp_viewstyle, "Icons"))
            {
                vs_default = ViewStyleType.ICONS;
            }
            else if (EqualsInUpper(temp_viewstyle, "Details"))
            {
                vs_default = ViewStyleType.DETAILS;
            }
            else if (EqualsInUpper(temp_viewstyle, "List"))
            {
                vs_default = ViewStyleType.LIST;
            }
            else if (EqualsInUpper(temp_viewstyle, "Tree"))
            {
                vs_default = ViewStyleType.TREE;
            }
            else if (EqualsInUpper(temp_viewstyle, "Groups"))
            {
                vs_default = ViewStyleType.GROUPS;
            }
            return vs_default;
        }


        static JavaFallbackMode ParseJavaFallbackMode(string key, ConfigurationDataMap settings, JavaFallbackMode defaultValue, ErrorRecorder errorRecorder)
        {
            JavaFallbackMode mode = defaultValue;
            // The trimmed value is used only to test whether the key is present and for the error
            // report. Enum.Parse receives the stored setting and ignores case. Any exception
            // records code 23 and keeps the default.
            string directive = TrimmedSetting(key, settings);
            if (directive != null)
            {
                try
                {
                    mode = (JavaFallbackMode)Enum.Parse(typeof(JavaFallbackMode), settings[key], true);
                }
                catch
                {
                    errorRecorder.RecordWIParseError(23, key, directive, settings.GetLineNumber(key));
                }
            }
            return mode;
        }
        static LayoutMode ParseLayoutMode(string layoutMode)
        {
            // Only Advanced changes the result. Every other value gives Simple.
            string temp_layout = layoutMode.Trim().ToUpper();
            LayoutMode layout_default = Obrotro.WI.ConfigModel.UI.LayoutMode.Simple;
            if (EqualsInUpper(temp_layout, "Advanced"))
            {
                layout_default = LayoutMode.Advanced;
            }
            return layout_default;
        }

        static AGAuthenticationMethod ParseAGAuthMethod(string setting)
        {
            // A null or empty value gives Explicit. Enum.Parse ignores case, and a name it rejects
            // also gives Explicit without recording an error.
            if (String.IsNullOrEmpty(setting))
            {
                return AGAuthenticationMethod.Explicit;
            }

            try
            {
                return (AGAuthenticationMethod)Enum.Parse(typeof(AGAuthenticationMethod), setting, true);
            }
            catch (ArgumentException)
            {
                return AGAuthenticationMethod.Explicit;
            }
        }

        static bool tryParseAppTabConfig(ConfigurationDataMap settings, out IList<StandardTab> tabList)
        {
            // Reads AppTab1 to AppTab3, skipping absent or empty ones. It reports success only for
            // AllResources on its own, or for Applications, Desktops and Content in any order. The
            // list is returned through tabList even when the check fails.
            tabList = new List<StandardTab>();
            for (int index = 1; index <= 3; index++)
            {
                string key = "AppTab" + index;
                String value = settings[key];
                if (!String.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    StandardTab temp = UIParseUtils.confKeyToStandardTab(value);
                    tabList.Add(temp);
                }
            }
            bool result = false;
            if (tabList.Count == 1 && tabList[0] == StandardTab.AllResources)
            {
                result = true;
            }
            else if (tabList.Count == 3 && tabList.Contains(StandardTab.Applications) && tabList.Contains(StandardTab.Desktops) && tabList.Contains(StandardTab.Content))
            {
                result = true;
            }
            return result;
        }

        static String TrimmedSetting(String name, ConfigurationDataMap settings)
        {
            // Returns null for an absent key, otherwise the trimmed value.
            String result = settings[name];
            if (result != null)
            {
                result = result.Trim();
            }
            return result;
        }

        static String TrimmedSetting(String name, String defaultValue, ConfigurationDataMap settings)
        {
            // The default is returned only for an absent key, and it is not trimmed. A present but
            // blank value trims to an empty string.
            String result = settings[name];
            if (result == null)
            {
                result = defaultValue;
            }
            else
            {
                result = result.Trim();
            }
            return result;
        }


        private static bool EqualsIgnoreCase(string a, string b)
        {
            // Trims both sides and compares without regard to case. a must not be null.
            return (String.Compare(a.Trim(), b.Trim(), true) == 0);
        }

        private static bool EqualsInUpper(string a, string b)
        {
            // a must already be upper-cased by the caller; only b is converted.
            // EqualsInUpper("DNS-PORT", "dns-port") is true, but EqualsInUpper("Dns", "dns") is
            // false.
            return a.Equals(b.ToUpper());
        }

        private class CSVMap
        {
            /// <summary>
            /// A StringDictionary compares keys without regard to case and stores them in lower
            /// case, so Keys returns lower-cased words.
            /// </summary>
            private StringDictionary dictionary = new StringDictionary();
            /// <summary>
            /// Builds the keyword map from a comma separated list
            /// </summary>
            /// <param name="csvList">CSV string with keywords</param>
            public CSVMap(string csvList)
            {
                // Items are trimmed and duplicates are dropped. A null list gives an empty map.
                if (csvList != null)
                {
                    string[] list = csvList.Split(new Char[] { ',' });
                    foreach (string item in list)
                    {
                        string key = item.Trim();
                        if (!dictionary.ContainsKey(key))
                        {
                            dictionary.Add(key, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Reports whether the word was present and removes it, so a second Remove of the same
            /// word returns false.
            /// </summary>
            public bool Remove(string key)
            {
                bool result = dictionary.ContainsKey(key);
                dictionary.Remove(key);
                return result;
            }

            /// <summary>
            /// After the Remove calls, this holds only the words that no caller asked for.
            /// </summary>
            public ICollection Keys
            {
                get
                {
                    return dictionary.Keys;
                }
            }
        }
  }
}
