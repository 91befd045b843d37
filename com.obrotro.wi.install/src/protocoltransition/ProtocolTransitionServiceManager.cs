/*
 * Turns the ObrotroProtocolTransition Windows service on or off for IIS sites, together with its
 * supporting setup. enableServiceForSite needs the site's certificate. It creates a local group
 * holding the app pool account, adds that account to Performance Monitor Users, grants the group
 * read access to the certificate's private key, writes matching entries to the service's config
 * and the site's web config, then starts the service; failures surface as SiteLibException.
 * disableServiceForSite tears down the shared setup only when no other registered site uses
 * SmartCardKerberos, removes this site's config entries in either case, and mostly logs or warns
 * instead of throwing. All members are static and keep no state.
 */
namespace com.obrotro.wi.install.protocoltransition {
    using System;
    
    
    public class ProtocolTransitionServiceManager {
        
        private const string PROTOCOL_TRANSITION_SERVICE_NAME = "ObrotroProtocolTransition";
        
        private const string PTS_LOCAL_GROUP_NAME = "ObrotroPTServiceUsers";
        
        /// <summary>
        /// The built-in Performance Monitor Users group, resolved from its well-known SID type; a
        /// null domain is enough for a built-in group, so no group name has to be looked up.
        /// </summary>
        private static readonly System.Security.Principal.SecurityIdentifier PERFORMANCE_MONITOR_USERS_SID = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinPerformanceMonitoringUsersSid, null);
        
        /// <summary>
        /// Resource key that setUpLocalGroup passes to actEnv.getLocalizedString to get the
        /// description for the group when it is created.
        /// </summary>
        private const string KEY_PTS_LOCAL_GROUP_DESC = "PTSLocalGroupDescription";
        
        /// <summary>
        /// Component GUID passed to InstallUtils.getComponentPath together with the other GUID
        /// literal in getProtocolTransitionServiceExePath.
        /// </summary>
        private const string PTS_EXE_COMP_ID = "{E02E6472-EEBE-4979-812A-E43363E5AC56}";
        
        /// <summary>
        /// Treats the service as installed exactly when the component path lookup returns a
        /// non-null path.
        /// </summary>
        public static bool isProtocolTransitionServiceInstalled() {
            return (getProtocolTransitionServiceExePath() != null);
        }
        
        public static string getProtocolTransitionServiceExePath() {
            return com.obrotro.wi.install.msi.InstallUtils.getComponentPath("{EEC9F265-100F-46EB-895C-76E21482E070}", PTS_EXE_COMP_ID);
        }
        
