/*
 * Factory that hands out a configuration filled with default values and creates clients from a
 * configuration.
 */
namespace com.obrotro.radius.impl
{
using com.obrotro.radius;

using vmsConfigurationImpl = com.obrotro.radius.impl.ConfigurationImpl;

using vmsRadiusClientFactory = com.obrotro.radius.RadiusClientFactory;

using vmsRadiusClient = com.obrotro.radius.RadiusClient;

using vmsConfiguration = com.obrotro.radius.RadiusConfiguration;
	public sealed class ClientFactoryImpl : RadiusClientFactory
	{
		public  override com.obrotro.radius.RadiusConfiguration getDefaultConfiguration()
		{
			return new com.obrotro.radius.impl.ConfigurationImpl();
		}
		public  override com.obrotro.radius.RadiusClient createClient(com.obrotro.radius.RadiusConfiguration config)
		{
			// The client keeps its own copy of config, so later setter calls on config do not
			// change the client.
			return new com.obrotro.radius.impl.ClientImpl(config);
		}
	}

}
