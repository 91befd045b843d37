namespace com.obrotro.wing.core.cachingprovider
{
    using System;
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using StaticEnvironmentAdaptor = com.obrotro.wing.StaticEnvironmentAdaptor;
    using Map = java.util.Map;

    /* Template for CachingProvider
    * 
    * Created on March 21, 2002, 4:38 PM
    */
    /// <summary>  This class creates a new <code>CachingProvider</code> transformer with 
    /// given source.
    /// </summary>
    public class CachingProviderFactory : TransformerFactory
    {
        public CachingProviderFactory()
        {
        }
        public virtual Transformer createTransformer(StaticEnvironmentAdaptor staticEnv, Provider source, GlobalConfiguration globalConfig, Map @params)
        {
            // The cache type comes from the "CacheType" parameter; if it is missing or gives a
            // null type, the constructor throws.
            return new CachingProvider(source, CacheType.fromString((System.String) @params.get("CacheType")));
        }
    }
}
