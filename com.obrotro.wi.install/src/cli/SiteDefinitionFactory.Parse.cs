/*
 * Validates site definition pairs against fixed tables of allowed values. named and oneOf compare
 * ignoring case, and oneOf returns the table's own spelling, so a stored value is the same
 * whatever case was typed. parseArgAndValue tries its branches in order, and the first whose name
 * matches handles the pair. Several branches write into objects obtained through helpers given the
 * map, instead of storing the value. Pairs for the same object therefore add up, and where two
 * pairs set the same property, the later one's call is the last made. Each rejection throws
 * SiteLibException carrying the value, and the arg as well for most kinds.
 */
namespace com.obrotro.wi.install.cli {
    public partial class SiteDefinitionFactory {
        /// <summary>
        /// Each table lists the allowed values; oneOf returns these exact strings, never the typed
        /// value.
        /// </summary>
        private static readonly string[] AUTH_POINTS = { SiteDefinition.VALUE_AUTH_POINT_WI, SiteDefinition.VALUE_AUTH_POINT_AG, SiteDefinition.VALUE_AUTH_POINT_ADFS, SiteDefinition.VALUE_AUTH_POINT_3RDPARTY, SiteDefinition.VALUE_AUTH_POINT_WEBSERVER };
        private static readonly string[] APP_ACCESS_METHODS = { SiteDefinition.VALUE_REMOTE, SiteDefinition.VALUE_STREAMING };
        private static readonly string[] PROTOCOLS = { SiteDefinition.VALUE_HTTP, SiteDefinition.VALUE_HTTPS, SiteDefinition.VALUE_SSL };
        private static readonly string[] UI_BRANDINGS = { SiteDefinition.VALUE_APPS, SiteDefinition.VALUE_DESKTOPS };
        private static readonly string[] PASSWORD_CHANGES = { SiteDefinition.VAL_NEVER, SiteDefinition.VAL_ALWAYS, SiteDefinition.VAL_EXPIRED_ONLY };

