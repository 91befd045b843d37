/*
 * Holds certificate configuration entries keyed by string, and its indexer looks one up by key
 * through the base collection lookup.
 */
using Obrotro.DeliveryServices.Configuration.Abstractions;
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Certificates.Configuration
{
	[ConfigurationCollection(typeof(CertificateElement))]
	public sealed class CertificateCollection : ConfigurationElementCollection<string, CertificateElement>
	{
		public CertificateElement this[string key]
		{
			get
			{
				return (CertificateElement)BaseGet(key);
			}
		}
	}
}
