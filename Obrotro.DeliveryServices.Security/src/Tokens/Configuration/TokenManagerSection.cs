/*
 * A section whose only content is the "services" collection of token service entries.
 */
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	public class TokenManagerSection : ConfigurationSection
	{
		private const string TOKEN_SERVICES_COLLECTION_NAME = "services";

		[ConfigurationProperty(TOKEN_SERVICES_COLLECTION_NAME)]
		public TokenServicesCollection ServicesCollection
		{
			get
			{
				return this[TOKEN_SERVICES_COLLECTION_NAME] as TokenServicesCollection;
			}
			set
			{
				this[TOKEN_SERVICES_COLLECTION_NAME] = value;
			}
		}
	}
}
