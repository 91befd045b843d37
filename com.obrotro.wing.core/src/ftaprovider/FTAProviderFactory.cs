/*
 * Creates an FTAProvider over the source provider; the environment, global configuration and
 * parameter map are not used.
 */
namespace com.obrotro.wing.core.ftaprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/TransformerFactory;")]
	public class FTAProviderFactory : TransformerFactory
	{
		public virtual Transformer createTransformer(com.obrotro.wing.StaticEnvironmentAdaptor staticEnv, Provider source, com.obrotro.wing.config.GlobalConfiguration globalConfig, java.util.Map @params)
		{
			Transformer ftatf = new com.obrotro.wing.core.ftaprovider.FTAProvider(source);
			return ftatf;
		}
	}
}
