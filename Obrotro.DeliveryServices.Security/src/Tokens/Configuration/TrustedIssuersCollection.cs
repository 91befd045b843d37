/*
 * A keyed collection of trusted issuer entries. The collection element itself carries a required
 * "decipherId" attribute, which is returned as a raw string and never resolved here.
 */
using Obrotro.DeliveryServices.Configuration.Abstractions;
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	[ConfigurationCollection(typeof(TrustedIssuerElement))]
	public class TrustedIssuersCollection : ConfigurationElementCollection<string, TrustedIssuerElement>
	{
		private const string DECIPHER_ID_PROPERTY_NAME = "decipherId";

		[ConfigurationProperty(DECIPHER_ID_PROPERTY_NAME, IsRequired = true)]
		public string DecipherId
		{
			get
			{
				return this[DECIPHER_ID_PROPERTY_NAME] as string;
			}
			set
			{
				this[DECIPHER_ID_PROPERTY_NAME] = value;
			}
		}
	}
}
