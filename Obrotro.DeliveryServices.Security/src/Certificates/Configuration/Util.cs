/*
 * Parses store name and location strings into X509 enums by case-insensitive name match. Loads a
 * certificate from an X509 store by thumbprint and requires exactly one match that passes chain
 * verification. The section-based lookup finds the first entry whose id matches and hands its
 * store and thumbprint to the store-based lookup.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Certificates.Configuration
{
	public static class Util
	{
		/// <summary>
		/// Returns false with the zero enum value for null, empty or unmatched input. Otherwise it
		/// returns the member whose name matches ignoring case, so "my" gives StoreName.My.
		/// </summary>
		public static bool TryParseStoreName(string storeName, out StoreName storeNameEnum)
		{
			bool valuesMatch = false;
			storeNameEnum = (StoreName)(0);
			if (!string.IsNullOrEmpty(storeName))
			{
				// GetNames and GetValues list members in the same order, so index i pairs each
				// name with its value.
				String[] eNames = Enum.GetNames(typeof(StoreName));
				StoreName[] e = Enum.GetValues(typeof(StoreName)) as StoreName[];
				if (e != null)
				{
					for (int i = 0; i < e.Length && !valuesMatch; ++i)
					{
						if (string.Compare(storeName, eNames[i], true) == 0)
						{
							storeNameEnum = e[i];
							valuesMatch = true;
						}
					}
				}
			}
			return valuesMatch;
		}

		/// <summary>
		/// Works the same way as TryParseStoreName, so "localmachine" gives LocalMachine and an
		/// empty string returns false.
		/// </summary>
		public static bool TryParseStoreLocation(string location, out StoreLocation storeLocation)
		{
			bool valuesMatch = false;
			storeLocation = (StoreLocation)(0);
			if (!string.IsNullOrEmpty(location))
			{
				String[] eNames = Enum.GetNames(typeof(StoreLocation));
				StoreLocation[] e = Enum.GetValues(typeof(StoreLocation)) as StoreLocation[];
				if (e != null)
				{
					for (int i = 0; i < e.Length && !valuesMatch; ++i)
					{
						if (string.Compare(location, eNames[i], true) == 0)
						{
							storeLocation = e[i];
							valuesMatch = true;
						}
					}
				}
			}
			return valuesMatch;
		}

		/// <summary>
		/// Throws ArgumentNullException for an empty id or a null section. It walks the entries in
		/// order and stops at the first whose ID equals configRefId, case-sensitively. It returns
		/// null when no entry matches, and exceptions from the matched entry's Name or certificate
		/// lookup propagate.
		/// </summary>
		public static X509Certificate2 GetCertificate(CertificateManagerSection section, string configRefId)
		{
			if (string.IsNullOrEmpty(configRefId))
			{
				throw new ArgumentNullException("configRefId");
			}
			if (section == null)
			{
				throw new ArgumentNullException("section");
			}
			X509Certificate2 cert = null;

			if (section.Certificates != null)
			{
				int count = section.Certificates.Count;
				int index = 0;
				while (cert == null && index < count)
				{
					CertificateElement el = section.Certificates[index++];
					if (el != null)
					{
						if (0 == string.Compare(el.ID, configRefId, false))
						{
							cert = GetCertificate(el.Name, el.Location, el.Thumbprint);
						}
					}
				}
			}
			return cert;

		}

		/// <summary>
		/// Opens the store read-only and scans every certificate. A second thumbprint match throws.
		/// The single match must pass Verify, which runs chain validation; otherwise the method
		/// throws. Because every outcome is either a verified certificate or an exception, the
		/// return value is never null.
		/// </summary>
		public static X509Certificate2 GetCertificate(StoreName name, StoreLocation location, string thumbprint)
		{
			if (string.IsNullOrEmpty(thumbprint))
			{
				throw new ArgumentNullException("thumbprint");
			}

			X509Certificate2 cert = null;
			X509Store store = new X509Store(name, location);
			X509Certificate2Collection certCollection = null;
			store.Open(OpenFlags.ReadOnly);
			try
			{
				certCollection = store.Certificates;
				X509Certificate2 verifiedCert = null;

				for (int i = 0; i < certCollection.Count; ++i)
				{
					X509Certificate2 c = certCollection[i];
					// Matching ignores case, but the whole string must be equal, so a thumbprint
					// written with spaces or colons will not match the plain hex Thumbprint.
					if (0 == string.Compare(thumbprint, c.Thumbprint, true))
					{
						if (verifiedCert != null)
						{
							throw new Exception(string.Format("More than one certificate was found for thumbprint {0}", thumbprint));
						}
						// The match is copied because the finally block resets every certificate
						// in the store collection. The copy outlives that reset and is what gets
						// returned.
						verifiedCert = new X509Certificate2(c);
					}
				}
				if (verifiedCert != null)
				{
					if (verifiedCert.Verify())
						cert = verifiedCert;
					else
					{
						verifiedCert.Reset();
						throw new Exception(string.Format("Certificate was found with thumbprint {0}, but could not be verified", thumbprint));
					}
				}
				else
				{
					throw new Exception(string.Format("No verified certificate was found with thumbprint {0}", thumbprint));
				}
			}
			finally
			{
				if (certCollection != null)
				{
					for (int i = 0; i < certCollection.Count; ++i)
					{
						X509Certificate2 c = certCollection[i];
						c.Reset();
					}
				}
				store.Close();
			}
			return cert;
		}
	}
}
