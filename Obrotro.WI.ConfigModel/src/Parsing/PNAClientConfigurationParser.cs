/*
 * Fills a PNAClientConfiguration object from the XML settings document it carries, and sends every
 * value it cannot parse to an error recorder before falling back to a default for that setting.
 * The public entry point passes the configuration, its Settings document and the configuration
 * itself, used as the ErrorRecorder, to a private driver. The driver calls one Build method per
 * settings area in a fixed order. Each Build method looks up nodes, values and attributes through
 * the document, converts them with the shared ParseBool, ParseDIOption and
 * ParseSmartcardRemovalOption helpers, and writes the results into sub-objects of the
 * configuration. A missing element usually selects a hard-coded default without an error, while a
 * present but invalid value records an error and then takes the same default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Session;
using Obrotro.WI.ConfigModel.PNAClient.UI;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.UI;
  
namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// This class encapsulates the logic of builing a PNAClientConfiguration
    /// object based on a PNAClientConfigurationDocument.
    /// </summary>
    public sealed class PNAClientConfigurationParser
    {
        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being created;
        /// callers use only BuildPNAClientConfiguration.
        /// </summary>
        private PNAClientConfigurationParser()
        {
        }
        
        /// <summary>
        /// Build the settings in a PNAClientConfiguration object based
        /// on the current PNAClientConfigurationDocument.
        /// </summary>
        /// <param name="config">the PNAClientConfiguration object to be populated.</param>
        public static void BuildPNAClientConfiguration(PNAClientConfiguration config)
        {
            // The configuration object is itself assigned to the ErrorRecorder, so every parse
            // error found by the Build methods is recorded on the same object that is being
            // populated.
            ErrorRecorder errorRecorder = config;
            // The document is taken from the configuration, so Settings must be attached before
            // this call: every Build method dereferences it, and a null document ends in a
            // NullReferenceException at the first lookup.
            PNAClientConfigurationDocument settings = config.Settings;
            BuildPNAClientConfiguration(config, settings, errorRecorder);
        }
        
        /// <summary>
        /// Given a PNAClientConfigurationDocument, it builds the corresponding 
        /// settings in the PNAClientConfiguration object.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="settings"></param>
        /// <param name="errorRecorder"></param>
        private static void BuildPNAClientConfiguration(
            PNAClientConfiguration config,
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            // UseHTTPS is set to false on every build. No element of the document is read for it
            // here, so a rebuild discards any earlier value.
            config.UseHTTPS = false;

            // Each call below reads its own elements from the shared document and writes into its
            // own sub-object of config. The only coupling between them is through whatever objects
            // those sub-objects share.
            BuildLogonSettings(config.LogonConfig, settings, errorRecorder);
            BuildShortcutDisplaySettings(config.ShortcutDisplayConfig,
                                         settings, errorRecorder);
            BuildDISettings(config.DIConfig, settings, errorRecorder);
            BuildSessionSettings(config.SessionConfig, settings, errorRecorder);
            BuildConfigSourceSettings(config.ConfigSource, settings, errorRecorder);
            BuildRequestSettings(config.RequestConfig, settings, errorRecorder);
            BuildReconnectSettings(config.ReconnectConfig, settings, errorRecorder);
            BuildShortcutRemovalSettings(config.ShortcutRemovalConfig,
                                         settings, errorRecorder);
            // BuildUISettings runs after the logon, shortcut display, config source and reconnect
            // builders. Where the objects it reaches through UIConfig are the ones those builders
            // filled, its forced Modifiable and ForceDefault values are the last writes. If it ran
            // first, the per-element attributes parsed later would override them.
            BuildUISettings(config.UIConfig, settings, errorRecorder);
            BuildFailover(config.FailoverConfig, settings, errorRecorder);
            BuildChangePasswordSettings(config.ChangePassword, settings, errorRecorder);
            // The change-password request URL goes into RequestConfig.ChangePassword. It is built
            // separately from BuildRequestSettings, which fills only the enumeration, resource and
            // reconnect targets.
            BuildChangePasswordRequestSettings(config.RequestConfig.ChangePassword, settings,
                errorRecorder);
        }

        /// <summary>
        /// Reads two elements and maps each to an enum through exact string comparison. A missing
        /// element and an unrecognised value are handled the same way: the method records an error
        /// and uses the first option of each enum.
        /// </summary>
        private static void BuildChangePasswordSettings(ChangePassword config, 
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode changePasswordNode = settings.GetSingleNode(PNAClientKeys.ALLOW_CHANGE_PASSWORD_ELEMENT);
            XmlNode changePwNode = settings.GetSingleNode(PNAClientKeys.CHANGE_PASSWORD_METHOD_ELEMENT);

            // The value starts as an empty string so that a missing element falls through to the
            // final else branch. An absent ALLOW_CHANGE_PASSWORD_ELEMENT therefore records a parse
            // error with an empty value and leaves the policy at NEVER.
            string s = "";
            if (changePasswordNode != null)
            {
                s = settings.GetValue(changePasswordNode);

            }
            // String == is an ordinal, case-sensitive comparison. For example, "always" or "
            // Always" matches none of the three literals and ends with NEVER plus a recorded
            // error.
            if (s == "Never")
            {
                config.AllowChangePassword = AllowChangePassword.NEVER;
            }
            else if (s == "Expired-Only")
            {
                config.AllowChangePassword = AllowChangePassword.EXPIRED_ONLY;
            }
            else if (s == "Always")
            {
                config.AllowChangePassword = AllowChangePassword.ALWAYS;
            }
            else
            {
                // This branch covers both a missing element and an unknown value. It sets NEVER
                // and records the element key together with the offending string, which may be
                // empty.
                config.AllowChangePassword = AllowChangePassword.NEVER;
                errorRecorder.RecordPNAClientParseError(0,
                    PNAClientKeys.ALLOW_CHANGE_PASSWORD_ELEMENT, s);
            }

            // The method element follows the same pattern: an empty start value, exact matches for
            // the three accepted strings, and DIRECT_ONLY with a recorded error for anything else,
            // including a missing element.
            string s1 = "";
            if (changePwNode != null)
            {
                s1 = settings.GetValue(changePwNode);
            }
            if (s1 == "Direct-Only")
            {
                config.ChangePasswordMethod = ChangePasswordMethod.DIRECT_ONLY;
            }
            else if (s1 == "Proxy")
            {
                config.ChangePasswordMethod = ChangePasswordMethod.PROXY;
            }
            else if (s1 == "Direct-With-Fallback")
            {
                config.ChangePasswordMethod = ChangePasswordMethod.DIRECT_WITH_FALLBACK;
            }
            else
            {
                config.ChangePasswordMethod = ChangePasswordMethod.DIRECT_ONLY;
                errorRecorder.RecordPNAClientParseError(0,
                    PNAClientKeys.CHANGE_PASSWORD_METHOD_ELEMENT, s1);
            }
        }
 
        /// <summary>
        /// Fills the Logon object in two ways. Without the logon element it writes a fixed set of
        /// defaults and records nothing. With the element it parses each setting, filters the
        /// listed logon methods, picks the default method from the first valid one, and then
        /// enables exactly the listed methods.
        /// </summary>
        private static void BuildLogonSettings(Logon config, 
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            string logonElement = PNAClientKeys.LOGON_ELEMENT;
            XmlNode logonNode = settings.GetSingleNode(logonElement);

            if (logonNode == null)
            {
                // With no logon element only the fields below are written. The logon is
                // modifiable, NDS, password saving and Kerberos enforcement are off, the smartcard
                // prompt neither captures the PIN nor logs on automatically, and prompt is the
                // default method. The Enabled flags, SingleSignOn.SupportNDS and the other
                // DefaultMethod flags are not touched, so they keep whatever values the objects
                // already held.
                config.Modifiable = true;
                config.Prompt.SupportNDS = false;
                config.Prompt.NDSDefaultTree = "";
                config.Prompt.EnableSavePassword = false;
                config.SingleSignOn.EnforceKerberos = false;

                //sub-element settings
                SmartcardPromptLogon spl = config.SmartcardPrompt;
                spl.CaptureSmartcardPin = false;
                spl.EnableAutoLogon = false;
                spl.OnRemove = SmartcardRemovalOptions.LOGOFF;

                //defaults
                config.Prompt.DefaultMethod = true;
            }
            else
            {
                string modifiableAttributeName = "modifiable";
                // Modifiable comes from an attribute on the logon element itself. An absent
                // attribute yields true silently, and an invalid one yields true with an error
                // that names both the element and the attribute.
                string modifiableString
                    = settings.GetAttributeValue(logonNode, modifiableAttributeName);
                config.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder,
                                logonElement, modifiableAttributeName);

                string supportNDSElement = PNAClientKeys.SUPPORT_NDS_ELEMENT;
                string supportNDSString = settings.GetValue(supportNDSElement);
                // The same NDS string is parsed twice: once for the prompt method and again for
                // single sign-on. Both get the same result, and an invalid value records two
                // identical errors.
                bool supportNDS
                    = ParseBool(supportNDSString, false, errorRecorder,
                                supportNDSElement);
                config.Prompt.SupportNDS = supportNDS;
                // The prompt and single sign-on methods read the same tree element. GetValue can
                // return null here, which is why both trees are checked for null further down.
                config.Prompt.NDSDefaultTree
                    = settings.GetValue(PNAClientKeys.NDS_TREE_ELEMENT);

                config.SingleSignOn.SupportNDS
                    = ParseBool(supportNDSString, false, errorRecorder,
                                supportNDSElement);
                config.SingleSignOn.NDSDefaultTree
                    = settings.GetValue(PNAClientKeys.NDS_TREE_ELEMENT);

                string savePasswordElement = PNAClientKeys.SAVE_PASSWORD_ELEMENT;
                string savePasswordZing = settings.GetValue(savePasswordElement);
                // Password saving defaults to false when the element is missing or its value is
                // invalid.
                config.Prompt.EnableSavePassword = ParseBool(savePasswordZing, false, errorRecorder, savePasswordElement);

                // The two null checks ensure that, in this branch, both NDSDefaultTree values are
                // non-null strings even when the tree element is missing.
                if (config.Prompt.NDSDefaultTree == null)
                {
                    config.Prompt.NDSDefaultTree = "";
                }
                if (config.SingleSignOn.NDSDefaultTree == null)
                {
                    config.SingleSignOn.NDSDefaultTree = "";
                }

                string enforceKerberosElement = PNAClientKeys.ENFORCE_KERBEROS_ELEMENT;
                string enforceKerberosString
                    = settings.GetValue(enforceKerberosElement);
                // Kerberos enforcement defaults to false, so it is enforced only when the element
                // holds the true string.
                config.SingleSignOn.EnforceKerberos
                    = ParseBool(enforceKerberosString, false, errorRecorder,
                                enforceKerberosElement);


                //sub-element settings
                SmartcardPromptLogon spl = config.SmartcardPrompt;
                string captureSCPinElement = PNAClientKeys.CAPTURE_SC_PIN_ELEMENT;
                String captureSCPinString = settings.GetValue(captureSCPinElement);
                // PIN capture is read from a plain element value and defaults to false.
                spl.CaptureSmartcardPin
                    = ParseBool(captureSCPinString, false, errorRecorder,
                                captureSCPinElement);

                String autoLogonElement = PNAClientKeys.SC_PROMPT_AUTOLOGON_ELEMENT;
                XmlNode autoLogonNode = settings.GetSingleNode(autoLogonElement);
                // Without the auto-logon element both smartcard settings take their defaults,
                // false and LOGOFF, and no error is recorded.
                if (autoLogonNode == null)
                {
                    spl.EnableAutoLogon = false;
                    spl.OnRemove = SmartcardRemovalOptions.LOGOFF;
                }
                else
                {
                    String autoLogonString = settings.GetValue(autoLogonNode);
                    spl.EnableAutoLogon = ParseBool(autoLogonString, false,
                                                    errorRecorder, autoLogonElement);

                    String attribute = "onremove";
                    // The removal action is an attribute on the auto-logon element.
                    // ParseSmartcardRemovalOption maps a missing attribute to LOGOFF silently and
                    // an unknown value to LOGOFF with an error.
                    String onremovalString
                        = settings.GetAttributeValue(autoLogonNode, attribute);
                    spl.OnRemove
                        = ParseSmartcardRemovalOption(onremovalString, errorRecorder,
                                                      autoLogonElement, attribute);
                }

                String[] logonMethodStrings
                    = settings.GetValues(PNAClientKeys.LOGON_METHOD_ELEMENT);

                List<string> badValues;
                // FilterStrings keeps, in document order, the names that match an entry of
                // LOGON_METHOD_VALUES case-insensitively, and returns the rest through badValues.
                // The array is replaced, so the code below sees only accepted names.
                logonMethodStrings
                    = FilterStrings(logonMethodStrings,
                                    PNAClientKeys.LOGON_METHOD_VALUES, out badValues);

                if (badValues.Count > 0)
                {
                    // Each rejected name is logged separately under the logon method element with
                    // the INVALID_UI_OPTIONS number.
                    int errorNum = (int)ConfigParseErrors.INVALID_UI_OPTIONS;
                    LogErrors(errorRecorder, errorNum, 
                              PNAClientKeys.LOGON_METHOD_ELEMENT, badValues);
                }

                // Example: if every listed name was rejected, or none was listed, the list is
                // empty. Each bad name has already been logged, NO_LOGON_METHODS is now recorded,
                // single sign-on becomes the default, and EnableLogonMethods below then disables
                // all five methods, including single sign-on.
                if (logonMethodStrings.Length == 0)
                {
                    // default settings
                    int errorNum = (int)ConfigParseErrors.NO_LOGON_METHODS;
                    errorRecorder.RecordPNAClientParseError(errorNum, 
                        PNAClientKeys.LOGON_METHOD_ELEMENT, "");
                    config.SingleSignOn.DefaultMethod = true;
                }
                else if (!SetDefaultLogonMethod(config, logonMethodStrings[0]))
                {
                    // The first accepted name picks the default method. If the filter accepts it
                    // but SetDefaultLogonMethod recognises none of its six constants, single
                    // sign-on becomes the default. No path here clears DefaultMethod on the other
                    // methods.
                    config.SingleSignOn.DefaultMethod = true;
                }

                // This runs after the default has been chosen, so when both the single sign-on and
                // NT single sign-on names are listed, the CredentialType comes from whichever
                // appears last. Example: for the list [LOGON_METHOD_NTSSON, LOGON_METHOD_SSON],
                // the default step sets NT, then this loop sets NT and then DEFAULT, so the final
                // type is DEFAULT.
                EnableLogonMethods(config, logonMethodStrings, 
                                   errorRecorder, PNAClientKeys.LOGON_METHOD_ELEMENT);
            }
        }


        /// <summary>
        /// Maps one method name, ignoring case, to the DefaultMethod flag of its method and returns
        /// whether it matched. The plain and NT single sign-on names share the SingleSignOn object
        /// and differ only in the CredentialType they set.
        /// </summary>
        private static bool SetDefaultLogonMethod(Logon config, string defaultMethod)
        {
            bool found = false;
            if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_ANONYMOUS))
            {
                config.Anonymous.DefaultMethod = true;
                found = true;
            }
            else if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_PROMPT))
            {
                config.Prompt.DefaultMethod = true;
                found = true;
            }
            else if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_SSON))
            {
                config.SingleSignOn.DefaultMethod = true;
                config.SingleSignOn.CredentialType
                    = SSOnCredentialType.DEFAULT;
                found = true;
            }
            else if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_NTSSON))
            {
                config.SingleSignOn.DefaultMethod = true;
                config.SingleSignOn.CredentialType
                    = SSOnCredentialType.NT;
                found = true;
            }
            else if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_SCPROMPT))
            {
                config.SmartcardPrompt.DefaultMethod = true;
                found = true;
            }
            else if (EqualIgnoreCase(defaultMethod, PNAClientKeys.LOGON_METHOD_SCSSON))
            {
                config.SmartcardSingleSignOn.DefaultMethod = true;
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Clears all five Enabled flags and then sets the flag of each listed method. A method
        /// missing from the list therefore ends disabled, an empty list disables everything, and
        /// duplicates have no extra effect.
        /// </summary>
        private static void EnableLogonMethods(Logon config, 
            string[] enabledMethods, ErrorRecorder errorRecorder, string element)
        {
            config.Anonymous.Enabled = false;
            config.Prompt.Enabled = false;
            config.SingleSignOn.Enabled = false;
            config.SmartcardPrompt.Enabled = false;
            config.SmartcardSingleSignOn.Enabled = false;

            // A name that matches none of the six constants is skipped here with no error. Only
            // names outside LOGON_METHOD_VALUES were reported, by FilterStrings.
            foreach (string s in enabledMethods)
            {
                if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_ANONYMOUS))
                {
                    config.Anonymous.Enabled = true;
                }
                else if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_PROMPT))
                {
                    config.Prompt.Enabled = true;
                }
                else if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_SSON))
                {
                    config.SingleSignOn.Enabled = true;
                    config.SingleSignOn.CredentialType
                        = SSOnCredentialType.DEFAULT;
                }
                else if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_NTSSON))
                {
                    config.SingleSignOn.Enabled = true;
                    config.SingleSignOn.CredentialType
                        = SSOnCredentialType.NT;
                }
                else if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_SCPROMPT))
                {
                    config.SmartcardPrompt.Enabled = true;
                }
                else if (EqualIgnoreCase(s, PNAClientKeys.LOGON_METHOD_SCSSON))
                {
                    config.SmartcardSingleSignOn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads four tab-visibility flags and, for each hidden tab, locks the related settings.
        /// Each lock turns Modifiable off and, where it exists, turns ForceDefault on. Visible tabs
        /// leave the settings exactly as the earlier builders left them.
        /// </summary>
        private static void BuildUISettings(UserInterface config,
                                            PNAClientConfigurationDocument settings,
                                            ErrorRecorder errorRecorder)
        {
            string uiServerSettings = PNAClientKeys.SERVER_SETTINGS_TAB;
            string uiShortcutDisplaySettings = PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_TAB;
            string uiReconnectSettings = PNAClientKeys.RECONNECT_SETTINGS_TAB;
            string uiRefreshSettings = PNAClientKeys.REFRESH_SETTINGS_TAB;

            // The server settings, shortcut display and reconnect tabs default to visible. The
            // refresh tab defaults to hidden, so its locks apply unless the element is present and
            // parses as true.
            bool serverSettingsVisible = ParseBool(settings.GetValue(uiServerSettings),
                                                   true, errorRecorder, uiServerSettings);
            bool shortcutDisplaySettingsVisible = ParseBool(settings.GetValue(uiShortcutDisplaySettings),
                                                   true, errorRecorder, uiShortcutDisplaySettings);
            bool refreshSettingsVisible = ParseBool(settings.GetValue(uiRefreshSettings),
                                                   false, errorRecorder, uiRefreshSettings);
            bool reconnectSettingsVisible = ParseBool(settings.GetValue(uiReconnectSettings),
                                                   true, errorRecorder, uiReconnectSettings);

            // A hidden server-settings tab locks the config source URL to its default and makes
            // the logon mode unmodifiable.
            if (!serverSettingsVisible)
            {
                RedirectableURL urlConfig = config.ConfigSource;
                Logon ssonConfig = config.LogonMode;

                urlConfig.Modifiable = false;
                urlConfig.ForceDefault = true;
                ssonConfig.Modifiable = false;
            }

            // A hidden shortcut tab locks both the Enabled flag and the folder name of the start
            // menu and the desktop. The system tray gets only Modifiable turned off, and its
            // ForceDefault keeps the value parsed from the document.
            if (!shortcutDisplaySettingsVisible)
            {
                ShortcutDisplay shortcutConfig = config.ShortcutDisplay;
                StartMenu menuConfig = shortcutConfig.MenuConfig;
                Desktop desktopConfig = shortcutConfig.DesktopConfig;
                SystemTray sysTrayConfig = shortcutConfig.SysTrayConfig;

                menuConfig.Enabled.Modifiable = false;
                menuConfig.Enabled.ForceDefault = true;
                menuConfig.FolderName.Modifiable = false;
                menuConfig.FolderName.ForceDefault = true;

                desktopConfig.Enabled.Modifiable = false;
                desktopConfig.Enabled.ForceDefault = true;
                desktopConfig.FolderName.Modifiable = false;
                desktopConfig.FolderName.ForceDefault = true;

                sysTrayConfig.Enabled.Modifiable = false;
            }

            if (!refreshSettingsVisible)
            {
                RefreshPolicy refreshConfig = config.RefreshAppsPolicy;

                // The two refresh-on-event settings are locked to their defaults. Poll has only
                // Modifiable turned off, because Polling exposes no ForceDefault here.
                refreshConfig.OnApplicationEnumeration.Modifiable = false;
                refreshConfig.OnApplicationEnumeration.ForceDefault = true;
                refreshConfig.OnApplicationLaunch.Modifiable = false;
                refreshConfig.OnApplicationLaunch.ForceDefault = true;
                refreshConfig.Poll.Modifiable = false;
            }

            if (!reconnectSettingsVisible)
            {
                Reconnect reconnectConfig = config.Reconnect;

                // Both reconnect options, from the button and from logon, are locked to their
                // defaults when the reconnect tab is hidden.
                reconnectConfig.FromButton.Modifiable = false;
                reconnectConfig.FromButton.ForceDefault = true;
                reconnectConfig.FromLogon.Modifiable = false;
                reconnectConfig.FromLogon.ForceDefault = true;
            }
        }

        /// <summary>
        /// Reads special-folder redirection from a child element of the given session node rather
        /// than by a global key. Customizable comes from that child's modifiable attribute and
        /// Enabled from its ENABLED_NAME value. Both default to false, and errors for the attribute
        /// are recorded under the bare name "modifiable".
        /// </summary>
        private static void BuildSpecialFolderRedirectionOptions(
            XmlNode node, SpecialFolderRedirection config,
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            XmlNode tmpNode
                = settings.GetSingleNode(node, PNAClientKeys.SPECIAL_FOLDER_REDIRECTION_NAME);

            config.Customizable
                = ParseBool(settings.GetAttributeValue(tmpNode, "modifiable"),
                            false, errorRecorder, 
                            "modifiable");

            config.Enabled
                = ParseBool(settings.GetValue(tmpNode, PNAClientKeys.ENABLED_NAME),
                            false, errorRecorder, 
                            PNAClientKeys.ENABLED_NAME);
        }

        /// <summary>
        /// Copies failover locations into BackupPaths, capped at MaximumNumOfPaths.
        /// </summary>
        private static void BuildFailover(Failover config,
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode failoverNode
                = settings.GetSingleNode(PNAClientKeys.FAILOVER_ELEMENT);

            if (failoverNode != null)
            {
                // This runs only when the failover element exists; without it BackupPaths is not
                // assigned. Example: with MaximumNumOfPaths 3 and five location values, one
                // MAX_FAILOVER error is recorded and only the first three locations, in document
                // order, are kept.
                string[] failovers
                    = settings.GetValues(PNAClientKeys.FAILOVER_LOCATION_ELEMENT);

                // Warn on more than maximum and flush normal.
                if (failovers.Length > config.MaximumNumOfPaths)
                {
                    int errorNum = (int)ConfigParseErrors.MAX_FAILOVER;
                    errorRecorder.RecordPNAClientParseError(errorNum, 
                        PNAClientKeys.FAILOVER_ELEMENT, failovers.ToString());
                }

                // Get minimum of supported and read and build new StringCollection to set to 
                // config.BackupPaths.
                int num = Math.Min(config.MaximumNumOfPaths, failovers.Length);
                // A new StringCollection replaces BackupPaths instead of editing the existing one.
                // A failover element with no locations therefore results in an empty collection.
                StringCollection collection = new StringCollection();
                for (int i = 0; i < num; ++i)
                {
                    collection.Add(failovers[i]);
                }
                config.BackupPaths = collection;
                // Could get away with just setting the array of failovers
                // we have, but since we need to ensure they don't go past
                // the max, we have to copy/shrink anyways.

                
            }

        }

        /// <summary>
        /// The three shortcut targets are independent. Each reads its own elements and fills its
        /// own sub-object, so their order does not matter.
        /// </summary>
        private static void BuildShortcutDisplaySettings(ShortcutDisplay config, 
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            BuildDesktopSettings(config.DesktopConfig, settings, errorRecorder);
            BuildStartMenuSettings(config.MenuConfig, settings, errorRecorder);
            BuildSysTraySettings(config.SysTrayConfig, settings, errorRecorder);
        }
        
        /// <summary>
        /// The desktop Enabled setting and the desktop folder name are each a value with modifiable
        /// and forcedefault attributes. A missing element gives value false or empty, modifiable
        /// true and forcedefault false. A present element parses all three with the same defaults,
        /// and a missing or invalid part falls back to its default.
        /// </summary>
        private static void BuildDesktopSettings(Desktop config, 
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string displayEnabledElement = PNAClientKeys.DESKTOP_DISPLAY_ENABLED_ELEMENT;
            string modifiableAttributeName = "modifiable";
            string defaultAttributeName = "forcedefault";

            XmlNode displayNode
                = settings.GetSingleNode(displayEnabledElement);

            UserSettableBoolean enabledVal = config.Enabled;

            if (displayNode == null)
            {
                enabledVal.Value = false;
                enabledVal.Modifiable = true;
                enabledVal.ForceDefault = false;
            }
            else
            {
                string enabledString = settings.GetValue(displayNode);
                enabledVal.Value
                    = ParseBool(enabledString, false, errorRecorder, displayEnabledElement);

                string modifiableString
                    = settings.GetAttributeValue(displayNode, modifiableAttributeName);
                enabledVal.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, displayEnabledElement,
                                modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(displayNode, defaultAttributeName);
                enabledVal.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, 
                                displayEnabledElement, defaultAttributeName);
            }

            string folderNameElement = PNAClientKeys.DESKTOP_FOLDER_NAME_ELEMENT;
            XmlNode nameNode = settings.GetSingleNode(folderNameElement);

            UserSettableString folderNameVal = config.FolderName;
            if (nameNode == null)
            {
                folderNameVal.Value = "";
                folderNameVal.Modifiable = true;
                folderNameVal.ForceDefault = false;
            }
            else
            {
                // The folder name is stored exactly as GetValue returns it: it is not trimmed and,
                // unlike the NDS tree names, a null is not replaced.
                folderNameVal.Value = settings.GetValue(nameNode);

                string modifiableString
                    = settings.GetAttributeValue(nameNode, modifiableAttributeName);
                folderNameVal.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, 
                                folderNameElement, modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(nameNode, defaultAttributeName);
                folderNameVal.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, 
                                folderNameElement, defaultAttributeName);
            }
        }

        /// <summary>
        /// Built like the desktop settings, with two differences: Enabled defaults to true, both
        /// when its element is missing and when the value is absent or invalid, and the folder
        /// element also decides InProgramsMenu.
        /// </summary>
        private static void BuildStartMenuSettings(StartMenu config,
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string displayEnabledElement = PNAClientKeys.MENU_DISPLAY_ENABLED_ELEMENT;
            string modifiableAttributeName = "modifiable";
            string defaultAttributeName = "forcedefault";

            XmlNode displayNode
                = settings.GetSingleNode(displayEnabledElement);

            UserSettableBoolean enabledVal = config.Enabled;

            if (displayNode == null)
            {
                enabledVal.Value = true;
                enabledVal.Modifiable = true;
                enabledVal.ForceDefault = false;
            }
            else
            {
                // Get the Zing Value for this.
                string enabledString = settings.GetValue(displayNode);
                enabledVal.Value
                    = ParseBool(enabledString, true, errorRecorder, displayEnabledElement);

                // Get the attribute values for this.
                string modifiableString
                    = settings.GetAttributeValue(displayNode, modifiableAttributeName);
                enabledVal.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, displayEnabledElement,
                                modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(displayNode, defaultAttributeName);
                enabledVal.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, displayEnabledElement,
                                defaultAttributeName);
            }

            // Get the folder name values for this.
            string folderNameElement = PNAClientKeys.MENU_FOLDER_ELEMENT;
            XmlNode nameNode = settings.GetSingleNode(PNAClientKeys.MENU_FOLDER_ELEMENT);

            UserSettableString folderNameVal = config.FolderName;
            if (nameNode == null)
            {
                folderNameVal.Value = "";
                folderNameVal.Modifiable = true;
                folderNameVal.ForceDefault = false;
                // Without the folder element the menu defaults to the programs menu.
                config.InProgramsMenu = true;
            }
            else
            {
                folderNameVal.Value = settings.GetValue(nameNode);

                string modifiableString
                    = settings.GetAttributeValue(nameNode, modifiableAttributeName);
                folderNameVal.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, 
                                folderNameElement, modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(nameNode, defaultAttributeName);
                folderNameVal.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, 
                                folderNameElement, defaultAttributeName);

                // Get the root for this.
                string mailboxRootString
                    = settings.GetAttributeValue(nameNode, "root");
                // With a folder element, InProgramsMenu is true only when the root attribute is
                // exactly "programs". The ordinal, case-sensitive Equals returns false for
                // "Programs" and for a missing attribute, because Equals(null) is false.
                config.InProgramsMenu
                    = "programs".Equals(mailboxRootString);
            }
        }

        /// <summary>
        /// Has the same Enabled handling as the start menu, with true as the default value, and no
        /// folder name.
        /// </summary>
        private static void BuildSysTraySettings(SystemTray config,
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string displayEnabledElement = PNAClientKeys.SYS_TRAY_ENABLED_ELEMENT;
            string modifiableAttributeName = "modifiable";
            string defaultAttributeName = "forcedefault";

            XmlNode displayNode
                = settings.GetSingleNode(displayEnabledElement);

            UserSettableBoolean enabledVal = config.Enabled;

            if (displayNode == null)
            {
                enabledVal.Value = true;
                enabledVal.Modifiable = true;
                enabledVal.ForceDefault = false;
            }
            else
            {
                string enabledString = settings.GetValue(displayNode);
                enabledVal.Value
                    = ParseBool(enabledString, true, errorRecorder, 
                                displayEnabledElement);

                string modifiableString
                    = settings.GetAttributeValue(displayNode, modifiableAttributeName);
                enabledVal.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, 
                                displayEnabledElement, modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(displayNode, defaultAttributeName);
                enabledVal.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, 
                                displayEnabledElement, defaultAttributeName);
            }

        }


        // Build intergration options from the config document.
        private static void BuildDISettings(DesktopIntegration config, 
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Both desktop-integration targets default to ADD. A missing element returns ADD with
            // no error, and an unrecognised value returns ADD and records an error.
            string startMenuElement = PNAClientKeys.DI_START_MENU_ELEMENT;
            string startMenuString = settings.GetValue(startMenuElement);
            config.StartMenu
                = ParseDIOption(startMenuString,
                                DesktopIntegrationOptions.ADD,
                                errorRecorder, startMenuElement);

            string desktopElement = PNAClientKeys.DI_DESKTOP_ELEMENT;
            string desktopString = settings.GetValue(desktopElement);
            config.Desktop
                = ParseDIOption(desktopString,
                        DesktopIntegrationOptions.ADD,
                        errorRecorder, desktopElement);
        }

        /// <summary>
        /// Without the session options element the method applies fixed defaults and returns early.
        /// With the element it reads the template file and then each option group in turn.
        /// </summary>
        private static void BuildSessionSettings(Session config, 
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode sessionNode = settings.GetSingleNode(PNAClientKeys.SESSION_OPTIONS_ELEMENT);
            if (sessionNode == null)
            {
                BuildDefaultSessionSettings(config);
                return;
            }

            string templateFile = settings.GetValue(PNAClientKeys.SESSION_TEMPLATE_FILE_ELEMENT);
            // A missing template element selects DEFAULT_ICA_TEMPLATE. A present value is trimmed
            // of surrounding whitespace.
            config.TemplateFile = (templateFile == null ? PNAClientKeys.DEFAULT_ICA_TEMPLATE : templateFile.Trim());

            BuildTransparentKeyPassthroughOptions(config.KeyPassthroughConfig, settings, errorRecorder);
            BuildAudioOptions(config.AudioConfig, settings, errorRecorder);
            BuildColorOptions(config.ColorConfig, settings, errorRecorder);
            BuildWindowSizeOptions(config.WindowSizeConfig, settings, errorRecorder);
            // The session node is passed on because the special-folder element is looked up
            // relative to it, not through a global key.
            BuildSpecialFolderRedirectionOptions(
                sessionNode, config.SpecialFolderRedirectionConfig, settings, errorRecorder);
        }

        /// <summary>
        /// Default session settings: the default template, every passthrough, audio and colour flag
        /// off, and special-folder redirection off. The window-size path only sets Customizable to
        /// false, so the mode, area and size lists keep their previous contents.
        /// </summary>
        private static void BuildDefaultSessionSettings(Session config)
        {
            config.TemplateFile = PNAClientKeys.DEFAULT_ICA_TEMPLATE;
            BuildDefaultTransparentKeyPassthroughOptions(config.KeyPassthroughConfig);
            BuildDefaultAudioOptions(config.AudioConfig);
            BuildDefaultColorOptions(config.ColorConfig);
            BuildDefaultSpecialFolderRedirectionOptions(config.SpecialFolderRedirectionConfig);
            config.WindowSizeConfig.Customizable = false;
        }

        private static void BuildDefaultTransparentKeyPassthroughOptions(
        TransparentKeyPassthrough tkp)
        {
            // The parsing builders call this reset first, so after parsing only the passthrough
            // values named in the document are true.
            tkp.Local = false;
            tkp.Remote = false;
            tkp.FullScreenOnly = false;
        }

        private static void BuildDefaultAudioOptions(Audio audio)
        {
            // With all four flags false no audio level is selected. BuildAudioOptions starts from
            // this state and sets a flag only for each level it finds.
            audio.Off = false;
            audio.Low = false;
            audio.Medium = false;
            audio.High = false;
        }

        private static void BuildDefaultColorOptions(Color color)
        {
            // BuildColorOptions also starts from this all-false state, so a missing colour element
            // leaves no depth selected.
            color.Colors16 = false;
            color.Colors256 = false;
            color.HighColor = false;
            color.TrueColor = false;
        }

        private static void BuildDefaultSpecialFolderRedirectionOptions(
            SpecialFolderRedirection specialFolderRedirection)
        {
            // These are the values used when the session element is missing. When it is present,
            // BuildSpecialFolderRedirectionOptions parses them instead.
            specialFolderRedirection.Customizable = false;
            specialFolderRedirection.Enabled = false;
        }

        /// <summary>
        /// Resets the passthrough flags and then sets one flag per recognised value. A value is
        /// trimmed and upper-cased before it is compared with the constants. A repeated value has
        /// no extra effect, and an unknown value records an error carrying the trimmed value in its
        /// original case.
        /// </summary>
        private static void BuildTransparentKeyPassthroughOptions(
            TransparentKeyPassthrough tkp,
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            BuildDefaultTransparentKeyPassthroughOptions(tkp);

            string element = PNAClientKeys.SESSION_KEY_PASSTHROUGH_ELEMENT;
            string[] zingSettings = settings.GetValues(element);

            foreach(string zingValue in zingSettings)
            {
                string s = zingValue.Trim().ToUpper();
                if (s.Equals(PNAClientKeys.KEY_PASSTHROUGH_LOCAL))
                {
                    tkp.Local = true;
                }
                else if (s.Equals(PNAClientKeys.KEY_PASSTHROUGH_REMOTE))
                {
                    tkp.Remote = true;
                }
                else if (s.Equals(PNAClientKeys.KEY_PASSTHROUGH_FULLSCREEN_ONLY))
                {
                    tkp.FullScreenOnly = true;
                }
                else
                {
                    int errorNum = 6;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, zingValue.Trim());
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the key passthrough: reset all levels, trim and upper-case
        /// each value, set the matching level, and record the trimmed original value when nothing
        /// matches. Several levels can be true at once.
        /// </summary>
        private static void BuildAudioOptions(
            Audio audio, 
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            BuildDefaultAudioOptions(audio);
            
            string element = PNAClientKeys.SESSION_AUDIO_ELEMENT;
            string[] zingSettings = settings.GetValues(element);

            foreach(string zingValue in zingSettings)
            {
                string s = zingValue.Trim().ToUpper();
                if (s.Equals(PNAClientKeys.AUDIO_OFF))
                {
                    audio.Off = true;
                }
                else if (s.Equals(PNAClientKeys.AUDIO_LOW))
                {
                    audio.Low = true;
                }
                else if (s.Equals(PNAClientKeys.AUDIO_MEDIUM))
                {
                    audio.Medium = true;
                }
                else if (s.Equals(PNAClientKeys.AUDIO_HIGH))
                {
                    audio.High = true;
                }
                else
                {
                    int errorNum = 7;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, zingValue.Trim());
                }
            }
        }

        /// <summary>
        /// Unlike the audio and passthrough parsing, values are only trimmed and not upper-cased.
        /// The match against the colour constants is therefore an ordinal, case-sensitive one, and
        /// the error carries the trimmed value.
        /// </summary>
        private static void BuildColorOptions(
            Color color, 
            PNAClientConfigurationDocument settings,
            ErrorRecorder errorRecorder)
        {
            BuildDefaultColorOptions(color);
            
            string element = PNAClientKeys.SESSION_COLOR_ELEMENT;
            string[] zingSettings = settings.GetValues(element);

            foreach(string zingValue in zingSettings)
            {
                string s = zingValue.Trim();
                if (s.Equals(PNAClientKeys.COLOR_16))
                {
                    color.Colors16 = true;
                }
                else if (s.Equals(PNAClientKeys.COLOR_256))
                {
                    color.Colors256 = true;
                }
                else if (s.Equals(PNAClientKeys.COLOR_HICOLOR))
                {
                    color.HighColor = true;
                }
                else if (s.Equals(PNAClientKeys.COLOR_TRUECOLOR))
                {
                    color.TrueColor = true;
                }
                else
                {
                    int errorNum = 8;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, s);
                }
            }
        }

        /// <summary>
        /// The overall setting is customizable when at least one of modes, areas or sizes yields a
        /// valid entry. Example: with no mode values, one valid area "50" and one size whose width
        /// is not a number, only the area builder returns true, so Customizable ends true.
        /// </summary>
        private static void BuildWindowSizeOptions(WindowSize windowSize, 
                                                   PNAClientConfigurationDocument settings,
                                                   ErrorRecorder errorRecorder)
        {
            windowSize.Customizable = false;
           
            //builds the window modes
            if (BuildWindowModeOptions(windowSize.Modes, settings, errorRecorder))
            {
                windowSize.Customizable = true;
            }
           
            // builds the window Areas
            if (BuildWindowAreaOptions(windowSize.Areas, settings, errorRecorder))
            {
                windowSize.Customizable = true;
            }
            // builds the window sizes
            if (BuildWindowSizeOptions(windowSize.Sizes, settings, errorRecorder))
            {
                windowSize.Customizable = true;
            }
        }
        
        /// <summary>
        /// Returns whether seamless or full-screen mode ended up enabled. Values are upper-cased
        /// and then trimmed, and an unknown value is recorded in that normalised, upper-cased form.
        /// </summary>
        private static bool BuildWindowModeOptions(Mode mode, 
                                                   PNAClientConfigurationDocument settings,
                                                   ErrorRecorder errorRecorder)
        {
            mode.Seamless = false;
            mode.Fullscreen = false;
           
            string element = PNAClientKeys.SESSION_MODE_ELEMENT;
            string[] zingSettings = settings.GetValues(element);
            
            foreach(string zingValue in zingSettings)
            {
                string s = zingValue.ToUpper().Trim();
                if (s.Equals(PNAClientKeys.MODE_SEAMLESS))
                {
                    mode.Seamless = true;
                }
                else if (s.Equals(PNAClientKeys.MODE_FULLSCREEN))
                {
                    mode.Fullscreen = true;
                }
                else
                {
                    int errorNum = 9;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, s);
                }
            }
            return(mode.Seamless || mode.Fullscreen);
        }
        
        /// <summary>
        /// Clears the areas first, so a repeated build does not pile up old entries. Each value is
        /// trimmed and parsed as an Int32. A value that is not a number records an error under
        /// PERCENT_NAME and is skipped, and the method returns true if any area was added.
        /// </summary>
        private static bool BuildWindowAreaOptions(AreaList list, 
                                                   PNAClientConfigurationDocument settings,
                                                   ErrorRecorder errorRecorder)
        {
            list.RemoveAllAreas();
            bool isCustomizable = false;
            
            string element = PNAClientKeys.SESSION_AREA_ELEMENT;
            string[] zingSettings = settings.GetValues(element);

            foreach(string zingValue in zingSettings)
            {
                try
                {
                    // Only FormatException is caught. A number too large for Int32, such as
                    // 99999999999, throws OverflowException, and nothing shown here catches it.
                    list.AddArea(Int32.Parse(zingValue.Trim()));
                    isCustomizable = true;
                }
                catch (FormatException)
                {
                    int errorNum = 1;
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.PERCENT_NAME, zingValue.Trim());
                }
            }
            return isCustomizable;
        }
        
        /// <summary>
        /// Clears the size list and then reads the width and height children of each size element.
        /// For each element only one problem is reported: a missing width first, then a missing
        /// height. A number that fails to parse is reported under the dimension that failed.
        /// </summary>
        private static bool BuildWindowSizeOptions(DimensionsList list, 
                                                   PNAClientConfigurationDocument settings,
                                                   ErrorRecorder errorRecorder)
        {
            list.RemoveAllSizes();
            bool isCustomizable = false;
            
            string element = PNAClientKeys.SESSION_SIZE_ELEMENT;
            IEnumerable nodes = settings.GetNodes(element);
            
            foreach(XmlNode node in nodes)
            {
                string widthString = settings.GetValue(node, PNAClientKeys.WIDTH_NAME);
                string heightString = settings.GetValue(node, PNAClientKeys.HEIGHT_NAME);
                
                int errorNum = 1;
                if (widthString == null)
                {
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.WIDTH_NAME, "");
                }
                else if (heightString == null)
                {
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.HEIGHT_NAME, "");
                }
                else
                {
                    widthString = widthString.Trim();
                    heightString = heightString.Trim();
                    
                    try
                    {
                        // The nested try blocks keep the reports precise. A bad width is reported
                        // before the height is parsed. Example: width "800" with height "abc"
                        // records one error under HEIGHT_NAME with "abc", and no size is added.
                        int width = Int32.Parse(widthString);
                        try
                        {
                            int height = Int32.Parse(heightString);
                            list.AddSize(width, height);
                            isCustomizable = true;
                        }
                        catch (FormatException)
                        {
                            errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.HEIGHT_NAME, heightString);
                        }
                    }
                    catch (FormatException)
                    {
                        errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.WIDTH_NAME, widthString);
                    }
                }
            }
            return isCustomizable;
        }
        
        private static void BuildConfigSourceSettings(ConfigurationSource cfg, 
                                                      PNAClientConfigurationDocument settings, 
                                                      ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.CONFIG_SRC_LOCATION_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            // The config-source URL uses the full redirectable rules, with CONFIG_DOC_DEFAULT_FILE
            // as the file name when the element is missing.
            BuildRedirectableURLSettings(cfg.Source, node, settings, PNAClientKeys.CONFIG_DOC_DEFAULT_FILE,
                errorRecorder, element);
                
            RefreshPolicy policy = cfg.Refresh;

            string element1 = PNAClientKeys.CONFIG_SRC_ON_APP_ENUM_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationEnumeration, element1,
                                        settings, errorRecorder);

            string element2 = PNAClientKeys.CONFIG_SRC_ON_APP_START_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationLaunch, element2,
                                        settings, errorRecorder);

            // When the poll element is missing, config-source polling is disabled and the period
            // is 8. The enumeration request uses different defaults.
            BuildRefreshByPollSettings(policy.Poll, PNAClientKeys.CONFIG_SRC_POLL_ELEMENT, false,
                                       8,
                                       settings, errorRecorder);
        }
        
        private static void BuildRequestSettings(Requests cfg, 
                                                 PNAClientConfigurationDocument settings, 
                                                 ErrorRecorder errorRecorder)
        {
            
            // Fills the three request targets. The change-password request is built elsewhere, by
            // the driver.
            BuildEnumerationRequestSettings(cfg.Enumeration, settings, errorRecorder);
            BuildResourceRequestSettings(cfg.Resource, settings, errorRecorder);
            BuildReconnectRequestSettings(cfg.Reconnect, settings, errorRecorder);
        }
        
        /// <summary>
        /// The main enumeration server accepts the modifiable, forcedefault and RedirectNow
        /// attributes. The smartcard and integrated servers go through BuildURLSettings, which
        /// reads only the URL and replaceServerLocation. The enumeration refresh policy is read
        /// from its own set of elements.
        /// </summary>
        private static void BuildEnumerationRequestSettings(EnumerationRequest cfg, 
                                                            PNAClientConfigurationDocument settings, 
                                                            ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.ENUM_REQ_LOC_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            string fileName = PNAClientKeys.ENUM_DEFAULT_FILE;
            BuildRedirectableURLSettings(cfg.Server, node, settings, fileName, errorRecorder, element);

            string element1 = PNAClientKeys.ENUM_REQ_SC_LOC_ELEMENT;
            fileName = PNAClientKeys.ENUM_SC_DEFAULT_FILE;
            XmlNode node1 = settings.GetSingleNode(element1);
            BuildURLSettings(cfg.SmartcardServer, node1, settings,
                                    fileName, errorRecorder, element1);

            string element2 = PNAClientKeys.ENUM_REQ_IA_LOC_ELEMENT;
            fileName = PNAClientKeys.ENUM_IA_DEFAULT_FILE;
            XmlNode node2 = settings.GetSingleNode(element2);
            BuildURLSettings(cfg.IntegratedServer, node2, settings,
                                    fileName, errorRecorder, element2);

            RefreshPolicy policy = cfg.Refresh;
            
            string element3 = PNAClientKeys.ENUM_REQ_ON_APP_ENUM_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationEnumeration, element3,
                                        settings, errorRecorder);

            string element4 = PNAClientKeys.ENUM_REQ_ON_APP_START_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationLaunch, element4,
                                        settings, errorRecorder);

            // Unlike the config source, enumeration polling is enabled by default, with a period
            // of 6, when its element is missing.
            BuildRefreshByPollSettings(policy.Poll, PNAClientKeys.ENUM_REQ_POLL_ELEMENT, 
                                       true, 6,
                                       settings, errorRecorder);
        }

        /// <summary>
        /// The resource request has the same three URLs as enumeration, each with its own element
        /// and default file, but no refresh policy.
        /// </summary>
        private static void BuildResourceRequestSettings(Request cfg, 
                                                            PNAClientConfigurationDocument settings, 
                                                            ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.RESOURCE_REQ_LOC_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            string fileName = PNAClientKeys.RESOURCE_DEFAULT_FILE;
            BuildRedirectableURLSettings(cfg.Server, node, settings, fileName, errorRecorder, element);

            string element1 = PNAClientKeys.RESOURCE_REQ_SC_LOC_ELEMENT;
            fileName = PNAClientKeys.RESOURCE_SC_DEFAULT_FILE;
            XmlNode node1 = settings.GetSingleNode(element1);
            BuildURLSettings(cfg.SmartcardServer, node1, settings,
                                    fileName, errorRecorder, element1);

            string element2 = PNAClientKeys.RESOURCE_REQ_IA_LOC_ELEMENT;
            fileName = PNAClientKeys.RESOURCE_IA_DEFAULT_FILE;
            XmlNode node2 = settings.GetSingleNode(element2);
            BuildURLSettings(cfg.IntegratedServer, node2, settings,
                                    fileName, errorRecorder, element2);
        }
        
        /// <summary>
        /// The reconnect request uses the same three-URL layout as the resource request, with its
        /// own elements and default files.
        /// </summary>
        private static void BuildReconnectRequestSettings(Request cfg, 
                                                          PNAClientConfigurationDocument settings, 
                                                          ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.RECONNECT_REQ_LOC_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            string fileName = PNAClientKeys.RECONNECT_DEFAULT_FILE;
            BuildRedirectableURLSettings(cfg.Server, node, settings, fileName, errorRecorder, element);

            string element1 = PNAClientKeys.RECONNECT_REQ_SC_LOC_ELEMENT;
            fileName = PNAClientKeys.RECONNECT_SC_DEFAULT_FILE;
            XmlNode node1 = settings.GetSingleNode(element1);
            BuildURLSettings(cfg.SmartcardServer, node1, settings,
                                    fileName, errorRecorder, element1);

            string element2 = PNAClientKeys.RECONNECT_REQ_IA_LOC_ELEMENT;
            fileName = PNAClientKeys.RECONNECT_IA_DEFAULT_FILE;
            XmlNode node2 = settings.GetSingleNode(element2);
            BuildURLSettings(cfg.IntegratedServer, node2, settings,
                                    fileName, errorRecorder, element2);
        }

        /// <summary>
        /// The change-password request has only a main server URL; no smartcard or integrated
        /// server URL is read for it.
        /// </summary>
        private static void BuildChangePasswordRequestSettings(Request cfg,
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.CHANGE_PASSWORD_REQ_LOC_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            string fileName = PNAClientKeys.CHANGE_PASSWORD_DEFAULT_FILE;
            BuildRedirectableURLSettings(cfg.Server, node, settings, fileName, errorRecorder, element);
        }

        /// <summary>
        /// Sets a URL with user-control attributes. A missing element selects the default file
        /// name, modifiable, not forced and no immediate redirect. A present element is checked for
        /// an HTTP or HTTPS prefix and then stored either as a full URL or, when
        /// replaceServerLocation is true, as a file name relative to the server location.
        /// </summary>
        private static void BuildRedirectableURLSettings(RedirectableURL urlConfig,
                                                         XmlNode node, 
                                                         PNAClientConfigurationDocument settings,
                                                         string fileName,
                                                         ErrorRecorder errorRecorder,
                                                         string element)
        {
            string modifiableAttributeName = "modifiable";
            string defaultAttributeName = "forcedefault";
            string redirectAttributeName = "RedirectNow";
            string replacelocAttributeName = "replaceServerLocation";

            if (node == null)
            {
                urlConfig.FileName = fileName;
                urlConfig.Modifiable = true;
                urlConfig.ForceDefault = false;
                urlConfig.RedirectNow = false;
            }
            else
            {
                String url = settings.GetValue(node);
                // Upper-casing both the URL and the protocol constants makes the prefix test
                // ignore case.
                String upperUrl = url.ToUpper();
                string replacelocationString = settings.GetAttributeValue(node, replacelocAttributeName);
                bool isHTTPS = upperUrl.StartsWith(PNAClientKeys.HTTPS_PROTOCOL.ToUpper());  //#7468: fix: not POST replayable after re-direct
                bool isHTTP = upperUrl.StartsWith(PNAClientKeys.HTTP_PROTOCOL.ToUpper());   //#7468: fix: not POST replayable after re-direct
                // FileName is set to the default first. When the protocol is rejected or the
                // server-and-path variable is missing, the default file name stays and FullUrl is
                // left as it was.
                urlConfig.FileName = fileName;

                if (!isHTTPS && !isHTTP)
                {
                    // bad protocol, record error
                    int errorNum = (int)ConfigParseErrors.INVALID_URL;
                    // A URL without an HTTP or HTTPS prefix records INVALID_URL. The attributes
                    // below are still parsed.
                    errorRecorder.RecordPNAClientParseError(errorNum, element, url);
                }
                else if (replacelocationString != null 
                    && ParseBool(replacelocationString, true, errorRecorder, element, replacelocAttributeName))
                {
                    // This is a case in which the replacelocation is true, we are just going to 
                    // set the server url and path to the fileName, no need to record the value in setting.
                    int charCount = (isHTTPS ? PNAClientKeys.HTTPS_PROTOCOL : PNAClientKeys.HTTP_PROTOCOL).Length;
                    // Example: for HTTPS_PROTOCOL + SERVERANDPATH_VAR + "/sub/page.aspx" with
                    // replaceServerLocation true, the protocol prefix is removed, the remainder
                    // starts with the variable and a slash, the relative protocol is set to HTTPS,
                    // and FileName becomes "sub/page.aspx". This StartsWith check, unlike the
                    // protocol test, is case-sensitive.
                    String fileRemainder = url.Remove(0, charCount);
                    
                    // fail to contain server_and_path variable
                    if (!fileRemainder.StartsWith(PNAClientKeys.SERVERANDPATH_VAR + '/'))
                    {
                        int errorNum = (int)ConfigParseErrors.INVALID_URL;
                        errorRecorder.RecordPNAClientParseError(errorNum, element, url);
                    }
                    else
                    {   //#7468: fix: not POST replayable after re-direct
                        urlConfig.SetRelativeProtocol(isHTTPS);
                        urlConfig.FileName = fileRemainder.Remove(0, PNAClientKeys.SERVERANDPATH_VAR.Length + 1);
                    }
                }
                else
                {
                    // The full URL is stored as given when replaceServerLocation is missing or
                    // false. An invalid attribute value never reaches this branch: its true
                    // default sends it to the relative branch, after ParseBool has recorded an
                    // error.
                    urlConfig.FullUrl = url;
                }

                string modifiableString
                    = settings.GetAttributeValue(node, modifiableAttributeName);
                // The modifiable, forcedefault and RedirectNow attributes are read whichever URL
                // branch ran, defaulting to true, false and false.
                urlConfig.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, element, 
                                modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(node, defaultAttributeName);
                urlConfig.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, element, 
                                defaultAttributeName);

                string redirectString
                    = settings.GetAttributeValue(node, redirectAttributeName);
                urlConfig.RedirectNow
                    = ParseBool(redirectString, false, errorRecorder, element,
                                redirectAttributeName);
            }
        }
        
        /// <summary>
        /// Uses the same URL rules as BuildRedirectableURLSettings but reads no modifiable,
        /// forcedefault or RedirectNow attributes. A missing element changes only FileName.
        /// </summary>
        private static void BuildURLSettings(URL urlConfig,
                                             XmlNode node, 
                                             PNAClientConfigurationDocument settings,
                                             string fileName,
                                             ErrorRecorder errorRecorder,
                                             string element)
        {
            // This is for SC and IA server location, which doesn't have the
            // attributes other than the 'replaceServerLocation'
            string replacelocAttributeName = "replaceServerLocation";

            if (node == null)
            {
                urlConfig.FileName = fileName;
            }
            else
            {
                String url = settings.GetValue(node);
                String upperUrl = url.ToUpper();
                string replacelocationString = settings.GetAttributeValue(node, replacelocAttributeName);
                bool isHTTPS = upperUrl.StartsWith(PNAClientKeys.HTTPS_PROTOCOL.ToUpper());
                bool isHTTP = upperUrl.StartsWith(PNAClientKeys.HTTP_PROTOCOL.ToUpper());
                urlConfig.FileName = fileName;

                if (!isHTTPS && !isHTTP)
                {
                    // bad protocol, record error
                    int errorNum = (int)ConfigParseErrors.INVALID_URL;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, url);
                }
                else if (replacelocationString != null 
                    && ParseBool(replacelocationString, true, errorRecorder, element, replacelocAttributeName))
                {
                    // This is a case in which the replacelocation is true, we are just going to 
                    // set the server url and path to the fileName, no need to record the value in setting.
                    int charCount = (isHTTPS ? PNAClientKeys.HTTPS_PROTOCOL : PNAClientKeys.HTTP_PROTOCOL).Length;
                    // The protocol prefix is removed by the length of the matched constant. The
                    // remainder must begin with the server-and-path variable and a slash,
                    // otherwise INVALID_URL is recorded and the default file name stays.
                    String fileRemainder = url.Remove(0, charCount);
                    
                    // fail to contain server_and_path variable
                    if (!fileRemainder.StartsWith(PNAClientKeys.SERVERANDPATH_VAR + '/'))
                    {
                        int errorNum = (int)ConfigParseErrors.INVALID_URL;
                        errorRecorder.RecordPNAClientParseError(errorNum, element, url);
                    }
                    else
                    {
                        urlConfig.SetRelativeProtocol(isHTTPS);
                        urlConfig.FileName = fileRemainder.Remove(0, PNAClientKeys.SERVERANDPATH_VAR.Length + 1);
                    }
                }
                else
                {
                    urlConfig.FullUrl = url;
                }
            }
        }
        
        /// <summary>
        /// Reads one refresh-on-event flag and its attributes. A missing element gives value false,
        /// modifiable true and forcedefault false. With the element present, each part that is
        /// absent or invalid takes that same default, and an invalid part also records an error.
        /// </summary>
        private static void BuildRefreshOnEventSettings(UserSettableBoolean cfg,
                                                        String element,
                                                        PNAClientConfigurationDocument settings,
                                                        ErrorRecorder errorRecorder)
        {
            string modifiableAttributeName = "modifiable";
            string defaultAttributeName = "forcedefault";

            XmlNode displayNode
                = settings.GetSingleNode(element);
            if (displayNode == null)
            {
                cfg.Value = false;
                cfg.Modifiable = true;
                cfg.ForceDefault = false;
            }
            else
            {
                string enabledString = settings.GetValue(displayNode);
                cfg.Value
                    = ParseBool(enabledString, false, errorRecorder, element);

                string modifiableString
                    = settings.GetAttributeValue(displayNode, modifiableAttributeName);
                cfg.Modifiable
                    = ParseBool(modifiableString, true, errorRecorder, element,
                                modifiableAttributeName);

                string defaultString
                    = settings.GetAttributeValue(displayNode, defaultAttributeName);
                cfg.ForceDefault
                    = ParseBool(defaultString, false, errorRecorder, element, 
                                defaultAttributeName);
            }
        }
        
        /// <summary>
        /// Sets a Polling object. A missing element uses the caller's enabled and period defaults
        /// and is modifiable. A present element reads its ENABLED_NAME and PERIOD_NAME children,
        /// and chooses modifiability from whichever of its two attributes is present.
        /// </summary>
        private static void BuildRefreshByPollSettings(Polling cfg,
                                                       String element,
                                                       bool enableDefault,
                                                       int periodDefault,
                                                       PNAClientConfigurationDocument settings,
                                                       ErrorRecorder errorRecorder)
        {
            // NOTE: If the element doesn't exist attibute is ignored
            XmlNode node = settings.GetSingleNode(element);
            if (node == null)
            {
                // use defaults
                cfg.Enabled  = enableDefault;
                cfg.Modifiable = true;
                cfg.Period  = periodDefault;
            }
            else
            {
                // enabled
                String enabled = settings.GetValue(node, PNAClientKeys.ENABLED_NAME);

                // A missing enabled child falls back to the caller's default silently, and an
                // invalid one falls back to it with an error.
                cfg.Enabled = ParseBool(enabled, enableDefault, errorRecorder, element);

                // period
                string periodString = settings.GetValue(node, PNAClientKeys.PERIOD_NAME);
                int period = periodDefault;
                int errorNum = 1;

                if (periodString != null)
                {
                    try
                    {
                        // Int32.Parse accepts leading and trailing whitespace, so the period is
                        // not trimmed first. A value that is not a number records an error and
                        // keeps the default period, and only FormatException is caught.
                        period = Int32.Parse(periodString);
                    }
                    catch (FormatException)
                    {
                        errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.PERIOD_NAME, periodString);
                    }
                }

                // Example: "-5" records an error and skips the assignment, so Period keeps
                // whatever value the object already held rather than the default. "abc" records an
                // error and assigns the default. A missing period child also assigns the default.
                if (period < 0)
                {
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.PERIOD_NAME, periodString);
                }
                else
                {
                    cfg.Period = period;
                }

                // modifiable
                // attribute is either "modifiable" or "forceDefault"
                string enableString = settings.GetAttributeValue(node, PNAClientKeys.MODIFIABLE_NAME);
                string defaultString = settings.GetAttributeValue(node, PNAClientKeys.FORCEDEFAULT_NAME);
                
                // Both attributes are parsed every time, so an invalid value is recorded even when
                // the rule below ignores it.
                bool modifiable = ParseBool(enableString, true, errorRecorder, element, PNAClientKeys.MODIFIABLE_NAME);
                bool defaultVal = ParseBool(defaultString, false, errorRecorder, element, PNAClientKeys.FORCEDEFAULT_NAME);

                // An explicit modifiable attribute wins; with no forcedefault either, the result
                // is modifiable's default of true. Only when forcedefault appears alone is
                // Modifiable its inverse. Example: forcedefault="true" with no modifiable
                // attribute gives Modifiable false.
                if (enableString != null || defaultString == null)
                {
                    cfg.Modifiable = modifiable;
                }
                else
                {
                    // we will treat default as not modifiable
                    cfg.Modifiable = !defaultVal;
                }
            }
        }
        
        private static void BuildReconnectSettings(Reconnect cfg, 
                                                   PNAClientConfigurationDocument settings, 
                                                   ErrorRecorder errorRecorder)
        {
            // Both reconnect triggers share the same parsing. Each reads its own element and
            // writes to its own option object.
            BuildReconnectOptionSettings(cfg.FromLogon,
                                         PNAClientKeys.RECONNECT_FROM_LOGON_ELEMENT,
                                         settings, errorRecorder);
            BuildReconnectOptionSettings(cfg.FromButton,
                                         PNAClientKeys.RECONNECT_FROM_BUTTON_ELEMENT,
                                         settings, errorRecorder);
        }
        
        /// <summary>
        /// Turns the active and disconnected children into one ReconnectOption, with the usual
        /// modifiable and forcedefault attributes. A missing element gives DISCONNECTED_AND_ACTIVE,
        /// modifiable and not forced.
        /// </summary>
        private static void BuildReconnectOptionSettings(UserSettableReconnectOption cfg,
                                                         String element,
                                                         PNAClientConfigurationDocument settings,
                                                         ErrorRecorder errorRecorder)
        {
            XmlNode node = settings.GetSingleNode(element);
            if (node == null)
            {
                cfg.Value = ReconnectOption.DISCONNECTED_AND_ACTIVE;
                cfg.Modifiable = true;
                cfg.ForceDefault = false;
            }
            else
            {
                string active = PNAClientKeys.ACTIVE_NAME;
                // Error names are built as element + "/" + child so a report shows which reconnect
                // element held the bad value. The three-argument ParseBool is used, so the
                // composed name is the only location recorded.
                string activeE = element + "/" + active;
                string activeString = settings.GetValue(node, active);
                bool activeValue = ParseBool(activeString, true, errorRecorder, activeE);

                string disconnected = PNAClientKeys.DISCONNECTED_NAME;
                string disconnectedE = element + "/" + disconnected;
                string disconnectedString = settings.GetValue(node, disconnected);
                bool disconnectedValue = ParseBool(disconnectedString, true, errorRecorder, disconnectedE);

                // Active takes precedence over disconnected, and both default to true. Example:
                // active "false" with no disconnected child gives DISCONNECTED. Both false give
                // NONE, and any invalid value counts as true.
                if (activeValue)
                {
                    cfg.Value = ReconnectOption.DISCONNECTED_AND_ACTIVE;
                }
                else if (disconnectedValue)
                {
                    cfg.Value = ReconnectOption.DISCONNECTED;
                }
                else
                {
                    cfg.Value = ReconnectOption.NONE;
                }

                string modifiable = PNAClientKeys.MODIFIABLE_NAME;
                string modifiableE = element + "/" + modifiable;
                string modifiableString = settings.GetAttributeValue(node, modifiable);
                cfg.Modifiable = ParseBool(modifiableString, true, errorRecorder, modifiableE);

                string forceDefault = PNAClientKeys.FORCEDEFAULT_NAME;
                string forceDefaultE = element + "/" + forceDefault;
                string forceDefaultString = settings.GetAttributeValue(node, forceDefault);
                cfg.ForceDefault = ParseBool(forceDefaultString, false, errorRecorder, forceDefaultE);
            }
        }
        
        /// <summary>
        /// Parses three removal flags, each defaulting to false, and a folder depth read from an
        /// attribute of the refresh element.
        /// </summary>
        private static void BuildShortcutRemovalSettings(ShortcutRemoval cfg, 
                                                         PNAClientConfigurationDocument settings, 
                                                         ErrorRecorder errorRecorder)
        {
            string onExitElement = PNAClientKeys.SHORTCUT_REMOVAL_ON_EXIT_ELEMENT;
            string onLogoffElement = PNAClientKeys.SHORTCUT_REMOVAL_ON_LOGOFF_ELEMENT;
            string refreshElement = PNAClientKeys.SHORTCUT_REMOVAL_REFRESH_ELEMENT;

            cfg.OnExit = ParseBool(settings.GetValue(onExitElement),
                                   false, errorRecorder, onExitElement);
            cfg.OnLogoff = ParseBool(settings.GetValue(onLogoffElement),
                                     false, errorRecorder, onLogoffElement);
            cfg.DeleteUserShortcuts = ParseBool(settings.GetValue(refreshElement),
                                                false,
                                                errorRecorder, refreshElement);

            string element = PNAClientKeys.REFRESH_APP_NAME;
            string depthAttribute = PNAClientKeys.DIRECTORY_DEPTH_NAME;
            // The attribute is looked up by element key rather than through a node. Its errors are
            // recorded under REFRESH_APP_NAME together with the attribute name.
            string depthString
                = settings.GetAttributeValue(refreshElement, depthAttribute);
            int errorNum = 1;
            if (depthString == null)
            {
                // A missing depth attribute gives depth 0 with no error.
                cfg.FolderDepth = 0;
            }
            else
            {
                depthString = depthString.Trim();
                try
                {
                    // The trimmed depth is parsed directly into FolderDepth. Example: "-2" is
                    // first stored, then recorded as an error and reset to 0, and "abc" is
                    // recorded and gives 0. Overflow is not caught.
                    cfg.FolderDepth = System.Int32.Parse(depthString);
                    if (cfg.FolderDepth < 0)
                    {
                        errorRecorder.RecordPNAClientParseError(errorNum, element, 
                                                                depthAttribute, depthString);
                        cfg.FolderDepth = 0;
                    }
                }
                catch (FormatException)
                {
                    errorRecorder.RecordPNAClientParseError(errorNum, element, 
                                                            depthAttribute, depthString);
                    cfg.FolderDepth = 0;
                }
            }

        }

        /// <summary>
        /// Transforms a String into a resulting Desktop Integration options.
        /// Valid Strings are ADD, IGNORE, and REPLACE. If null, it uses the defaultValue
        /// given.
        /// </summary>
        /// <param name="s">
        /// A String representing a value. If null, it uses the defaultValue.        
        /// </param>
        /// <param name="defaultValue">Value to use if String is null.</param>
        /// <param name="errorRecorder">For recording any parsing errors that occur.</param>
        /// <param name="elementName">The element being parse from</param>
        /// <returns>The appropriate Desktop Integration Option for this string.</returns>
        private static DesktopIntegrationOptions ParseDIOption(string s,
                                              DesktopIntegrationOptions defaultValue,
                                              ErrorRecorder errorRecorder, string elementName)
        {
            // If string doesn't exist, return default.
            if (s == null)
            {
                // A missing value returns the caller's default without recording anything.
                return defaultValue;
            }
            else
            {
                // string exists, so parse it.
                if (s.ToUpper().Equals(PNAClientKeys.DI_ADD))
                {
                    // The string is upper-cased before each comparison, so the match against the
                    // three option constants ignores case in the input.
                    return DesktopIntegrationOptions.ADD;
                }
                else if (s.ToUpper().Equals(PNAClientKeys.DI_IGNORE))
                {
                    return DesktopIntegrationOptions.IGNORE;
                }
                else if (s.ToUpper().Equals(PNAClientKeys.DI_REPLACE))
                {
                    return DesktopIntegrationOptions.REPLACE;
                }
                // to here, we know something is wrong, add error and return default value.

                int errorNum = 4;
                // Any other value records an error under the element name and still returns the
                // caller's default. For both callers here that default is ADD.
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, s); 
                return defaultValue;
            }
        }
        
        /// <summary>
        /// Accepts exactly one true and one false spelling, compared after the input is
        /// upper-cased. A null returns the default silently. Any other text records INVALID_BOOL
        /// against the element and returns the default. Example: with default true, an invalid
        /// value returns true and adds one error.
        /// </summary>
        private static bool ParseBool(String s, bool defaultValue, 
                                      ErrorRecorder errorRecorder, string elementName)
        {
            if (s == null) 
            {
                return defaultValue;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.CONFIG_BOOLSTR_TRUE_1))
            {
                return true;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.CONFIG_BOOLSTR_FALSE_1))
            {
                return false;
            }
            else
            {
                int errorNum = (int)ConfigParseErrors.INVALID_BOOL;
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, s);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// Same rules as the three-argument overload, but the recorded error also names the
        /// attribute, so reports can point at an attribute rather than only at its element.
        /// </summary>
        private static bool ParseBool(String s, bool defaultValue, 
                                      ErrorRecorder errorRecorder, string elementName, 
                                      string attributeName)
        {
            if (s == null) 
            {
                return defaultValue;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.CONFIG_BOOLSTR_TRUE_1))
            {
                return true;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.CONFIG_BOOLSTR_FALSE_1))
            {
                return false;
            }
            else
            {
                int errorNum = (int)ConfigParseErrors.INVALID_BOOL;
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, attributeName, s);
                return defaultValue;
            }
        }

        /// <summary>
        /// LOGOFF serves as both the value for a missing attribute and the fallback for an unknown
        /// one. Only an unknown value records an error, which names the element and the attribute.
        /// </summary>
        private static SmartcardRemovalOptions ParseSmartcardRemovalOption(String s, 
            ErrorRecorder errorRecorder, String element, String attribute)  
        {
            if (s == null) 
            {
                return SmartcardRemovalOptions.LOGOFF;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.SCPROMPT_ONREMOVE_LOGOFF))
            {
                return SmartcardRemovalOptions.LOGOFF;
            }
            else if (s.ToUpper().Equals(PNAClientKeys.SCPROMPT_ONREMOVE_DISCONNECT))
            {
                return SmartcardRemovalOptions.DISCONNECT;
            }
            else
            {
                int errorNum = 3;
                errorRecorder.RecordPNAClientParseError(errorNum, element, attribute, s);
                return SmartcardRemovalOptions.LOGOFF;
            }
        }

        private static bool EqualIgnoreCase(string a, string b)
        {
            // String.Compare with ignoreCase true performs a culture-sensitive comparison that
            // ignores case, using the current culture.
            return String.Compare(a, b, true) == 0;
        }

        private static bool IsInList(string element, IEnumerable list)
        {
            // A linear scan that returns on the first case-insensitive match.
            foreach (string s in list)
            {
                if (EqualIgnoreCase(element, s))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits the source into accepted and rejected strings while keeping their order.
        /// Duplicates are kept in either output. badValues is always a new list, never null, so
        /// callers can check Count directly, and the accepted strings are returned as a typed
        /// string array.
        /// </summary>
        private static string[] FilterStrings(IEnumerable source, IEnumerable filter, 
	        out List<string> badValues)
        {
            ArrayList arrayList = new ArrayList();
            badValues = new List<string>();
            foreach (string s in source)
            {
                if (IsInList(s, filter))
                {
                    arrayList.Add(s);
                }
                else
                {
                    badValues.Add(s);
                }
            }
            return (string[])arrayList.ToArray(typeof(String));
        }

        private static void LogErrors(ErrorRecorder errorRecorder, int errorNum, string element,  
                                      List<string> badValues)
        {
            // Records one error per rejected value, all with the same number and element, so three
            // bad names give three entries.
            foreach (string s in badValues)
            {
                errorRecorder.RecordPNAClientParseError(errorNum, element, s);
            }
        }
    }
}
