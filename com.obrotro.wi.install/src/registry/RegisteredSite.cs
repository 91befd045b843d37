/*
 * Represents one site recorded in the registry under the per-version key Web
 * Interface\<version>\Sites\<IIS site number>\<path>, where a Type value names the kind of site.
 * The constructor accepts only locations that already have a Type value. The type tests and the
 * default-site check read the registry again on each call. A DefaultSite value on the IIS site key
 * marks which path is that site's default, and remove deletes the path's key, then the site key
 * once it is empty.
 */
namespace com.obrotro.wi.install.registry {
    using System;
    
    
    public class RegisteredSite {
        
        private const string DEFAULT_SITE_VALNAME = "DefaultSite";
        
        private const string SITE_TYPE_VALNAME = "Type";
        
        private com.obrotro.wi.install.iis.IISLocation iisLoc;
        
        private string siteKeyName;
        
        private string rootSitesKeyName;
        
        private com.obrotro.wi.util.VersionNumber siteVersion;
        
        /// <summary>
        /// Uses the version returned by Version.getVersionNumber to build the registry key.
        /// </summary>
        public RegisteredSite(com.obrotro.wi.install.iis.IISLocation iisLoc) : 
                this(com.obrotro.wi.Version.getVersionNumber(), iisLoc) {
        }
        
        /// <summary>
        /// Example: site 1 at path /Obrotro/X maps to rootSitesKeyName followed by \1\/Obrotro/X,
        /// with the path appended unchanged. Throws IllegalArgumentException on a null argument,
        /// and also when Type can't be read, since getSiteType turns read errors into null.
        /// </summary>
        public RegisteredSite(com.obrotro.wi.util.VersionNumber version, com.obrotro.wi.install.iis.IISLocation iisLoc) {
            if (((version == null) 
                        || (iisLoc == null))) {
                throw new java.lang.IllegalArgumentException("RegisteredSite cannot be constructed with null argument(s)");
            }
            this.iisLoc = iisLoc;
            this.siteVersion = version;
            this.rootSitesKeyName = new java.lang.StringBuffer().append("SOFTWARE\\Obrotro\\Web Interface").append("\\").append(siteVersion.ToString()).append("\\").append("Sites").ToString();
            this.siteKeyName = new java.lang.StringBuffer().append(this.rootSitesKeyName).append("\\").append(this.iisLoc.getSite()).append("\\").append(this.iisLoc.getPath()).ToString();
            string siteType = this.getSiteType();
            if ((siteType == null)) {
                throw new java.lang.IllegalArgumentException("No registered site at that location");
            }
        }
        
        public virtual com.obrotro.wi.install.iis.IISLocation getLocation() {
            return this.iisLoc;
        }
        
        public virtual com.obrotro.wi.util.VersionNumber getVersion() {
            return this.siteVersion;
        }
        
        /// <summary>
        /// Returns null when the value is missing or the read fails, because
        /// RegistryAccessException is swallowed. Nothing is cached, so each call reads the
        /// registry.
        /// </summary>
        public virtual string getSiteType() {
            string value = null;
            try {
                value = com.obrotro.wi.install.registry.RegistryUtil.getValue(this.siteKeyName, SITE_TYPE_VALNAME);
            }
            catch (com.obrotro.wi.install.registry.RegistryAccessException ignore) {
            }
            return value;
        }
        
        public virtual bool isWI() {
            // Matches the current Type value without regard to case, so "wi" and "WI" both count;
            // the other is* methods work the same way with their own names.
            bool isWIsite = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(this.getSiteType(), "WI");
            return isWIsite;
        }
        
        public virtual bool isPNA() {
            bool isPNA = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(this.getSiteType(), "PNA");
            return isPNA;
        }
        
        public virtual bool isDAC() {
            bool isDAC = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(this.getSiteType(), "DAC");
            return isDAC;
        }
        
        public virtual bool isMCM() {
            bool isMCM = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(this.getSiteType(), "MCM");
            return isMCM;
        }
        
