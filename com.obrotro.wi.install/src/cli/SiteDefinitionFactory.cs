/*
 * Turns a site definition string of comma-separated name=value pairs into a map, and from that map
 * a SiteDefinition. getSiteDefinitionMap splits and checks each pair, then hands it to
 * parseArgAndValue along with the shared map. Afterwards it fills in defaults on any XMLService
 * entry and checks the Access Gateway settings. The get-or-create helpers for the XMLService,
 * AuthenticationPoint and ADFSWebAgentConfig entries store a new object in the map on first use,
 * so later pairs that touch the same entry update one shared object. The farm-name, URL,
 * auth-method and server-list helpers each check or split a single value.
 */
namespace com.obrotro.wi.install.cli {
    public partial class SiteDefinitionFactory {
        /// <summary>
        /// Returned by parseServerAndOptionalPortList when no server in the list carries a port.
        /// </summary>
        private const int PORT_UNSPECIFIED = -1;
        private ActionEnvironment actEnv;
        /// <summary>
        /// A farm name containing any one of these characters is rejected by isValidFarmName.
        /// </summary>
        private const string CHARS_INVALID_IN_FARM_NAMES = "\\/;:.*?=<>|[]()'\"#";
        public SiteDefinitionFactory(ActionEnvironment actEnv) {
            this.actEnv = actEnv;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public virtual SiteDefinition getSiteDefinition(string siteDefStr, string siteDefType) {
            // Any bad pair or failed check throws SiteLibException before a SiteDefinition is
            // built.
            java.util.Map siteDefMap = getSiteDefinitionMap(siteDefStr, siteDefType);
            return new SiteDefinition(siteDefMap);
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public virtual java.util.Map getSiteDefinitionMap(string siteDefStr, string siteDefType) {
            // StringTokenizer skips empty tokens, so "a=1,,b=2" yields two pairs, and an empty
            // string yields none, which leaves the map empty when the checks below run.
            java.util.Map siteDefMap = new CaseInsensitiveHashMap();
            java.util.StringTokenizer pairTokenizer = new java.util.StringTokenizer(siteDefStr, ",");
            string pair;
            java.util.StringTokenizer argTokenizer;
            string arg, value;
            while (pairTokenizer.hasMoreTokens()) {
                pair = pairTokenizer.nextToken();
                // A pair is valid only with exactly two tokens around "=". Because empty tokens
                // are skipped, "a=b=c" fails the third-token check, "=b" and "a" fail the second,
                // and "a==b" is accepted as a=b.
                argTokenizer = new java.util.StringTokenizer(pair, "=");
                if (!argTokenizer.hasMoreTokens()) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION, siteDefStr);
                }
                // Name and value are both trimmed, so " port = 80 " gives the name "port" and the
                // value "80".
                arg = com.ms.vjsharp.lang.StringImpl.trim(argTokenizer.nextToken());
                if (!argTokenizer.hasMoreTokens()) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION, siteDefStr);
                }
                value = com.ms.vjsharp.lang.StringImpl.trim(argTokenizer.nextToken());
                if (argTokenizer.hasMoreTokens()) {
                    throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION, siteDefStr);
                }
                parseArgAndValue(arg, value, siteDefType, siteDefMap);
            }
            // The XMLService entry exists only if a pair created it, so the non-empty check and
            // the defaults apply only then.
            com.obrotro.wi.install.config.ServiceSource serviceSource = (com.obrotro.wi.install.config.ServiceSource)(object)siteDefMap.@get((object)"XMLService");
            if (serviceSource != null) {
                validateServiceSource(serviceSource, siteDefStr);
            }
            // Runs whether or not an XMLService entry was found.
            validateAuthenticationPoint(siteDefMap);
            return siteDefMap;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private void validateServiceSource(com.obrotro.wi.install.config.ServiceSource serviceSource, string siteDefStr) {
            // A service source with no services is rejected. Otherwise a missing port, transport
            // or SSL relay port defaults to 80, "HTTP" or 443, and values already set by pairs are
            // kept.
            if (serviceSource.getServices().size() == 0) {
                throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION, siteDefStr);
            }
            if (!serviceSource.hasServicePort()) {
                serviceSource.setServicePort(80);
            }
            if (!serviceSource.hasTransportType()) {
                serviceSource.setTransportType("HTTP");
            }
            if (!serviceSource.hasSslRelayPort()) {
                serviceSource.setSslRelayPort(443);
            }
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private void validateAuthenticationPoint(java.util.Map siteDefMap) {
            // Only Access Gateway authentication points are checked; any other kind passes
            // unchanged.
            if (com.obrotro.wi.install.config.AuthPoint.IsAccessGateway(siteDefMap)) {
                validateAGAuthenticationPoint(siteDefMap);
            }
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private void validateAGAuthenticationPoint(java.util.Map siteDefMap) {
            string webServiceUrl = (string)siteDefMap.@get((object)"AGEWebServiceURL");
            string authServiceUrl = (string)siteDefMap.@get((object)"AGAuthServiceURL");
            // Either URL alone is enough; the error is thrown only when both are missing, and it
            // names AGAuthServiceURL with "<null>" as its value.
            if (webServiceUrl == null && authServiceUrl == null) {
                throw new SiteLibException(SiteLibException.INVALID_SITE_DEFINITION_PAIR, "AGAuthServiceURL", "<null>");
            }
        }
        public virtual bool matchesComponentField(string arg, string fieldSuf) {
            // Returns true when arg equals some prefix followed by fieldSuf, ignoring case; with a
            // prefix P and suffix S, arg equal to P+S in any letter case matches.
            for (int i = 0; i < SiteDefinition.FIELDPREFIXES.Length; i++) {
                if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(arg, new java.lang.StringBuffer().append(SiteDefinition.FIELDPREFIXES[i]).append(fieldSuf).ToString())) {
                    return true;
                }
            }
            return false;
        }
        public virtual string getArgFieldPrefix(string arg) {
            // Unlike matchesComponentField, startsWith here is case-sensitive. The first prefix in
            // FIELDPREFIXES order that arg begins with wins, and null means no prefix matched.
            for (int i = 0; i < SiteDefinition.FIELDPREFIXES.Length; i++) {
                if (com.ms.vjsharp.lang.StringImpl.startsWith(arg, SiteDefinition.FIELDPREFIXES[i])) {
                    return SiteDefinition.FIELDPREFIXES[i];
                }
            }
            return null;
        }
        private bool isValidAGAuthMethod(string authMethod) {
            bool valid = false;
            if (authMethod != null) {
                // Only these three method names are valid, in any letter case; null is invalid.
                valid = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(authMethod, "Explicit") || com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(authMethod, "SmartCard") || com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(authMethod, "SmartCardKerberos");
            }
            return valid;
        }
        private com.obrotro.wi.install.config.ServiceSource getXmlServiceSource(java.util.Map siteDefMap) {
            com.obrotro.wi.install.config.ServiceSource serviceSource = (com.obrotro.wi.install.config.ServiceSource)(object)siteDefMap.@get((object)"XMLService");
            // Creates and stores the entry on first use, so every later call on the same map
            // returns the same object.
            if (serviceSource == null) {
                serviceSource = new com.obrotro.wi.install.config.ServiceSource();
                siteDefMap.put((object)"XMLService", (object)serviceSource);
            }
            return serviceSource;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private int parseServerAndOptionalPortList(string value, java.util.List serviceHosts) {
            java.util.List serversAndPorts = parseServerAndPortList(value);
            java.util.Iterator iter = serversAndPorts.iterator();
            // If every server agrees on a port, that port is returned; if none gives one,
            // PORT_UNSPECIFIED is returned.
            int port = PORT_UNSPECIFIED;
            bool portFound = false;
            ServerAndPort portSource = null;
            while (iter.hasNext()) {
                ServerAndPort serverAndPort = (ServerAndPort)(object)iter.next();
                if (serverAndPort.hasPort()) {
                    // Servers without a port take on the shared one, but two different explicit
                    // ports throw. For example, ports 8080 then 8080 return 8080, while 8080 then
                    // 8081 throw an error naming both entries.
                    if (portFound && serverAndPort.getPort() != port) {
                        throw new SiteLibException(SiteLibException.DIFFERING_PORTS_IN_FARM, portSource.ToString(), serverAndPort.ToString());
                    }
                    portFound = true;
                    portSource = serverAndPort;
                    port = serverAndPort.getPort();
                }
                // Servers are added to the caller's list as they are read, so hosts read before a
                // port conflict are already in serviceHosts when the exception is thrown.
                serviceHosts.@add((object)serverAndPort.getServer());
            }
            return port;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        private java.util.List parseServerAndPortList(string listStr) {
            java.util.List serversAndPorts = new java.util.ArrayList();
            java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(listStr, ";");
            // An empty string, or one made only of semicolons such as ";;", yields no tokens and
            // is rejected. Otherwise each token is parsed by the ServerAndPort constructor.
            if (!tokenizer.hasMoreTokens()) {
                throw new SiteLibException(SiteLibException.INVALID_SERVER_AND_PORT, listStr);
            }
            while (tokenizer.hasMoreTokens()) {
                ServerAndPort serverAndPort = new ServerAndPort(tokenizer.nextToken());
                serversAndPorts.@add((object)serverAndPort);
            }
            return serversAndPorts;
        }
        private bool isValidFarmName(string farmName) {
            // Every character is checked against the invalid set, so an empty name has nothing to
            // reject and counts as valid.
            for (int i = 0; i < com.ms.vjsharp.lang.StringImpl.length(farmName); i++) {
                for (int j = 0; j < com.ms.vjsharp.lang.StringImpl.length(CHARS_INVALID_IN_FARM_NAMES); j++) {
                    if (com.ms.vjsharp.lang.StringImpl.charAt(farmName, i) == com.ms.vjsharp.lang.StringImpl.charAt(CHARS_INVALID_IN_FARM_NAMES, j)) {
                        return false;
                    }
                }
            }
            return true;
        }
        public virtual com.obrotro.wi.install.config.AuthPoint getAuthPoint(java.util.Map siteDefMap) {
            // Uses the same get-or-create pattern as getXmlServiceSource, here for the
            // AuthenticationPoint entry.
            com.obrotro.wi.install.config.AuthPoint authPoint = (com.obrotro.wi.install.config.AuthPoint)(object)siteDefMap.@get((object)"AuthenticationPoint");
            if (authPoint == null) {
                authPoint = new com.obrotro.wi.install.config.AuthPoint();
                siteDefMap.put((object)"AuthenticationPoint", (object)authPoint);
            }
            return authPoint;
        }
        private bool isValidHttpUrl(string httpValue) {
            bool valid = true;
            if (httpValue != null && com.ms.vjsharp.lang.StringImpl.length(httpValue) >= 5 && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(com.ms.vjsharp.lang.StringImpl.substring(httpValue, 0, 5), "https")) {
                httpValue = new java.lang.StringBuffer().append("http").append(com.ms.vjsharp.lang.StringImpl.substring(httpValue, 5)).ToString();
            }
            try {
                java.net.URL url = new java.net.URL(httpValue);
                string protocol = url.getProtocol();
                if (!com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(protocol, "http")) {
                    valid = false;
                }
            } catch (java.net.MalformedURLException) {
                valid = false;
            }
            return valid;
        }
        private com.obrotro.wi.install.config.ADFSWebAgentConfiguration getADFSWebAgentConfig(java.util.Map siteDefMap) {
            // Uses the same get-or-create pattern, here for the ADFSWebAgentConfig entry.
            com.obrotro.wi.install.config.ADFSWebAgentConfiguration config = (com.obrotro.wi.install.config.ADFSWebAgentConfiguration)(object)siteDefMap.@get((object)"ADFSWebAgentConfig");
            if (config == null) {
                config = new com.obrotro.wi.install.config.ADFSWebAgentConfiguration();
                siteDefMap.put((object)"ADFSWebAgentConfig", (object)config);
            }
            return config;
        }
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
        }
    }
}
