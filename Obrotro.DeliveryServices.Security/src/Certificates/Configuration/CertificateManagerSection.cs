/*
 * Binds the default "certificates" collection and turns it into a map from entry id to a
 * certificate loaded from its store.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Certificates.Configuration
{
	public class CertificateManagerSection : ConfigurationSection
	{
		private const string CERTIFICATES_NAME = "certificates";

		[ConfigurationProperty(CERTIFICATES_NAME, IsDefaultCollection = true, IsRequired = true)]
		public CertificateCollection Certificates
		{
			get
			{
				CertificateCollection certificatesCollection =
					this[CERTIFICATES_NAME] as CertificateCollection;
				return certificatesCollection;
			}
		}

		public IDictionary<string, X509Certificate2> CertificateDictionary
		{
			// Each read builds a new dictionary and opens the certificate store once per entry.
			// Lookup exceptions (none found, more than one, or failed verification) propagate. A
			// repeated id makes Dictionary.Add throw ArgumentException.
			get
			{
				Dictionary<string,X509Certificate2> d = new Dictionary<string,X509Certificate2>();
				foreach (CertificateElement el in this.Certificates)
				{
					string key = el.ID;
					X509Certificate2 cert = Util.GetCertificate(el.Name, el.Location, el.Thumbprint);

					// Entries with an empty id or a null certificate are left out of the map.
					if (!string.IsNullOrEmpty(key) && cert != null)
						d.Add(key, cert);
				}
				return d;
			}
		}
	}
}
