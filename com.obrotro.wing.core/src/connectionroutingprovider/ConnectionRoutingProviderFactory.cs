/*
 * Builds a ConnectionRoutingProvider from the source provider, the global configuration and the
 * policy stored in the parameter map.
 */
namespace com.obrotro.wing.core.connectionroutingprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/TransformerFactory;")]
	public class ConnectionRoutingProviderFactory : TransformerFactory
	{
		public virtual Transformer createTransformer(com.obrotro.wing.StaticEnvironmentAdaptor staticEnv, Provider source, com.obrotro.wing.config.GlobalConfiguration globalConfig, java.util.Map @params)
		{
			// A missing key yields null, which the provider constructor rejects with
			// IllegalArgumentException.
			com.obrotro.wing.config.ConnectionRoutingPolicy crp = (com.obrotro.wing.config.ConnectionRoutingPolicy)@params.get("ConnectionRoutingPolicy");
			Transformer crptaf = new com.obrotro.wing.core.connectionroutingprovider.ConnectionRoutingProvider(source, crp, globalConfig, staticEnv);
			return crptaf;
		}
	}
}
