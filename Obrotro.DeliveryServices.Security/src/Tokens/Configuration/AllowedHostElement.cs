/*
 * A single allowed host entry. Its required "host" attribute is also its key within the
 * collection.
 */
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	public class AllowedHostElement : ConfigurationElement
	{
		private const string HOSTNAME_PROPERTY_NAME = "host";

		[ConfigurationProperty(HOSTNAME_PROPERTY_NAME, IsRequired = true, IsKey = true)]
		public string Hostname
		{
			get
			{
				return this[HOSTNAME_PROPERTY_NAME] as string;
			}
			set
			{
				this[HOSTNAME_PROPERTY_NAME] = value;
			}
		}
	}
}
