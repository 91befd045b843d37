/*
 * Removes every registered site and must be the only option. actOn turns each site found in the
 * registry into a removal SiteOption and queues it. postSiteProcessAction deletes the WI
 * application pool and the event sources.
 */
namespace com.obrotro.wi.install.cli {
    public class UninstallOption : Option {
        public UninstallOption() {
        }
        public override bool mustBeOnlyOption() {
            return true;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public override void actOn(ActionEnvironment actEnv) {
            java.util.Iterator iter = com.obrotro.wi.install.registry.RegistryUtil.getRegisteredSites().iterator();
            while (iter.hasNext()) {
                com.obrotro.wi.install.registry.RegisteredSite site = (com.obrotro.wi.install.registry.RegisteredSite)(object)iter.next();
                // The map holds a single key, the site type followed by "Current", mapped to the
                // site's location. For example, type "wi" matches ignoring case and yields the key
                // "WICurrent". A type other than the four listed leaves the map empty, yet a
                // SiteOption is still queued for it.
                java.util.Map siteDefMap = new java.util.HashMap();
                com.obrotro.wi.install.iis.IISLocation location = site.getLocation();
                string siteType = site.getSiteType();
                if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(siteType, "WI")) {
                    siteDefMap.put((object)new java.lang.StringBuffer().append("WI").append("Current").ToString(), (object)location);
                } else if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(siteType, "PNA")) {
                    siteDefMap.put((object)new java.lang.StringBuffer().append("PNA").append("Current").ToString(), (object)location);
                } else if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(siteType, "MCM")) {
                    siteDefMap.put((object)new java.lang.StringBuffer().append("MCM").append("Current").ToString(), (object)location);
                } else if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(siteType, "DAC")) {
                    siteDefMap.put((object)new java.lang.StringBuffer().append("DAC").append("Current").ToString(), (object)location);
                }
                SiteDefinition siteDef = new SiteDefinition(siteDefMap);
                // The type "r" is passed on to the SiteProcessor for every registered site.
                SiteOption siteOption = new SiteOption("r", siteDef);
                siteOption.actOn(actEnv);
            }
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public override void postSiteProcessAction(ActionEnvironment actEnv) {
            try {
                com.obrotro.wi.install.iis.IISAppPool appPool = com.obrotro.wi.install.iis.IISAppPool.getAppPoolObj(InstallConstants.WI_APP_POOL);
                if (appPool.exists()) {
                    appPool.delete();
                }
            } catch (SiteLibException e) {
                com.obrotro.wi.install.logging.Logger.getLogger().log((object)this, new java.lang.StringBuffer().append("Error while deleting WI app pool: ").append(actEnv.getLocalizedErrorMessage(e)).ToString(), com.obrotro.wi.install.logging.MessageSeverity.WARNING);
            }
            com.obrotro.wi.install.eventsource.EventSourceUtil.deleteEventSources();
        }
        public override string ToString() {
            return "Uninstall";
        }
    }
}
