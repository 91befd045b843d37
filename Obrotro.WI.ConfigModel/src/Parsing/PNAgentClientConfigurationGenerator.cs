/*
 * Writes the values held in a PNAClientConfiguration object back into its XML settings document
 * and returns the resulting text. GetPNAClientConfiguration finds or adds the root element and
 * then calls SavePNAClientConfiguration. That method passes each section of the object to a Save
 * method, which finds its element under the root, writes values and attributes through the shared
 * PNAClientConfigurationDocument, and restores the expected child order with ReorderChildren. Most
 * boolean attributes go through SetBoolAttribute, which writes them only when they differ from a
 * given default. Optional session sections are removed when they defer to the server or end up
 * empty.
 */
using System;
using System.Collections;
using System.Xml;

using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.UI;
using Obrotro.WI.ConfigModel.PNAClient.Session;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.ConfigModel.Authentication;


namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// Provides methods to generate the PNAClient configuration.
    /// </summary>
    public class PNAgentClientConfigurationGenerator
    {
        /// <summary>
        /// Every member is static, so the private constructor only stops callers from creating
        /// instances.
        /// </summary>
        private PNAgentClientConfigurationGenerator() { }

        /// <summary>
        /// PNAgent client configuration is stored in the nfuse section of the web.config file.
        /// This method will update an existing web.config file to contain the updated settings present in the PNAClientConfiguration object.
        /// All other settings in nfuse, will remain unchanged
        /// </summary>
        /// <param name="config">The client configuration object</param>
        /// <returns>A string that represents the new nfuse section of web.config file</returns>
        public static string GetPNAClientConfiguration(PNAClientConfiguration config)
        {
            // All later edits go to the document returned by config.Settings, and its Config text
            // is what the method returns.
            PNAClientConfigurationDocument doc = config.Settings;

            // The root is looked up with GetSingleNode and checked for null here, so a settings
            // document that has no root yet still gets one before any section is written.
            XmlNode rootNode = doc.GetSingleNode(PNAClientKeys.ROOT_NAME);
            if (rootNode == null)
            {
                rootNode = doc.Append(PNAClientKeys.ROOT_NAME);
            }
            // The xmlns:xsi attribute is added if missing and then always set, so a root that
            // already carries a different value ends up with this schema-instance namespace as
            // well.
            XmlAttribute attribute = doc.GetAttribute(rootNode, "xmlns:xsi");
            if (attribute == null)
            {
                attribute = doc.AppendAttribute(rootNode, "xmlns:xsi");
            }
            doc.SetAttributeValue(attribute, "http://www.w3.org/2000/10/XMLSchema-instance");
            // Every section writer runs against this root before the reorder below, so children it
            // adds are sorted together with those that were already there.
            SavePNAClientConfiguration(rootNode, doc, config);

            // ROOT_NAMES gives the order of the root's children. Sections appended during saving
            // may land at the end, and this step moves them back into that order before the text
            // is read out.
            doc.ReorderChildren(rootNode, PNAClientKeys.ROOT_NAMES);
            return doc.Config;
        }



        /// <summary>
        /// Saves the pnaclient portion of the configuration file
        /// </summary>
        /// <param name="rootNode">The root node of the client settings</param>
        /// <param name="settings">The client settings</param>
        /// <param name="config">The client configuration</param>
        private static void SavePNAClientConfiguration(XmlNode rootNode, PNAClientConfigurationDocument settings, PNAClientConfiguration config)
        {
            // The section writers each touch their own child of the root, so their order here
            // mostly does not matter. The exception is the last call, which must come after
            // SaveRequestSettings.
            SaveLogonSettings(rootNode, config.LogonConfig, settings);
            SaveUISettings(rootNode, config.UIConfig, settings);
            SaveShortcutDisplaySettings(rootNode, config.ShortcutDisplayConfig, settings);
            SaveDISettings(rootNode, config.DIConfig, settings);
            SaveSessionSettings(rootNode, config.SessionConfig, settings);
            SaveConfigSourceSettings(rootNode, config.ConfigSource, settings);
            SaveRequestSettings(rootNode, config.RequestConfig, settings);
            SaveReconnectSettings(rootNode, config.ReconnectConfig, settings);
            SaveShortcutRemovalSettings(rootNode, config.ShortcutRemovalConfig, settings);
            SaveFailover(rootNode, config.FailoverConfig, settings);
            // SaveAppAccess takes no part of config. It writes the same fixed text every time.
            SaveAppAccess(rootNode, settings);
            SaveChangePasswordSettings(rootNode, config.ChangePassword, settings);
            // This call looks up the request element again with GetChildNode and reuses
            // config.RequestConfig. It reorders that element with REQUEST_NAMES_4_6, which
            // replaces the order SaveRequestSettings applied with REQUEST_NAMES, so the call has
            // to stay after it.
            SaveChangePasswordRequestSettings(settings.GetChildNode(rootNode, PNAClientKeys.REQUEST_NAME), config.RequestConfig.ChangePassword, settings);
        }

        /// <summary>
        /// Saves the logon settings.
        /// </summary>
        /// <param name="root">The root node of the client settings</param>
        /// <param name="config">The logon config.</param>
        /// <param name="settings">The client settings</param>
        private static void SaveLogonSettings(XmlNode root, PNAClient.Authentication.Logon config, PNAClientConfigurationDocument settings)
        {
            XmlNode node = settings.GetChildNode(root, PNAClientKeys.LOGON_NAME);
            // The modifiable attribute defaults to true, so it is only written, as "false", when
            // the logon settings are locked.
            SetBoolAttribute(node, "modifiable", config.Modifiable, true, settings);
            // forcedefault is derived as the opposite of Modifiable. With Modifiable true both
            // attributes are removed. With Modifiable false the node gets modifiable="false" and
            // forcedefault="true".
            SetBoolAttribute(node, "forcedefault", !config.Modifiable, false, settings);

            // Prompt settings
            settings.SetValue(settings.GetChildNode(node, PNAClientKeys.SUPPORT_NDS_NAME), GetBoolString(config.Prompt.SupportNDS));
            // Each prompt flag is written as the literal text "true" or "false" by GetBoolString.
            settings.SetValue(settings.GetChildNode(node, PNAClientKeys.SAVE_PASSWORD_NAME), GetBoolString(config.Prompt.EnableSavePassword));


            // Single sign on settings
            settings.SetValue(settings.GetChildNode(node, PNAClientKeys.ENABLE_KERBEROS_NAME), GetBoolString(config.SingleSignOn.EnforceKerberos));

            // Smartcard logon settings
            SmartcardPromptLogon smartcardPromptLogon = config.SmartcardPrompt;
            // The smartcard prompt has two elements. The capture-PIN flag gets a value only, while
            // the auto-logon element also carries the onremove attribute set just below.
            settings.SetValue(settings.GetChildNode(node, PNAClientKeys.CAPTURE_SC_PIN_NAME), GetBoolString(smartcardPromptLogon.CaptureSmartcardPin));
            XmlNode autoLogonNode = settings.GetChildNode(node, PNAClientKeys.SC_PROMPT_AUTOLOGON_NAME);
            settings.SetValue(autoLogonNode, GetBoolString(smartcardPromptLogon.EnableAutoLogon));
            // The removal choice is written onto the auto-logon element, not onto a separate
            // element.
            SetSmartcardRemovalAttribute(autoLogonNode, smartcardPromptLogon.OnRemove, settings);

            // The NDS tree element sits one level down, under the NDS settings element, so both
            // are resolved in turn.
            XmlNode ndsSettings = settings.GetChildNode(node, PNAClientKeys.NDS_SETTINGS_NAME);
            XmlNode ndsTreeNode = settings.GetChildNode(ndsSettings, PNAClientKeys.NDS_TREE_NAME);
            string ndsDefaultTree = config.Prompt.NDSDefaultTree;
            // A null default tree is written as an empty string, so the element gets empty text
            // rather than being passed null.
            settings.SetValue(ndsTreeNode, (ndsDefaultTree == null) ? "" : ndsDefaultTree);

            // The logon-method elements are rebuilt after the other logon values and before the
            // reorder. Otherwise the reorder would sort the old set of method elements.
            SetEnabledLogonMethods(node, config, settings);

            // LOGON_NAMES fixes the order of the logon element's children after the writes above.
            settings.ReorderChildren(node, PNAClientKeys.LOGON_NAMES);
        }

        /// <summary>
        /// Sets the save settings according to logon type settings.
        /// </summary>
        /// <param name="logonNode">The logon settings node.</param>
        /// <param name="config">The logon type settings.</param>
        /// <param name="settings">The client settings.</param>
        private static void SetEnabledLogonMethods(XmlNode logonNode, PNAClient.Authentication.Logon config, PNAClientConfigurationDocument settings)
        {
            // Methods that are enabled but not default are collected here in the order they are
            // examined. The default is kept apart so that it can be written last.
            ArrayList enabled = new ArrayList();
            string defaultMethod = null;

            ExamineLogonMethod(config.Anonymous, "anonymous", enabled, ref defaultMethod);
            SSOnCredentialType credType = config.SingleSignOn.CredentialType;
            // Only the name of single sign-on depends on its credential type. An NT credential
            // type gives "nt_sson" and any other type gives "sson".
            string singleSignOnMethod = credType == SSOnCredentialType.NT ? "nt_sson" : "sson";
            // The examination order is anonymous, prompt, single sign-on, smartcard prompt,
            // smartcard single sign-on. If several enabled methods are marked default, the last
            // one examined becomes the default, and the earlier ones are added to neither output.
            ExamineLogonMethod(config.Prompt, "prompt", enabled, ref defaultMethod);
            ExamineLogonMethod(config.SingleSignOn, singleSignOnMethod, enabled, ref defaultMethod);
            ExamineLogonMethod(config.SmartcardPrompt, "smartcard_prompt", enabled, ref defaultMethod);
            ExamineLogonMethod(config.SmartcardSingleSignOn, "smartcard_sson", enabled, ref defaultMethod);

            // At least one enabled method must be marked default. Otherwise a
            // ConfigurationException is thrown before any existing method element is removed.
            if (defaultMethod == null)
            {
                throw new ConfigurationException("There must be a default logon method");
            }

            // The existing method elements are cleared before the new set is added, so a method
            // that has been disabled does not stay in the file. This call passes only the element
            // key, not logonNode.
            settings.RemoveNodes(PNAClientKeys.LOGON_METHOD_ELEMENT);

            // Worked example, assuming Prepend puts each element first. With anonymous and sson
            // enabled and prompt as default, enabled holds anonymous then sson. The loop gives
            // sson, anonymous, and the final prepend gives prompt, sson, anonymous.
            foreach (string method in enabled)
            {
                settings.Prepend(logonNode, PNAClientKeys.LOGON_METHOD_NAME, method);
            }

            // The default method is prepended after the loop, which puts it ahead of every enabled
            // method.
            settings.Prepend(logonNode, PNAClientKeys.LOGON_METHOD_NAME, defaultMethod);
        }

        /// <summary>
        /// Examines each logon method.
        /// </summary>
        /// <param name="method">Logon method setting.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="enabled">List of enabled methods.</param>
        /// <param name="defaultMethod">Stores the default method.</param>
        private static void ExamineLogonMethod(LogonMethod method, string methodName, ArrayList enabled, ref string defaultMethod)
        {
            // Disabled methods are skipped whether or not they are marked default, so a default
            // that is also disabled leaves defaultMethod unchanged.
            if (method.Enabled)
            {
                if (method.DefaultMethod)
                {
                    // A default method overwrites any default found earlier and is not added to
                    // the enabled list, so it is never written twice.
                    defaultMethod = methodName;
                }
                else
                {
                    enabled.Add(methodName);
                }
            }
        }

        /// <summary>
        /// Saves the change password settings.
        /// </summary>
        /// <param name="root">The root node of the client settings.</param>
        /// <param name="config">The change password config.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveChangePasswordSettings(XmlNode root, ChangePassword config, PNAClientConfigurationDocument settings)
        {
            // Both value elements sit under the single change-password element.
            XmlNode mainNode = settings.GetChildNode(root, PNAClientKeys.CHANGE_PASSWORD_NAME);
            XmlNode allowNode = settings.GetChildNode(mainNode, PNAClientKeys.ALLOW_CHANGE_PASSWORD_NAME);
            XmlNode methodNode = settings.GetChildNode(mainNode, PNAClientKeys.CHANGE_PASSWORD_METHOD_NAME);

            // NEVER and any other value are written as "Never".
            string allowValue = "Never";
            // Only EXPIRED_ONLY and ALWAYS change the preset "Never". Any other enum value,
            // including NEVER, keeps it.
            if (config.AllowChangePassword == AllowChangePassword.EXPIRED_ONLY) allowValue = "Expired-Only";
            else if (config.AllowChangePassword == AllowChangePassword.ALWAYS) allowValue = "Always";
            settings.SetValue(allowNode, allowValue);


            // Work out the change password method and set the value.
            string methodValue;

            // These locals hold the exact text written for each method. The default case reuses
            // the Direct-Only text.
            string directOny = "Direct-Only";
            string proxyOnly = "Proxy";
            string directWithFallback = "Direct-With-Fallback";

            // Any ChangePasswordMethod value other than the three listed falls to the default case
            // and is written as "Direct-Only", so the element always gets a value.
            switch (config.ChangePasswordMethod)
            {
                case ChangePasswordMethod.DIRECT_ONLY:
                    methodValue = directOny;
                    break;
                case ChangePasswordMethod.PROXY:
                    methodValue = proxyOnly;
                    break;
                case ChangePasswordMethod.DIRECT_WITH_FALLBACK:
                    methodValue = directWithFallback;
                    break;
                default:
                    methodValue = directOny;
                    break;
            }
            settings.SetValue(methodNode, methodValue);

        }

        /// <summary>
        /// Saves the UI settings.
        /// </summary>
        /// <param name="root">The root node of the client settings.</param>
        /// <param name="config">The user inteface config.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveUISettings(XmlNode root, UserInterface config, PNAClientConfigurationDocument settings)
        {
            // Each UI flag becomes one child element with "true" or "false" text. The UI element
            // carries no attributes.
            XmlNode uiNode = settings.GetChildNode(root, PNAClientKeys.UI_NAME);

            settings.SetValue(settings.GetChildNode(uiNode, PNAClientKeys.SERVER_SETTINGS_NAME), GetBoolString(config.ServerSettings));
            settings.SetValue(settings.GetChildNode(uiNode, PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_NAME), GetBoolString(config.ShortcutDisplaySettings));
            settings.SetValue(settings.GetChildNode(uiNode, PNAClientKeys.REFRESH_SETTINGS_NAME), GetBoolString(config.RefreshSettings));
            settings.SetValue(settings.GetChildNode(uiNode, PNAClientKeys.RECONNECT_SETTINGS_NAME), GetBoolString(config.ReconnectSettings));

            // UI_NAMES gives the order of the four flag elements.
            settings.ReorderChildren(uiNode, PNAClientKeys.UI_NAMES);
        }

        /// <summary>
        /// Saves the special folder redirection settings.
        /// </summary>
        /// <param name="root">The root node containing the special folder redirection settings.</param>
        /// <param name="config">The special folder redirection settings to save.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveSpecialFolderRedirectionSettings(XmlNode root, PNAClient.Session.SpecialFolderRedirection config, PNAClientConfigurationDocument settings)
        {
            // Unlike most elements here, modifiable is set directly from Customizable and is
            // always written, whether it is true or false.
            XmlNode specialFolderRedirectionNode = settings.GetChildNode(root, PNAClientKeys.SPECIAL_FOLDER_REDIRECTION_NAME);
            settings.SetAttributeValue(specialFolderRedirectionNode, "modifiable", GetBoolString(config.Customizable));
            XmlNode specialFolderRedirectionEnabledNode = settings.GetChildNode(specialFolderRedirectionNode, PNAClientKeys.ENABLED_NAME);
            // No reorder follows, and this element is sorted later as part of the session options
            // reorder.
            settings.SetValue(specialFolderRedirectionEnabledNode, GetBoolString(config.Enabled));

        }

        /// <summary>
        /// Writes the desktop, start-menu and system-tray display settings under the folder-display
        /// element, then sorts that element's children with FOLDER_DISPLAY_NAMES.
        /// </summary>
        private static void SaveShortcutDisplaySettings(XmlNode root, ShortcutDisplay config, PNAClientConfigurationDocument settings)
        {
            XmlNode displayNode = settings.GetChildNode(root, PNAClientKeys.FOLDER_DISPLAY_NAME);

            SaveDesktopSettings(displayNode, config.DesktopConfig, settings);
            SaveStartMenuSettings(displayNode, config.MenuConfig, settings);
            SaveSysTraySettings(displayNode, config.SysTrayConfig, settings);

            settings.ReorderChildren(displayNode, PNAClientKeys.FOLDER_DISPLAY_NAMES);
        }

        /// <summary>
        /// Writes the desktop shortcut settings. The enabled flag and the folder name each carry
        /// modifiable and forcedefault attributes, written only when they differ from true and
        /// false respectively.
        /// </summary>
        private static void SaveDesktopSettings(XmlNode displayNode, Desktop config, PNAClientConfigurationDocument settings)
        {
            XmlNode desktopNode = settings.GetChildNode(displayNode, PNAClientKeys.DESKTOP_DISPLAY_NAME);
            XmlNode enabledNode = settings.GetChildNode(desktopNode, PNAClientKeys.ENABLED_NAME);
            // Enabled is a value with its own Modifiable and ForceDefault flags, so the text and
            // both attributes come from the same object.
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);

            // The folder name sits one level below the icon element, so both elements are resolved
            // in turn.
            XmlNode iconNode = settings.GetChildNode(desktopNode, PNAClientKeys.ICON_NAME);
            XmlNode nameNode = settings.GetChildNode(iconNode, PNAClientKeys.NAME_NAME);
            string folderName = config.FolderName.Value;
            // A null folder name is written as an empty string.
            settings.SetValue(nameNode, (folderName == null) ? "" : folderName);
            SetBoolAttribute(nameNode, "modifiable", config.FolderName.Modifiable, true, settings);
            SetBoolAttribute(nameNode, "forcedefault", config.FolderName.ForceDefault, false, settings);

            // DESKTOP_DISPLAY_NAMES sorts the enabled and icon children after the writes.
            settings.ReorderChildren(desktopNode, PNAClientKeys.DESKTOP_DISPLAY_NAMES);
        }

        /// <summary>
        /// Writes the start-menu shortcut settings in the same way as the desktop, and also sets a
        /// root attribute on the root-folder element from InProgramsMenu.
        /// </summary>
        private static void SaveStartMenuSettings(XmlNode displayNode, StartMenu config, PNAClientConfigurationDocument settings)
        {
            XmlNode menuNode = settings.GetChildNode(displayNode, PNAClientKeys.MENU_DISPLAY_NAME);
            XmlNode enabledNode = settings.GetChildNode(menuNode, PNAClientKeys.ENABLED_NAME);
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);

            XmlNode rootFolderNode = settings.GetChildNode(menuNode, PNAClientKeys.ROOT_FOLDER_NAME);
            // The root attribute is read before the folder value is written, and both branches
            // below create it if it is missing.
            XmlAttribute rootAttribute = settings.GetAttribute(rootFolderNode, "root");
            string folderName = config.FolderName.Value;
            bool inPrograms = config.InProgramsMenu;
            settings.SetValue(rootFolderNode, (folderName == null) ? "" : folderName);
            SetBoolAttribute(rootFolderNode, "modifiable", config.FolderName.Modifiable, true, settings);
            SetBoolAttribute(rootFolderNode, "forcedefault", config.FolderName.ForceDefault, false, settings);
            // After this branch the root attribute always exists. It holds "programs" when the
            // folder sits inside the programs menu and an empty string otherwise, so it is never
            // removed.
            if (inPrograms)
            {
                if (rootAttribute == null)
                {
                    rootAttribute = settings.AppendAttribute(rootFolderNode, "root");
                }
                settings.SetAttributeValue(rootAttribute, "programs");
            }
            else
            {
                if (rootAttribute == null)
                {
                    rootAttribute = settings.AppendAttribute(rootFolderNode, "root");
                }
                settings.SetAttributeValue(rootAttribute, "");
            }

            // MENU_DISPLAY_NAMES sorts the enabled and root-folder children.
            settings.ReorderChildren(menuNode, PNAClientKeys.MENU_DISPLAY_NAMES);
        }

        /// <summary>
        /// The system tray has only an enabled flag with its two attributes, and no reorder
        /// follows.
        /// </summary>
        private static void SaveSysTraySettings(XmlNode displayNode, SystemTray config, PNAClientConfigurationDocument settings)
        {
            XmlNode sysTrayNode = settings.GetChildNode(displayNode, PNAClientKeys.SYSTRAY_DISPLAY_NAME);
            XmlNode enabledNode = settings.GetChildNode(sysTrayNode, PNAClientKeys.ENABLED_NAME);
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);
        }

        /// <summary>
        /// Writes the start-menu and desktop desktop-integration choices as element text.
        /// SetDIOptionElement throws for an unknown option, so an invalid value stops saving
        /// partway through.
        /// </summary>
        private static void SaveDISettings(XmlNode root, DesktopIntegration config, PNAClientConfigurationDocument settings)
        {
            XmlNode diNode = settings.GetChildNode(root, PNAClientKeys.DI_NAME);
            SetDIOptionElement(diNode, PNAClientKeys.START_MENU_NAME, config.StartMenu, settings);
            SetDIOptionElement(diNode, PNAClientKeys.DESKTOP_NAME, config.Desktop, settings);

            // DI_NAMES sorts the two option elements after they are written.
            settings.ReorderChildren(diNode, PNAClientKeys.DI_NAMES);
        }

        /// <summary>
        /// Writes the session options. Each sub-writer may add or remove its own element, and the
        /// session element itself is removed if nothing is left in it.
        /// </summary>
        private static void SaveSessionSettings(XmlNode root, Session config, PNAClientConfigurationDocument settings)
        {
            XmlNode sessionNode = settings.GetChildNode(root, PNAClientKeys.SESSION_OPTIONS_NAME);

            // The first four writers may each remove their own element when it defers to the
            // server or is not customizable, which is why the emptiness check comes after all of
            // them.
            SaveTransparentKeyPassthroughOptions(sessionNode, config.KeyPassthroughConfig, settings);
            SaveAudioOptions(sessionNode, config.AudioConfig, settings);
            SaveColorOptions(sessionNode, config.ColorConfig, settings);
            SaveWindowSizeOptions(sessionNode, config.WindowSizeConfig, settings);
            SaveSpecialFolderRedirectionSettings(sessionNode, config.SpecialFolderRedirectionConfig, settings);
            // The template element is resolved with GetChildNode before the choice is made, so a
            // "default.ica" setting removes it rather than leaving it in place.
            XmlNode templateNode = settings.GetChildNode(sessionNode, PNAClientKeys.TEMPLATE_FILE_NAME);
            // The literal is the receiver of Equals, so a null TemplateFile does not throw. It
            // goes to the else branch and is passed to SetValue as it is.
            if ("default.ica".Equals(config.TemplateFile))
            {
                settings.RemoveSingleNode(templateNode);
            }
            else
            {
                settings.SetValue(templateNode, config.TemplateFile);
            }

            // The check runs after the template decision. For example, if every sub-writer removed
            // its element and the template was "default.ica", the whole session element is
            // dropped.
            if (settings.HasNoChildNodes(sessionNode))
            {
                settings.RemoveSingleNode(sessionNode);
            }
            else
            {
                settings.ReorderChildren(sessionNode, PNAClientKeys.SESSION_OPTIONS_NAMES);
            }
        }

        /// <summary>
        /// Writes key passthrough choices as a list of option values. When the server default is
        /// used, the element is removed instead of being written.
        /// </summary>
        private static void SaveTransparentKeyPassthroughOptions(XmlNode sessionNode, TransparentKeyPassthrough config, PNAClientConfigurationDocument settings)
        {
            // GetSingleNode is used here, unlike GetChildNode, so that a missing element can be
            // told apart and only created when there is something to write.
            XmlNode keyPassthroughNode = settings.GetSingleNode(sessionNode, PNAClientKeys.KEY_PASSTHROUGH_NAME);

            if (config.UseServerDefault)
            {
                if (keyPassthroughNode != null)
                {
                    settings.RemoveSingleNode(keyPassthroughNode);
                }
            }
            else
            {
                // The options are gathered in a fixed order: local, remote, fullscreenonly. If no
                // flag is set the list is empty, and the element is still created and passed an
                // empty list.
                ArrayList options = new ArrayList();

                if (config.Local)
                {
                    options.Add("local");
                }
                if (config.Remote)
                {
                    options.Add("remote");
                }
                if (config.FullScreenOnly)
                {
                    options.Add("fullscreenonly");
                }

                if (keyPassthroughNode == null)
                {
                    keyPassthroughNode = settings.Append(sessionNode, PNAClientKeys.KEY_PASSTHROUGH_NAME);
                }

                // SetValues receives the whole list at once, with each entry under the
                // OPTIONS_NAME key.
                settings.SetValues(keyPassthroughNode, PNAClientKeys.OPTIONS_NAME, options);
            }
        }

        /// <summary>
        /// Writes audio choices in the same way as key passthrough. It removes the element for the
        /// server default and otherwise writes the chosen levels.
        /// </summary>
        private static void SaveAudioOptions(XmlNode sessionNode, Audio config, PNAClientConfigurationDocument settings)
        {
            XmlNode audioNode = settings.GetSingleNode(sessionNode, PNAClientKeys.AUDIO_NAME);

            if (config.UseServerDefault)
            {
                if (audioNode != null)
                {
                    settings.RemoveSingleNode(audioNode);
                }
            }
            else
            {
                // The levels are added in the fixed order high, medium, low, off, with one entry
                // per flag that is set.
                ArrayList options = new ArrayList();

                if (config.High)
                {
                    options.Add("high");
                }
                if (config.Medium)
                {
                    options.Add("medium");
                }
                if (config.Low)
                {
                    options.Add("low");
                }
                if (config.Off)
                {
                    options.Add("off");
                }

                if (audioNode == null)
                {
                    audioNode = settings.Append(sessionNode, PNAClientKeys.AUDIO_NAME);
                }

                settings.SetValues(audioNode, PNAClientKeys.OPTIONS_NAME, options);
            }
        }

        /// <summary>
        /// Writes the color choices in the same way. Each flag that is set adds one entry to the
        /// option list.
        /// </summary>
        private static void SaveColorOptions(XmlNode sessionNode, Color config, PNAClientConfigurationDocument settings)
        {
            XmlNode colorsNode = settings.GetSingleNode(sessionNode, PNAClientKeys.COLOR_DEPTH_NAME);

            if (config.UseServerDefault)
            {
                if (colorsNode != null)
                {
                    settings.RemoveSingleNode(colorsNode);
                }
            }
            else
            {
                // The flags map to the strings "1", "2", "4" and "8", in the order Colors16,
                // Colors256, HighColor, TrueColor, so a selection of Colors256 and TrueColor
                // writes "2" then "8".
                ArrayList options = new ArrayList();

                if (config.Colors16)
                {
                    options.Add("1");
                }
                if (config.Colors256)
                {
                    options.Add("2");
                }
                if (config.HighColor)
                {
                    options.Add("4");
                }
                if (config.TrueColor)
                {
                    options.Add("8");
                }

                if (colorsNode == null)
                {
                    colorsNode = settings.Append(sessionNode, PNAClientKeys.COLOR_DEPTH_NAME);
                }

                settings.SetValues(colorsNode, PNAClientKeys.OPTIONS_NAME, options);
            }
        }

        /// <summary>
        /// When the window size is customizable, this writes the modes, area percentages and fixed
        /// dimensions under one options element. Otherwise it removes the display-size element.
        /// </summary>
        private static void SaveWindowSizeOptions(XmlNode sessionNode, WindowSize config, PNAClientConfigurationDocument settings)
        {
            XmlNode displayNode = settings.GetSingleNode(sessionNode, PNAClientKeys.DISPLAY_SIZE_NAME);

            if (config.Customizable)
            {
                XmlNode optionsNode;

                // A new display-size element gets a new options child at once. For an existing
                // one, the options child is looked up instead.
                if (displayNode == null)
                {
                    displayNode = settings.Append(sessionNode, PNAClientKeys.DISPLAY_SIZE_NAME);
                    optionsNode = settings.Append(displayNode, PNAClientKeys.OPTIONS_NAME);
                }
                else
                {
                    optionsNode = settings.GetSingleNode(displayNode, PNAClientKeys.OPTIONS_NAME);
                }

                // Each of these writers clears its own child kind before appending, so stale
                // entries from an earlier save are replaced rather than added to.
                SaveWindowModeOptions(optionsNode, config.Modes, settings);
                SaveWindowAreaOptions(optionsNode, config.Areas, settings);
                // This is the overload that takes a DimensionsList, not the recursive call with a
                // WindowSize.
                SaveWindowSizeOptions(optionsNode, config.Sizes, settings);

                // If no mode, area or dimension was written, the whole display-size element is
                // removed, not just the empty options element.
                if (settings.HasNoChildNodes(optionsNode))
                {
                    settings.RemoveSingleNode(displayNode);
                }
            }
            else
            {
                if (displayNode != null)
                {
                    settings.RemoveSingleNode(displayNode);
                }
            }
        }

        /// <summary>
        /// Adds one mode element for each of seamless and fullscreen that is enabled. Both, one or
        /// none may be written.
        /// </summary>
        private static void SaveWindowModeOptions(XmlNode optionsNode, Mode config, PNAClientConfigurationDocument settings)
        {
            settings.RemoveNodes(optionsNode, PNAClientKeys.MODE_NAME);
            if (config.Seamless)
            {
                settings.Append(optionsNode, PNAClientKeys.MODE_NAME, "seamless");
            }
            if (config.Fullscreen)
            {
                settings.Append(optionsNode, PNAClientKeys.MODE_NAME, "fullscreen");
            }
        }

        /// <summary>
        /// Writes one percentage element per area in list order, using the number's default
        /// ToString text.
        /// </summary>
        private static void SaveWindowAreaOptions(XmlNode optionsNode, AreaList config, PNAClientConfigurationDocument settings)
        {
            settings.RemoveNodes(optionsNode, PNAClientKeys.PERCENT_NAME);

            foreach (Area area in config.List)
            {
                settings.Append(optionsNode, PNAClientKeys.PERCENT_NAME, area.Percentage.ToString());
            }
        }

        /// <summary>
        /// Writes one dimension element per entry, each holding a width child and then a height
        /// child.
        /// </summary>
        private static void SaveWindowSizeOptions(XmlNode optionsNode, DimensionsList config, PNAClientConfigurationDocument settings)
        {
            // The key constant is used exactly as PNAClientKeys spells it, and the same constant
            // is used for the appends below.
            settings.RemoveNodes(optionsNode, PNAClientKeys.DIMENSI0N_NAME);

            foreach (Dimensions dimensions in config.List)
            {
                XmlNode size = settings.Append(optionsNode, PNAClientKeys.DIMENSI0N_NAME);
                settings.Append(size, PNAClientKeys.WIDTH_NAME, dimensions.Width.ToString());
                settings.Append(size, PNAClientKeys.HEIGHT_NAME, dimensions.Height.ToString());
            }
        }

        /// <summary>
        /// Saves the configuration source settings.
        /// </summary>
        /// <param name="root">The root node of the client settings.</param>
        /// <param name="config">The configuration source config.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveConfigSourceSettings(XmlNode root, ConfigurationSource config, PNAClientConfigurationDocument settings)
        {
            // The refresh element is resolved before the location is written, so both children
            // exist before the two reorders at the end.
            XmlNode cfNode = settings.GetChildNode(root, PNAClientKeys.CONFIG_FILE_NAME);
            XmlNode refreshNode = settings.GetChildNode(cfNode, PNAClientKeys.REFRESH_NAME);

            SaveRedirectableURLSettings(cfNode, config.Source, settings);
            // The enumeration and launch refresh flags are written with the same helper, and each
            // gets its own value and attributes.
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_ENUM_NAME, config.Refresh.OnApplicationEnumeration, settings);
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_START_NAME, config.Refresh.OnApplicationLaunch, settings);
            SaveRefreshByPollSettings(refreshNode, config.Refresh.Poll, settings);

            // Both the config-file element and its refresh child are sorted, each with its own
            // name list.
            settings.ReorderChildren(cfNode, PNAClientKeys.CONFIG_FILE_NAMES);
            settings.ReorderChildren(refreshNode, PNAClientKeys.REFRESH_NAMES);
        }

        /// <summary>
        /// Saves the fail over settings under the landscape file.
        /// </summary>
        /// <param name="root">The root node.</param>
        /// <param name="config">The fail over config.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveFailover(XmlNode root, Failover config, PNAClientConfigurationDocument settings)
        {
            XmlNode failoverNode = settings.GetChildNode(root, PNAClientKeys.FAILOVER_NAME);

            // Old failover locations are cleared before writing. This call passes only the element
            // key, not failoverNode.
            settings.RemoveNodes(PNAClientKeys.FAILOVER_LOCATION_ELEMENT);

            // One location element is appended per backup path, in list order. An empty list
            // leaves the failover element with no locations.
            foreach (string dir in config.BackupPaths)
            {
                settings.Append(failoverNode, PNAClientKeys.LOCATION_NAME, dir);
            }
        }

        /// <summary>
        /// Writes the fixed text "[APP_ACCESS_METHODS]" as the app-access value, creating the
        /// element if it is missing.
        /// </summary>
        private static void SaveAppAccess(XmlNode root, PNAClientConfigurationDocument settings)
        {
            XmlNode appAccessNode = settings.GetSingleNode(root, PNAClientKeys.APP_ACCESS_NAME);
            if (appAccessNode == null)
            {
                // This Append overload takes the value as its third argument, so the element is
                // created with the text in one call.
                settings.Append(root, PNAClientKeys.APP_ACCESS_NAME, "[APP_ACCESS_METHODS]");
            }
            else
            {
                // This overload of SetValue is given the element key rather than the node found
                // above.
                settings.SetValue(PNAClientKeys.APP_ACCESS_NAME, "[APP_ACCESS_METHODS]");
            }
        }

        /// <summary>
        /// Saves the request settings for each type of request.
        /// </summary>
        /// <param name="root">The root node of the client settings.</param>
        /// <param name="config">The request config.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveRequestSettings(XmlNode root, PNAClient.Requests config, PNAClientConfigurationDocument settings)
        {
            // Enumeration, resource and reconnect requests are written here. The change-password
            // request is written separately at the end of SavePNAClientConfiguration.
            XmlNode requestNode = settings.GetChildNode(root, PNAClientKeys.REQUEST_NAME);

            SaveEnumerationRequestSettings(requestNode, config.Enumeration, settings);
            SaveResourceRequestSettings(requestNode, config.Resource, settings);
            SaveReconnectRequestSettings(requestNode, config.Reconnect, settings);

            // REQUEST_NAMES sorts the three request children. A later change-password save
            // reorders this same element again.
            settings.ReorderChildren(requestNode, PNAClientKeys.REQUEST_NAMES);
        }

        /// <summary>
        /// Writes the enumeration request: a redirectable main location, the smartcard and
        /// integrated locations, and the refresh settings.
        /// </summary>
        private static void SaveEnumerationRequestSettings(XmlNode node, EnumerationRequest config, PNAClientConfigurationDocument settings)
        {
            XmlNode enumerateNode = settings.GetChildNode(node, PNAClientKeys.ENUMERATION_NAME);
            // The refresh element belongs to the enumeration element, not to the config-file
            // refresh written by SaveConfigSourceSettings.
            XmlNode refreshNode = settings.GetChildNode(enumerateNode, PNAClientKeys.REFRESH_NAME);

            SaveRedirectableURLSettings(enumerateNode, config.Server, settings);
            SaveURLSettings(enumerateNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(enumerateNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);

            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_ENUM_NAME, config.Refresh.OnApplicationEnumeration, settings);
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_START_NAME, config.Refresh.OnApplicationLaunch, settings);
            SaveRefreshByPollSettings(refreshNode, config.Refresh.Poll, settings);

            // Only the enumeration element is sorted here. Its refresh child is not reordered in
            // this method.
            settings.ReorderChildren(enumerateNode, PNAClientKeys.ENUMERATION_NAMES);
        }

        /// <summary>
        /// Writes the resource request with the same three locations as enumeration, but with no
        /// refresh settings.
        /// </summary>
        private static void SaveResourceRequestSettings(XmlNode node, PNAClient.Request config, PNAClientConfigurationDocument settings)
        {
            XmlNode resourceNode = settings.GetChildNode(node, PNAClientKeys.RESOURCE_NAME);

            SaveRedirectableURLSettings(resourceNode, config.Server, settings);
            SaveURLSettings(resourceNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(resourceNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);

            settings.ReorderChildren(resourceNode, PNAClientKeys.RESOURCE_NAMES);
        }

        /// <summary>
        /// Writes the reconnect request with the same three locations as the resource request.
        /// </summary>
        private static void SaveReconnectRequestSettings(XmlNode node, PNAClient.Request config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectNode = settings.GetChildNode(node, PNAClientKeys.RECONNECT_NAME);

            SaveRedirectableURLSettings(reconnectNode, config.Server, settings);
            SaveURLSettings(reconnectNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(reconnectNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);

            settings.ReorderChildren(reconnectNode, PNAClientKeys.RECONNECT_NAMES);
        }

        /// <summary>
        /// Writes only the main redirectable location for the change-password request. It has no
        /// smartcard or integrated location.
        /// </summary>
        private static void SaveChangePasswordRequestSettings(XmlNode node, PNAClient.Request config, PNAClientConfigurationDocument settings)
        {
            XmlNode changePasswordNode = settings.GetChildNode(node, PNAClientKeys.CHANGE_PASSWORD_LOCATION_NAME);

            SaveRedirectableURLSettings(changePasswordNode, config.Server, settings);

            settings.ReorderChildren(changePasswordNode, PNAClientKeys.CHANGE_PASSWORD_LOCATION_NAMES);
            // This second reorder acts on the parent request element, using the REQUEST_NAMES_4_6
            // list.
            settings.ReorderChildren(node, PNAClientKeys.REQUEST_NAMES_4_6);
        }

        /// <summary>
        /// Saves the redirectable URL settings.
        /// This builds location settings containing attributes modifiable, ForceDefault, RedirectNow and replaceServerLocation.
        /// </summary>
        /// <param name="node">The node in which the saved setting will appear. E.g. Normally for request settings.</param> 
        /// <param name="config">The config to save.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveRedirectableURLSettings(XmlNode node, RedirectableURL config, PNAClientConfigurationDocument settings)
        {
            // All four attributes are written unconditionally as "true" or "false", unlike the
            // values handled by SetBoolAttribute, which removes attributes at their default.
            XmlNode locationNode = settings.GetChildNode(node, PNAClientKeys.LOCATION_NAME);

            settings.SetValue(locationNode, config.FullUrl);
            settings.SetAttributeValue(locationNode, "modifiable", GetBoolString(config.Modifiable));
            settings.SetAttributeValue(locationNode, "forcedefault", GetBoolString(config.ForceDefault));
            settings.SetAttributeValue(locationNode, "RedirectNow", GetBoolString(config.RedirectNow));
            // The replaceServerLocation attribute takes its value from IsRelative.
            settings.SetAttributeValue(locationNode, "replaceServerLocation", GetBoolString(config.IsRelative));
        }

        /// <summary>
        /// Saves the URL settings.
        /// This builds location settings containing just the replaceServerLocation attribute.
        /// </summary>
        /// <param name="node">The node in which the saved setting will appear. E.g. Normally under request.</param>
        /// <param name="config">The config to save.</param>
        /// <param name="locationName">Name of the location element.</param>
        /// <param name="settings">The client settings.</param>
        private static void SaveURLSettings(XmlNode node, URL config, string locationName, PNAClientConfigurationDocument settings)
        {
            // The element name is passed in, so one helper serves both the smartcard and the
            // integrated locations.
            XmlNode locationNode = settings.GetChildNode(node, locationName);
            settings.SetValue(locationNode, config.FullUrl);
            // Only replaceServerLocation is written here, with no modifiable or forcedefault
            // attributes.
            settings.SetAttributeValue(locationNode, "replaceServerLocation", GetBoolString(config.IsRelative));
        }

        /// <summary>
        /// Sets the attribute on the smartcard on removal XML element.
        /// </summary>
        /// <param name="node">The smartcard on removal XML element.</param>
        /// <param name="option">The smartcard removal option.</param>
        /// <param name="settings">The client settings.</param>
        private static void SetSmartcardRemovalAttribute(XmlNode node, SmartcardRemovalOptions option, PNAClientConfigurationDocument settings)
        {
            // A missing onremove attribute stands for LOGOFF, so the attribute is only present for
            // other choices.
            XmlAttribute attribute = settings.GetAttribute(node, "onremove");
            if (option == SmartcardRemovalOptions.LOGOFF)
            {
                // Need to remove attribute from XML because no attribute means logoff.
                if (attribute != null)
                {
                    settings.RemoveAttribute(attribute);
                }
            }
            else
            {
                if (attribute == null)
                {
                    attribute = settings.AppendAttribute(node, "onremove");
                }
                // Every option other than LOGOFF is written as "disconnect".
                settings.SetAttributeValue(attribute, "disconnect");
            }
        }

        /// <summary>
        /// Writes one refresh event flag as element text, with modifiable written only when it is
        /// false and forcedefault only when it is true.
        /// </summary>
        private static void SaveRefreshOnEventSettings(XmlNode node, string name, UserSettableBoolean config, PNAClientConfigurationDocument settings)
        {
            XmlNode refreshEventNode = settings.GetChildNode(node, name);
            settings.SetValue(refreshEventNode, GetBoolString(config.Value));
            SetBoolAttribute(refreshEventNode, "modifiable", config.Modifiable, true, settings);
            SetBoolAttribute(refreshEventNode, "forcedefault", config.ForceDefault, false, settings);
        }

        /// <summary>
        /// Writes whether polling is enabled and its period, each as a child element of the poll
        /// element.
        /// </summary>
        private static void SaveRefreshByPollSettings(XmlNode node, Polling config, PNAClientConfigurationDocument settings)
        {
            XmlNode pollNode = settings.GetChildNode(node, PNAClientKeys.POLL_NAME);

            settings.SetValue(settings.GetChildNode(pollNode, PNAClientKeys.ENABLED_NAME), GetBoolString(config.Enabled));
            // The period is written with its default ToString text.
            settings.SetValue(settings.GetChildNode(pollNode, PNAClientKeys.PERIOD_NAME), config.Period.ToString());

            SetBoolAttribute(pollNode, "modifiable", config.Modifiable, true, settings);
            // As in the logon settings, forcedefault is derived as !Modifiable, so a locked poll
            // gets modifiable="false" and forcedefault="true".
            SetBoolAttribute(pollNode, "forcedefault", !config.Modifiable, false, settings);

            settings.ReorderChildren(pollNode, PNAClientKeys.POLL_NAMES);
        }

        /// <summary>
        /// Writes the reconnect-at-logon and reconnect-by-button options through the overload
        /// below, then sorts them with RECONNECT_OPTIONS_NAMES.
        /// </summary>
        private static void SaveReconnectSettings(XmlNode root, PNAClient.UI.Reconnect config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectNode = settings.GetChildNode(root, PNAClientKeys.RECONNECT_OPTIONS_NAME);
            SaveReconnectSettings(reconnectNode, PNAClientKeys.RECONNECT_AT_LOGON_NAME, config.FromLogon, settings);
            SaveReconnectSettings(reconnectNode, PNAClientKeys.RECONNECT_BY_BUTTON_NAME, config.FromButton, settings);

            settings.ReorderChildren(reconnectNode, PNAClientKeys.RECONNECT_OPTIONS_NAMES);
        }

        /// <summary>
        /// Splits one reconnect choice into two boolean children, disconnected and active, and
        /// writes its modifiable and forcedefault attributes.
        /// </summary>
        private static void SaveReconnectSettings(XmlNode node, string name, UserSettableReconnectOption config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectNode = settings.GetChildNode(node, name);
            XmlNode activeNode = settings.GetChildNode(reconnectNode, PNAClientKeys.ACTIVE_NAME);
            XmlNode disconnectedNode = settings.GetChildNode(reconnectNode, PNAClientKeys.DISCONNECTED_NAME);

            // The three cases map as follows: DISCONNECTED_AND_ACTIVE gives true/true,
            // DISCONNECTED gives disconnected true and active false, and NONE gives false/false.
            // There is no default branch, so any other value leaves both children as they were.
            switch (config.Value)
            {
                case ReconnectOption.DISCONNECTED_AND_ACTIVE:
                    {
                        settings.SetValue(disconnectedNode, "true");
                        settings.SetValue(activeNode, "true");
                        break;
                    }
                case ReconnectOption.DISCONNECTED:
                    {
                        settings.SetValue(disconnectedNode, "true");
                        settings.SetValue(activeNode, "false");
                        break;
                    }
                case ReconnectOption.NONE:
                    {
                        settings.SetValue(disconnectedNode, "false");
                        settings.SetValue(activeNode, "false");
                        break;
                    }
            }

            SetBoolAttribute(reconnectNode, "modifiable", config.Modifiable, true, settings);
            SetBoolAttribute(reconnectNode, "forcedefault", config.ForceDefault, false, settings);
            // The children are sorted after the attributes are set, so both child elements end in
            // RECONNECT_SETTING_NAMES order.
            settings.ReorderChildren(reconnectNode, PNAClientKeys.RECONNECT_SETTING_NAMES);
        }

        /// <summary>
        /// Writes when user shortcuts are removed: on exit, on logoff, and on application refresh
        /// together with a directory depth.
        /// </summary>
        private static void SaveShortcutRemovalSettings(XmlNode root, ShortcutRemoval config, PNAClientConfigurationDocument settings)
        {
            XmlNode removalNode = settings.GetChildNode(root, PNAClientKeys.FILE_CLEANUP_NAME);
            XmlNode refreshNode = settings.GetChildNode(removalNode, PNAClientKeys.REFRESH_APP_NAME);

            settings.SetValue(settings.GetChildNode(removalNode, PNAClientKeys.EXIT_NAME), GetBoolString(config.OnExit));
            settings.SetValue(settings.GetChildNode(removalNode, PNAClientKeys.LOGOFF_NAME), GetBoolString(config.OnLogoff));
            settings.SetValue(refreshNode, GetBoolString(config.DeleteUserShortcuts));
            // The directoryDepth attribute is always written from FolderDepth, even when shortcut
            // deletion on refresh is off.
            settings.SetAttributeValue(refreshNode, "directoryDepth", config.FolderDepth.ToString());

            settings.ReorderChildren(removalNode, PNAClientKeys.FILE_CLEANUP_NAMES);
        }

        /// <summary>
        /// Converts a bool to an XML bool.
        /// </summary>
        /// <param name="data">The value.</param>
        private static string GetBoolString(bool data)
        {
            // Produces the lowercase literals "true" and "false" rather than bool.ToString's
            // "True" and "False".
            if (data)
            {
                return "true";
            }
            return "false";
        }

        /// <summary>
        /// Sets saving of a bool attribute.
        /// </summary>
        /// <param name="node">The node that the attribute will be saved on.</param>
        /// <param name="data">Value to be saved.</param>
        /// <param name="defaultValue">Default value. If the value is not the default then save it.</param>
        /// <param name="settings">The client settings.</param>
        private static void SetBoolAttribute(XmlNode node, string name, bool data, bool defaultValue, PNAClientConfigurationDocument settings)
        {
            // Keeps the attribute only when it carries information. For example, with defaultValue
            // true, data false writes name="false", while data true removes any existing
            // attribute.
            XmlAttribute att = settings.GetAttribute(node, name);

            if (data != defaultValue)
            {
                if (att == null)
                {
                    att = settings.AppendAttribute(node, name);
                }
                settings.SetAttributeValue(att, GetBoolString(data));
            }
            else
            {
                if (att != null)
                {
                    settings.RemoveAttribute(att);
                }
            }
        }

        /// <summary>
        /// Sets saving of a desktop inegration element.
        /// </summary>
        /// <param name="parent">The parent node that the element will be saved on.</param>
        /// <param name="name">The name of the element to be saved.</param>
        /// <param name="option">The desktop integration type.</param>
        /// <param name="settings">The client settings.</param>
        private static void SetDIOptionElement(XmlNode parent, string name, DesktopIntegrationOptions option, PNAClientConfigurationDocument settings)
        {
            // The element is resolved before the switch, so for an unknown option it has already
            // been looked up when the exception is thrown.
            XmlNode node = settings.GetChildNode(parent, name);
            switch (option)
            {
                case DesktopIntegrationOptions.ADD:
                    {
                        settings.SetValue(node, "add");
                        break;
                    }
                case DesktopIntegrationOptions.IGNORE:
                    {
                        settings.SetValue(node, "ignore");
                        break;
                    }
                case DesktopIntegrationOptions.REPLACE:
                    {
                        settings.SetValue(node, "replace");
                        break;
                    }
                default:
                    {
                        // An unrecognised option throws ArgumentException. The sections saved
                        // before it have already been written to the document by then.
                        throw new ArgumentException("Unrecognised desktop integration option");
                    }
            }
        }
    }
}