        /// <summary>
        /// Writes only the Type value, under RegistryUtil.LM_SITES_SUBKEY rather than the version
        /// key the constructor builds. A registry failure becomes CANNOT_UPDATE_REGISTRY with fixed
        /// text.
        /// </summary>
        public static void createSite(com.obrotro.wi.install.iis.IISLocation siteLoc, string siteType) {
            string siteKeyName = new java.lang.StringBuffer().append(com.obrotro.wi.install.registry.RegistryUtil.LM_SITES_SUBKEY).append("\\").append(siteLoc.getSite()).append("\\").append(siteLoc.getPath()).ToString();
            try {
                com.obrotro.wi.install.registry.RegistryUtil.setValue(siteKeyName, SITE_TYPE_VALNAME, siteType);
            }
            catch (com.obrotro.wi.install.registry.RegistryAccessException rae) {
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.CANNOT_UPDATE_REGISTRY, "Unable to create site entry in registry");
            }
        }
        
        /// <summary>
        /// The DefaultSite value sits on the IIS site key, so there is at most one default path per
        /// site number, and it is compared to this path without regard to case. A missing value or
        /// a failed read gives false.
        /// </summary>
        public virtual bool isDefaultSite() {
            bool isDefSite = false;
            string defSite = null;
            try {
                defSite = com.obrotro.wi.install.registry.RegistryUtil.getValue(new java.lang.StringBuffer().append(this.rootSitesKeyName).append("\\").append(this.iisLoc.getSite()).ToString(), DEFAULT_SITE_VALNAME);
            }
            catch (com.obrotro.wi.install.registry.RegistryAccessException rae) {
            }
            if ((defSite != null)) {
                isDefSite = com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(defSite, this.iisLoc.getPath());
            }
            return isDefSite;
        }
        
        /// <summary>
        /// Setting the default overwrites whatever path was the default for this IIS site number.
        /// Clearing it deletes the value even if it names another path. Failures become
        /// CANNOT_UPDATE_REGISTRY.
        /// </summary>
        public virtual void setDefaultSite(bool add) {
            string webServData = new java.lang.StringBuffer().append(this.rootSitesKeyName).append("\\").append(this.iisLoc.getSite()).ToString();
            try {
                if (add) {
                    com.obrotro.wi.install.registry.RegistryUtil.setValue(webServData, DEFAULT_SITE_VALNAME, this.iisLoc.getPath());
                }
                else {
                    com.obrotro.wi.install.registry.RegistryUtil.deleteValue(webServData, DEFAULT_SITE_VALNAME);
                }
            }
            catch (com.obrotro.wi.install.registry.RegistryAccessException rae) {
                throw new com.obrotro.wi.install.SiteLibException(com.obrotro.wi.install.SiteLibException.CANNOT_UPDATE_REGISTRY, "Unable to change default site");
            }
        }
        
        /// <summary>
        /// Deletes the Type value, then this path's subtree under the IIS site key, then the site
        /// key itself once it has no subkeys left. The first RegistryAccessException stops the
        /// remaining steps and is only logged as a warning.
        /// </summary>
        public virtual void remove() {
            try {
                com.obrotro.wi.install.registry.RegistryUtil.deleteValue(this.siteKeyName, SITE_TYPE_VALNAME);
                string webSrvKeyName = new java.lang.StringBuffer().append(this.rootSitesKeyName).append("\\").append(this.iisLoc.getSite()).ToString();
                com.obrotro.wi.install.registry.RegistryUtil.deleteSubKeyTree(webSrvKeyName, this.iisLoc.getPath());
                if ((com.obrotro.wi.install.registry.RegistryUtil.getSubKeyCount(webSrvKeyName) == 0)) {
                    // Appending to "" turns the site number into the subkey name, so 1 becomes
                    // "1".
                    com.obrotro.wi.install.registry.RegistryUtil.deleteSubKeyTree(this.rootSitesKeyName, new java.lang.StringBuffer().append("").append(this.iisLoc.getSite()).ToString());
                }
            }
            catch (com.obrotro.wi.install.registry.RegistryAccessException ignored) {
                com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(RegisteredSite)), "Unable to remove registered site", com.obrotro.wi.install.logging.MessageSeverity.WARNING);
            }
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