        /// <summary>
        /// Order matters. The certificate is looked up first, so a site without one throws
        /// AG_NO_CERT_FOUND before anything is changed. The group is set up before
        /// addKeyPermissions because the key rule needs the group's identity. Steps already done
        /// are not undone when a later one throws.
        /// </summary>
        public static void enableServiceForSite(com.obrotro.wi.install.ActionEnvironment actEnv, com.obrotro.wi.install.iis.IISLocation siteLocation) {
            com.obrotro.wi.install.iis.Certificate certificate = com.obrotro.wi.install.iis.Certificate.fromWebServer(siteLocation.getSite());
            if ((certificate == null)) {
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.AG_NO_CERT_FOUND, ((long)(siteLocation.getSite())).ToString());
            }
            com.obrotro.wi.install.LocalGroupInfo ptsLocalGroup = new com.obrotro.wi.install.LocalGroupInfo(PTS_LOCAL_GROUP_NAME);
            setUpLocalGroup(actEnv, ptsLocalGroup, KEY_PTS_LOCAL_GROUP_DESC);
            com.obrotro.wi.install.LocalGroupInfo perfMonitorUsersGroup = new com.obrotro.wi.install.LocalGroupInfo(PERFORMANCE_MONITOR_USERS_SID);
            // getAppPoolAccount is read again here; setUpLocalGroup has already added the same
            // account to the PTS group.
            addUserToLocalGroup(actEnv, getAppPoolAccount(), perfMonitorUsersGroup);
            addKeyPermissions(certificate, ptsLocalGroup);
            addConfigFileEntries(certificate, siteLocation);
            enableService();
        }
        
        /// <summary>
        /// The shared teardown (service, key rule, group and Performance Monitor membership) is
        /// skipped while another site still needs the service, but this site's config entries are
        /// removed either way. Most failures here are logged or turned into warnings, so the
        /// remaining steps still run.
        /// </summary>
        public static void disableServiceForSite(com.obrotro.wi.install.ActionEnvironment actEnv, com.obrotro.wi.install.iis.IISLocation siteLocation) {
            if ((isServiceUsedByOtherSites(actEnv, siteLocation) == false)) {
                disableService(actEnv);
                com.obrotro.wi.install.LocalGroupInfo ptsLocalGroup = new com.obrotro.wi.install.LocalGroupInfo(PTS_LOCAL_GROUP_NAME);
                com.obrotro.wi.install.iis.Certificate certificate = com.obrotro.wi.install.iis.Certificate.fromWebServer(siteLocation.getSite());
                // The certificate may no longer be bound to the site; in that case only the key
                // rule step is skipped, and the group is still deleted.
                if ((certificate != null)) {
                    removeKeyPermissions(certificate, ptsLocalGroup);
                }
                deleteLocalGroup(ptsLocalGroup);
                com.obrotro.wi.install.LocalGroupInfo perfMonitorUsersGroup = new com.obrotro.wi.install.LocalGroupInfo(PERFORMANCE_MONITOR_USERS_SID);
                // getAppPoolAccount is called inside the try, so failing to find the account is
                // only logged as a warning, just like failing to remove it.
                try {
                    perfMonitorUsersGroup.RemoveUser(getAppPoolAccount());
                }
                catch (System.Exception ex) {
                    com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to get the App Pool account to be removed from the Performance Monitor Users group: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.WARNING);
                }
            }
            removeConfigFileEntries(actEnv, siteLocation);
        }
        
        /// <summary>
        /// Scans every registered site except ignoreSiteLoc and returns true on the first one whose
        /// AGAuthenticationMethod is SmartCardKerberos, compared without regard to case. A site
        /// whose configuration can't be read also returns true, so when in doubt the service is
        /// kept rather than removed. An empty site list gives false.
        /// </summary>
        private static bool isServiceUsedByOtherSites(com.obrotro.wi.install.ActionEnvironment actEnv, com.obrotro.wi.install.iis.IISLocation ignoreSiteLoc) {
            java.util.List wiSites = com.obrotro.wi.install.registry.RegistryUtil.getRegisteredSites();
            java.util.Iterator it = wiSites.iterator();
            for (; it.hasNext(); ) {
                object o = it.next();
                com.obrotro.wi.install.registry.RegisteredSite ws = ((com.obrotro.wi.install.registry.RegisteredSite)(o));
                com.obrotro.wi.install.iis.IISLocation siteLoc = ws.getLocation();
                if (siteLoc.Equals(ignoreSiteLoc)) {
                    continue;
                }
                try {
                    com.obrotro.wi.install.@file.WIConfiguration serverConfiguration = com.obrotro.wi.install.config.ConfigUtils.getSiteConfiguration(siteLoc);
                    string agAuthMethod = serverConfiguration.getPropertyValue("AGAuthenticationMethod");
                    if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase("SmartCardKerberos", agAuthMethod)) {
                        return true;
                    }
                }
                catch (com.obrotro.wi.install.SiteLibException ex) {
                    com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Exception while attempting to determine whether Protocol Transition Service is in use by other sites: ").append(actEnv.getLocalizedErrorMessage(ex)).ToString(), com.obrotro.wi.install.logging.MessageSeverity.WARNING);
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Sets the start mode to Automatic and starts the service only when it isn't running; a
        /// service that is already running keeps its start mode. Any failure is logged and rethrown
        /// as PTS_STARTUP_FAILED, and the finally block disposes the controller on every path.
        /// </summary>
        private static void enableService() {
            com.obrotro.wi.install.ServiceControl protocolTransitionServiceController = new com.obrotro.wi.install.ServiceControl(PROTOCOL_TRANSITION_SERVICE_NAME);
            try {
                if ((protocolTransitionServiceController.IsRunning == false)) {
                    protocolTransitionServiceController.StartMode = System.ServiceProcess.ServiceStartMode.Automatic;
                    protocolTransitionServiceController.Startup();
                }
                return;
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to enable Protocol Transition Service: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.PTS_STARTUP_FAILED, ex.Message);
            }
            finally {
                protocolTransitionServiceController.Dispose();
            }
        }
        
        /// <summary>
        /// Stops the service if it is running, then sets its start mode to Disabled in both cases.
        /// Failures don't throw: they are logged and reported through Warner as
        /// PTS_SHUTDOWN_FAILED.
        /// </summary>
        private static void disableService(com.obrotro.wi.install.ActionEnvironment actEnv) {
            com.obrotro.wi.install.ServiceControl protocolTransitionServiceController = new com.obrotro.wi.install.ServiceControl(PROTOCOL_TRANSITION_SERVICE_NAME);
            try {
                protocolTransitionServiceController = new com.obrotro.wi.install.ServiceControl(PROTOCOL_TRANSITION_SERVICE_NAME);
                if (protocolTransitionServiceController.IsRunning) {
                    protocolTransitionServiceController.Shutdown();
                }
                protocolTransitionServiceController.StartMode = System.ServiceProcess.ServiceStartMode.Disabled;
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to disable Protocol Transition Service: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.WARNING);
                com.obrotro.wi.install.Warner.getWarner().warn(actEnv, com.obrotro.wi.install.Warner.PTS_SHUTDOWN_FAILED);
            }
            finally {
                protocolTransitionServiceController.Dispose();
            }
        }
        
        /// <summary>
        /// Reads the private key's access control, adds an Allow rule giving the PTS group
        /// GenericRead, and writes the set back with setKeyPermissions. A SiteLibException is
        /// rethrown unchanged; any other failure becomes AG_CONFIG_FAILED.
        /// </summary>
        private static void addKeyPermissions(com.obrotro.wi.install.iis.Certificate cert, com.obrotro.wi.install.LocalGroupInfo ptsLocalGroup) {
            // Mono keeps no access rules on keys: there are none to change there.
            if (System.Type.GetType("Mono.Runtime") != null) {
                return;
            }
            try {
                System.Security.AccessControl.CryptoKeySecurity permissionInfo = cert.getKeyPermissions();
                System.Security.Principal.IdentityReference groupIdentityRef = ptsLocalGroup.GetIdentity();
                permissionInfo.AddAccessRule(new System.Security.AccessControl.CryptoKeyAccessRule(groupIdentityRef, System.Security.AccessControl.CryptoKeyRights.GenericRead, System.Security.AccessControl.AccessControlType.Allow));
                cert.setKeyPermissions(permissionInfo);
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to set permissions on private key for ").append(cert.getCommonName()).append(";").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
                if (ex is com.obrotro.wi.install.SiteLibException) {
                    throw ((com.obrotro.wi.install.SiteLibException)(ex));
                }
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.AG_CONFIG_FAILED, ex.Message);
            }
        }
        
        /// <summary>
        /// Works like addKeyPermissions in reverse: it finds the group's rule, removes it and
        /// writes the set back. Unlike the add, any failure here is only logged at ERROR and
        /// swallowed, so disableServiceForSite goes on to delete the group.
        /// </summary>
        private static void removeKeyPermissions(com.obrotro.wi.install.iis.Certificate cert, com.obrotro.wi.install.LocalGroupInfo ptsLocalGroup) {
            // Mono keeps no access rules on keys: there are none to change there.
            if (System.Type.GetType("Mono.Runtime") != null) {
                return;
            }
            try {
                System.Security.AccessControl.CryptoKeySecurity permissionInfo = cert.getKeyPermissions();
                System.Security.Principal.IdentityReference groupIdentityRef = ptsLocalGroup.GetIdentity();
                System.Security.AccessControl.CryptoKeyAccessRule rule = findAccessRule(permissionInfo, groupIdentityRef);
                permissionInfo.RemoveAccessRule(rule);
                cert.setKeyPermissions(permissionInfo);
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to remove permissions on private key for ").append(cert.getCommonName()).append(";").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
            }
        }
        
        /// <summary>
        /// Asks only for explicit rules, not inherited ones, and has identities translated to
        /// groupAccount's own runtime type, so Equals compares like with like. Returns the first
        /// matching rule, or null when the group has no rule.
        /// </summary>
        private static System.Security.AccessControl.CryptoKeyAccessRule findAccessRule(System.Security.AccessControl.CryptoKeySecurity permissions, System.Security.Principal.IdentityReference groupAccount) {
            System.Collections.IEnumerator enumerator = permissions.GetAccessRules(true, false, groupAccount.GetType()).GetEnumerator();
            while (enumerator.MoveNext()) {
                System.Security.AccessControl.CryptoKeyAccessRule r = ((System.Security.AccessControl.CryptoKeyAccessRule)(enumerator.Current));
                if (r.IdentityReference.Equals(groupAccount)) {
                    return r;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Only GroupException is caught. It is logged with the group's identity value and rethrown
        /// as AG_CONFIG_FAILED, so callers see a single exception type.
        /// </summary>
        private static void addUserToLocalGroup(com.obrotro.wi.install.ActionEnvironment actEnv, System.Security.Principal.IdentityReference user, com.obrotro.wi.install.LocalGroupInfo group) {
            try {
                group.AddUser(user);
            }
            catch (com.obrotro.wi.install.GroupException ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error adding app pool account to ").append(group.GetIdentity().Value).append(" group: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.AG_CONFIG_FAILED, ex.Message);
            }
        }
        
        /// <summary>
        /// Creates the group with a localized description only when it doesn't exist yet, then adds
        /// the app pool account whether the group is new or already existed. A GroupException from
        /// the check or the create becomes AG_CONFIG_FAILED; the add is handled separately in
        /// addUserToLocalGroup.
        /// </summary>
        private static void setUpLocalGroup(com.obrotro.wi.install.ActionEnvironment actEnv, com.obrotro.wi.install.LocalGroupInfo group, string groupDescriptionKey) {
            try {
                if ((group.Exists() == false)) {
                    string description = actEnv.getLocalizedString(groupDescriptionKey);
                    group.Create(description);
                }
            }
            catch (com.obrotro.wi.install.GroupException ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error creating local group for Protocol Transition Service: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.AG_CONFIG_FAILED, ex.Message);
            }
            addUserToLocalGroup(actEnv, getAppPoolAccount(), group);
        }
        
        /// <summary>
        /// Looks up the pool named by InstallConstants.WI_APP_POOL. It uses the pool's
        /// service-specific identity when Util.isW2K8OrVistaOrLater is true, and the pool's
        /// configured identity otherwise. Each call fetches the pool again.
        /// </summary>
        private static System.Security.Principal.IdentityReference getAppPoolAccount() {
            com.obrotro.wi.install.iis.IISAppPool appPool = com.obrotro.wi.install.iis.IISAppPool.getAppPoolObj(com.obrotro.wi.install.InstallConstants.WI_APP_POOL);
            if (com.obrotro.wi.install.Util.isW2K8OrVistaOrLater()) {
                return appPool.getServiceSpecificIdentity();
            }
            else {
                return appPool.getIdentity();
            }
        }
        
        /// <summary>
        /// Deletes the group only if it exists, so running the teardown twice does no harm; a
        /// GroupException is logged and swallowed.
        /// </summary>
        private static void deleteLocalGroup(com.obrotro.wi.install.LocalGroupInfo group) {
            try {
                if (group.Exists()) {
                    group.Delete();
                }
            }
            catch (com.obrotro.wi.install.GroupException ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to delete local group for Protocol Transition Service: ").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
            }
        }
        
        /// <summary>
        /// Builds the certificate, producer and consumer ids once and writes the same ids to both
        /// files, so the service config and the site's web config match. The app config is saved
        /// before the web config is touched, so a web config failure leaves the app config entry in
        /// place. Errors are handled as in addKeyPermissions.
        /// </summary>
        private static void addConfigFileEntries(com.obrotro.wi.install.iis.Certificate certificate, com.obrotro.wi.install.iis.IISLocation siteLocation) {
            try {
                string certificateId = generateCertificateId(siteLocation.getSite());
                string producerId = generateProducerId(siteLocation);
                string consumerId = generateConsumerId(siteLocation.getSite());
                addPTSAppConfigEntries(certificate, certificateId, producerId, consumerId);
                addWebConfigEntries(siteLocation, certificate, certificateId, producerId, consumerId);
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while attempting to add config file entries for ").append(siteLocation).append(";").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.ERROR);
                if (ex is com.obrotro.wi.install.SiteLibException) {
                    throw ((com.obrotro.wi.install.SiteLibException)(ex));
                }
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.AG_CONFIG_FAILED, ex.Message);
            }
        }
        
        /// <summary>
        /// Adds a certificate entry (store name and thumbprint under certificateId) and a service
        /// entry tying that certificate to the producer and consumer ids, then saves the service's
        /// config file.
        /// </summary>
        private static void addPTSAppConfigEntries(com.obrotro.wi.install.iis.Certificate certificate, string certificateId, string producerId, string consumerId) {
            PTSAppConfiguration ptsAppConfig = getPTSAppConfiguration();
            ptsAppConfig.AddCertificateEntry(certificateId, certificate.getStoreName(), certificate.getThumbprint());
            ptsAppConfig.AddServiceEntry(certificateId, producerId, consumerId);
            ptsAppConfig.Save();
        }
        
        /// <summary>
        /// Adds the same two entries as the service config, plus AddStandardSections, and saves
        /// them to the web config of the site found by web server description and virtual path.
        /// </summary>
        private static void addWebConfigEntries(com.obrotro.wi.install.iis.IISLocation siteLocation, com.obrotro.wi.install.iis.Certificate certificate, string certificateId, string producerId, string consumerId) {
            PTSWebConfiguration webConfig = getWebConfiguration(siteLocation);
            webConfig.AddCertificateEntry(certificateId, certificate.getStoreName(), certificate.getThumbprint());
            webConfig.AddServiceEntry(certificateId, producerId, consumerId);
            webConfig.AddStandardSections();
            webConfig.Save();
        }
        
        /// <summary>
        /// The ids are rebuilt from the location the same way as when adding. From the service
        /// config only this site's service entry is removed, and RemoveAllSections is called on the
        /// site's web config. Failures give a PTS_CONFIG_REMOVE_FAILED warning instead of an
        /// exception.
        /// </summary>
        private static void removeConfigFileEntries(com.obrotro.wi.install.ActionEnvironment actEnv, com.obrotro.wi.install.iis.IISLocation siteLocation) {
            try {
                string producerId = generateProducerId(siteLocation);
                string consumerId = generateConsumerId(siteLocation.getSite());
                PTSAppConfiguration ptsAppConfig = getPTSAppConfiguration();
                ptsAppConfig.RemoveServiceEntry(producerId, consumerId);
                ptsAppConfig.Save();
                PTSWebConfiguration webConfig = getWebConfiguration(siteLocation);
                webConfig.RemoveAllSections();
                webConfig.Save();
            }
            catch (System.Exception ex) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(ProtocolTransitionServiceManager)), new java.lang.StringBuffer().append("Error while removing PTS config file entries for ").append(siteLocation).append(":").append(ex.Message).ToString(), com.obrotro.wi.install.logging.MessageSeverity.WARNING);
                com.obrotro.wi.install.Warner.getWarner().warn(actEnv, com.obrotro.wi.install.Warner.PTS_CONFIG_REMOVE_FAILED);
            }
        }
        
        /// <summary>
        /// The service config is located from the service's installed exe path.
        /// </summary>
        private static PTSAppConfiguration getPTSAppConfiguration() {
            string exePath = getProtocolTransitionServiceExePath();
            return new PTSAppConfiguration(exePath);
        }
        
        /// <summary>
        /// The web config is identified by the IIS web server's description together with the
        /// site's virtual path.
        /// </summary>
        private static PTSWebConfiguration getWebConfiguration(com.obrotro.wi.install.iis.IISLocation siteLocation) {
            com.obrotro.wi.install.iis.IISWebServer webServer = com.obrotro.wi.install.iis.IISWebServer.getWebServerObj(siteLocation.getSite());
            string webServerDescription = webServer.getDescription();
            return new PTSWebConfiguration(webServerDescription, siteLocation.getPath());
        }
        
        /// <summary>
        /// Example: site 1 with path "/Obrotro/AccessPlatform" becomes
        /// "producer-1-obrotro-accessplatform". The path is lower-cased so case differences give
        /// the same id.
        /// </summary>
        private static string generateProducerId(com.obrotro.wi.install.iis.IISLocation siteLocation) {
            string path = com.ms.vjsharp.lang.StringImpl.toLowerCase(siteLocation.getPath());
            path = com.ms.vjsharp.lang.StringImpl.replace(path, '/', '-');
            // No separator is added after the site number; the dash that follows it comes from the
            // path's leading slash, when the path has one.
            return new java.lang.StringBuffer().append("producer-").append(siteLocation.getSite()).append(path).ToString();
        }
        
        /// <summary>
        /// Example: site 3 gives "consumer-3". Only the site number is used, so every path on one
        /// IIS site shares this id and the certificate id; the producer id is what tells those
        /// paths apart.
        /// </summary>
        private static string generateConsumerId(long iisSite) {
            return new java.lang.StringBuffer().append("consumer-").append(iisSite).ToString();
        }
        
        /// <summary>
        /// Example: site 3 gives "iis-site-3-cert".
        /// </summary>
        private static string generateCertificateId(long iisSite) {
            return new java.lang.StringBuffer().append("iis-site-").append(iisSite).append("-cert").ToString();
        }
        
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            object result = base.MemberwiseClone();
            return result;
        }
        
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