        /// <summary>
        /// Checks one "arg=value" pair of a site definition and stores its value in the map, as
        /// the object that the site processors read: an IISLocation for the component locations,
        /// the ServiceSource, AuthPoint and ADFS web agent configuration built up over several
        /// pairs, Boolean for Yes/No flags, Integer for versions, a List for the access methods, a
        /// string otherwise. An unknown arg or a bad value throws SiteLibException.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private void parseArgAndValue(string arg, string value, string siteDefType, java.util.Map siteDefMap) {
            // Component destination and current locations are stored as IISLocation objects built
            // from the raw value, not as strings.
            if (matchesComponentField(arg, SiteDefinition.FIELDSF_DEST) || matchesComponentField(arg, SiteDefinition.FIELDSF_CURRENT)) {
                siteDefMap.put(arg, new com.obrotro.wi.install.iis.IISLocation(value));
            } else if (matchesComponentField(arg, SiteDefinition.FIELDSF_OLD_BOOTSTRAP_CONF_PATH) || matchesComponentField(arg, SiteDefinition.FIELDSF_OLD_CONF_PATH)
                    || matchesComponentField(arg, SiteDefinition.FIELDSF_BACKUP_CONF_PATH) || named(arg, SiteDefinition.FIELD_OLD_PNA_CONF_PATH)) {
                // A bad path is reported with INVALID_FILE_PATH and only the value, not the arg.
                if (!Util.isValidFilePath(value)) {
                    throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, value);
                }
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_SITE_NAME) || named(arg, SiteDefinition.FIELD_CONFIG)) {
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_FARM_NAME)) {
                if (!isValidFarmName(value)) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg, value);
                }
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_XML_SERVICE)) {
                // Fills the service source's server list. Both this branch and the service port
                // branch call setServicePort, so when both give a port, the later pair's call is
                // the last made.
                com.obrotro.wi.install.config.ServiceSource serviceSource = getXmlServiceSource(siteDefMap);
                int port = parseServerAndOptionalPortList(value, serviceSource.getServices());
                // PORT_UNSPECIFIED means the list named no port. The port is then left alone,
                // which keeps one set by an earlier pair.
                if (port != PORT_UNSPECIFIED) {
                    serviceSource.setServicePort(port);
                }
            } else if (named(arg, SiteDefinition.FIELD_XML_SVC_PORT)) {
                // validatePort accepts only plain digits in 1 to 65535. For example, "443" passes,
                // while "0", "+80", " 80" and "70000" throw INVALID_PORT.
                getXmlServiceSource(siteDefMap).setServicePort(ServerAndPort.validatePort(value));
            } else if (named(arg, SiteDefinition.FIELD_XML_SVC_SSL_PORT)) {
                getXmlServiceSource(siteDefMap).setSslRelayPort(ServerAndPort.validatePort(value));
            } else if (named(arg, SiteDefinition.FIELD_XML_SVC_PROTOCOL)) {
                // The transport type gets the PROTOCOLS spelling, so any case of an allowed
                // protocol is accepted.
                getXmlServiceSource(siteDefMap).setTransportType(oneOf(PROTOCOLS, value, SiteLibException.INVALID_PROTOCOL, arg));
            } else if (named(arg, SiteDefinition.FIELD_AGE_URL) || named(arg, SiteDefinition.FIELD_AG_AUTH_SVC_URL)) {
                if (!isValidHttpUrl(value)) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg, value);
                }
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_AUTH_POINT)) {
                // Sets the type on the shared AuthPoint; a later AuthPoint pair's call runs last.
                getAuthPoint(siteDefMap).setAuthPointType(oneOf(AUTH_POINTS, value, SiteLibException.INVALID_AUTH_POINT, arg));
            } else if (named(arg, SiteDefinition.FIELD_AG_AUTHENTICATION_METHOD)) {
                if (!isValidAGAuthMethod(value)) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg, value);
                }
                getAuthPoint(siteDefMap).setAGAuthenticationMethod(value);
                // Stored twice, on the AuthPoint and in the map, both times as the raw value.
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_AG_PROMPT_PASSWORD)) {
                getAuthPoint(siteDefMap).setAGPromptPassword(oneOf(new string[] { SiteDefinition.VALUE_ON, SiteDefinition.VALUE_OFF }, value, SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg));
                // The AuthPoint gets oneOf's canonical spelling, but the map gets value as typed,
                // so the two can differ in case.
                siteDefMap.put(arg, value);
            } else if (named(arg, SiteDefinition.FIELD_ADFS_SERVICE_URL)) {
                if (!isValidHttpUrl(value)) {
                    throw new SiteLibException(SiteLibException.MALFORMED_ADFS_URL, value);
                }
                getADFSWebAgentConfig(siteDefMap).setServiceUrl(value);
            } else if (named(arg, SiteDefinition.FIELD_ADFS_RETURN_URL)) {
                if (!isValidHttpUrl(value)) {
                    throw new SiteLibException(SiteLibException.MALFORMED_ADFS_RETURN_URL, value);
                }
                getADFSWebAgentConfig(siteDefMap).setReturnUrl(value);
            } else if (named(arg, SiteDefinition.FIELD_ADFS_COOKIE_PATH)) {
                // The cookie path must begin with "/": "" fails, and "/" alone passes.
                if (!com.ms.vjsharp.lang.StringImpl.startsWith(value, "/")) {
                    throw new SiteLibException(SiteLibException.MALFORMED_ADFS_COOKIE_PATH, value);
                }
                getADFSWebAgentConfig(siteDefMap).setCookiePath(value);
            } else if (named(arg, SiteDefinition.FIELD_APP_ACCESS_METHODS)) {
                java.util.List methods = new java.util.ArrayList();
                // StringTokenizer skips empty tokens, so "" and ";" yield none and are rejected.
                // "a;;b" yields two tokens.
                java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(value, ";");
                if (!tokenizer.hasMoreTokens()) {
                    throw new SiteLibException(SiteLibException.INVALID_APP_ACCESS_METHODS, value);
                }
                while (tokenizer.hasMoreTokens()) {
                    // Duplicates are kept, so the same method named twice appears twice in the
                    // list. A bad token is reported alone, without the arg, because arg is null.
                    methods.@add(oneOf(APP_ACCESS_METHODS, tokenizer.nextToken(), SiteLibException.INVALID_APP_ACCESS_METHODS, null));
                }
                siteDefMap.put(arg, methods);
            } else if (named(arg, SiteDefinition.FIELD_FEDERATED) || named(arg, SiteDefinition.FIELD_WI_DEFAULT_SITE)) {
                string yesNo = oneOf(new string[] { SiteDefinition.VALUE_YES, SiteDefinition.VALUE_NO }, value, SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg);
                // oneOf returns the table's own VALUE_YES string whatever case was typed, so this
                // comparison sees any spelling of yes.
                siteDefMap.put(arg, yesNo == SiteDefinition.VALUE_YES ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE);
            } else if (named(arg, SiteDefinition.FIELD_UI_BRANDING)) {
                siteDefMap.put(arg, oneOf(UI_BRANDINGS, value, SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg));
            } else if (named(arg, SiteDefinition.ALLOW_USER_PASSWORD_CHANGE)) {
                siteDefMap.put(arg, oneOf(PASSWORD_CHANGES, value, SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg));
            } else if (named(arg, SiteDefinition.FIELD_UPGRADE_FROM_VERSION_MAJOR) || named(arg, SiteDefinition.FIELD_UPGRADE_FROM_VERSION_MINOR)) {
                int number;
                // NumberStyles.None accepts digits only, so "10" becomes Integer 10. "-1", " 3"
                // and values above Int32.MaxValue fail and name the arg.
                if (!System.Int32.TryParse(value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out number)) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg, value);
                }
                siteDefMap.put(arg, new java.lang.Integer(number));
            } else {
                // Any arg that no branch above recognises ends here, with the arg and value in the
                // error.
                throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, arg, value);
            }
        }

        private static bool named(string arg, string field) {
            return com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(arg, field);
        }

        /// <summary>
        /// The allowed value that matches, ignoring case; otherwise the error, naming the arg and
        /// the value (or only the value when arg is null).
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private static string oneOf(string[] allowed, string value, SiteLibErrorCode error, string arg) {
            for (int i = 0; i < allowed.Length; i++) {
                if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(value, allowed[i])) {
                    // Returns the first table entry that matches, in the table's spelling, not the
                    // typed value.
                    return allowed[i];
                }
            }
            // With a null arg the error carries only the value, as for an access method token.
            throw arg == null ? new SiteLibException(error, value) : new SiteLibException(error, arg, value);
        }
    }
}
