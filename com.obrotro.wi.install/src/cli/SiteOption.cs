/*
 * Carries a parsed site definition and its type from the command line. When acted on, it queues a
 * SiteProcessor with the ActionEnvironment rather than changing the site itself.
 */
namespace com.obrotro.wi.install.cli {
    public class SiteOption : Option {
        private string siteDefType;
        private SiteDefinition siteDefinition;
        public SiteOption(string siteDefType, SiteDefinition siteDefinition) {
            this.siteDefType = siteDefType;
            this.siteDefinition = siteDefinition;
        }
        public virtual string getSiteDefType() {
            return siteDefType;
        }
        public virtual SiteDefinition getSiteDefinition() {
            return siteDefinition;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public override void actOn(ActionEnvironment actEnv) {
            // Each call queues a new processor, and the site work happens when the environment
            // runs it.
            com.obrotro.wi.install.site.SiteProcessor processor = new com.obrotro.wi.install.site.SiteProcessor();
            processor.setSiteDefType(siteDefType);
            processor.setSiteDef(siteDefinition);
            actEnv.addSiteProcessor(processor);
        }
        public override string ToString() {
            // Calls siteDefinition.ToString(), so the definition must be set.
            return new java.lang.StringBuffer().append("Site = ").append(siteDefType).append(" ").append(siteDefinition.ToString()).ToString();
        }
    }
}
