/*
 * Builds the bandwidth-control transformer: createTransformer wraps the given source in a new
 * BandwidthControlProvider and ignores the static environment, global configuration and parameter
 * map, so it reads no configuration entries.
 */
namespace com.obrotro.wing.core.bandwidthcontrolprovider
{
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using StaticEnvironmentAdaptor = com.obrotro.wing.StaticEnvironmentAdaptor;
    using Map = java.util.Map;

    /// <summary>  This class creates a new <code>BandwidthControlProvider</code> transformer with 
    /// given source.
    /// </summary>
    public class BandwidthControlProviderFactory : TransformerFactory
    {
        public BandwidthControlProviderFactory()
        {
        }
        public virtual Transformer createTransformer(StaticEnvironmentAdaptor staticEnv, Provider source, GlobalConfiguration globalConfig, Map @params)
        {
            // The BandwidthControlProvider constructor rejects a null source with
            // IllegalArgumentException.
            return new BandwidthControlProvider(source);
        }
    }
}
