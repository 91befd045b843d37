/*
 * Builds the access-preferences transformer for a provider chain: createTransformer wraps the
 * given source in an ApplyAccessPrefs and ignores the static environment, global configuration and
 * parameter map. A null source makes the ApplyAccessPrefs constructor throw
 * IllegalArgumentException.
 */
namespace com.obrotro.wing.core.applyaccessprefs
{
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using StaticEnvironmentAdaptor = com.obrotro.wing.StaticEnvironmentAdaptor;
    using Map = java.util.Map;

    /// <summary>  
    /// 
    /// This class implements a TransformerFactory for the ApplyAccessPrefs Transformer.
    /// 
    /// Synopsis:
    /// -----------
    /// <default-factory>com.obrotro.wing.core.applyaccessprefs.ApplyAccessPrefsFactory
    /// </default-factory>
    /// 
    /// Created on May 1, 2002, 2:47 PM
    /// 
    /// </summary>
    public class ApplyAccessPrefsFactory : TransformerFactory
    {
        public ApplyAccessPrefsFactory()
        {
        }
        public virtual Transformer createTransformer(StaticEnvironmentAdaptor staticEnv, Provider source, GlobalConfiguration globalConfig, Map @params)
        {
            // Each call returns a new instance, and no transformer is shared between calls.
            return new ApplyAccessPrefs(source);
        }
    }
}
