/*
 * Describes one certificate as the raw string attributes id, store-name, store-location and thumb.
 * Location and Name turn the store strings into X509 enums through the Util parsers. They handle
 * bad input differently: Location falls back to LocalMachine, while Name throws.
 */
using System;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Certificates.Configuration
{
	public class CertificateElement : ConfigurationElement
	{
		private const string ID_PROPERTY_NAME = "id";
		private const string STORE_NAME_PROPERTY_NAME = "store-name";
		private const string STORE_LOCATION_PROPERTY_NAME = "store-location";
		private const string THUMBPRINT_PROPERTY_NAME = "thumb";

		[ConfigurationProperty(ID_PROPERTY_NAME, IsRequired = true, IsKey = true)]
		public string ID
		{
			get
			{
				return this[ID_PROPERTY_NAME] as string;
			}
			set
			{
				this[ID_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(STORE_NAME_PROPERTY_NAME, IsRequired = true)]
		public string StoreName
		{
			get
			{
				return this[STORE_NAME_PROPERTY_NAME] as string;
			}
			set
			{
				this[STORE_NAME_PROPERTY_NAME] = value;
			}
		}

		/// <summary>
		/// A missing attribute reads as "LocalMachine", so Location resolves to the local machine
		/// store by default.
		/// </summary>
		[ConfigurationProperty(STORE_LOCATION_PROPERTY_NAME, IsRequired = false, DefaultValue = "LocalMachine")]
		public string StoreLocation
		{
			get
			{
				return this[STORE_LOCATION_PROPERTY_NAME] as string;
			}
			set
			{
				this[STORE_LOCATION_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(THUMBPRINT_PROPERTY_NAME, IsRequired = true)]
		public string Thumbprint
		{
			get
			{
				return this[THUMBPRINT_PROPERTY_NAME] as string;
			}
			set
			{
				this[THUMBPRINT_PROPERTY_NAME] = value;
			}
		}

		public StoreLocation Location
		{
			get
			{
				// The parse ignores case, so "currentuser" gives CurrentUser. An empty or unknown
				// value such as "Roaming" falls back to LocalMachine with no error.
				StoreLocation location;
				if (!Util.TryParseStoreLocation(StoreLocation, out location))
				{
					location = System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine;
				}
				return location;
			}
		}

		public StoreName Name
		{
			get
			{
				StoreName name;
				// An unmatched or empty store-name throws, for example "Invalid store-name value:
				// Foo". Any caller reading Name, such as a certificate lookup, fails at this
				// point.
				if (!Util.TryParseStoreName(StoreName, out name))
				{
					throw new Exception(string.Format("Invalid {0} value: {1}", STORE_NAME_PROPERTY_NAME, StoreName));
				}
				return name;
			}
		}
	}
}
