/*
 * Builds the client-proxy transformer from the source provider, the global configuration and a
 * ClientProxyPolicy taken from the parameter map.
 */
namespace com.obrotro.wing.core.clientproxyprovider
{
    using ClientProxyPolicy = com.obrotro.wing.config.ClientProxyPolicy;
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using StaticEnvironmentAdaptor = com.obrotro.wing.StaticEnvironmentAdaptor;
    using Map = java.util.Map;

    /// <summary>  This class creates a new <code>ClientProxyProvider</code> transformer with 
    /// given source.
    /// </summary>
    public class ClientProxyProviderFactory : TransformerFactory
    {
        public ClientProxyProviderFactory()
        {
        }
        public virtual Transformer createTransformer(StaticEnvironmentAdaptor staticEnv, Provider source, GlobalConfiguration globalConfig, Map @params)
        {
            // The entry under the ClientProxyPolicy key must be a ClientProxyPolicy object. If it
            // is missing, this yields null, which the ClientProxyProvider constructor rejects with
            // IllegalArgumentException, as it does a null source or configuration.
            ClientProxyPolicy cpp = (ClientProxyPolicy) @params.get("ClientProxyPolicy");
            return new ClientProxyProvider(source, cpp, globalConfig);
        }
    }
}
