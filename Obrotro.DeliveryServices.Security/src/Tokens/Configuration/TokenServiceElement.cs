/*
 * Describes one token service. It has a key id, an optional display name, a required factory type
 * string, and three optional nested collections: relying parties, trusted issuers and allowed
 * hosts. The relying party and trusted issuer setters swap null for a new empty collection. The
 * allowed hosts setter stores what it is given.
 */
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	public class TokenServiceElement : ConfigurationElement
	{
		private const string ID_PROPERTY_NAME = "id";
		private const string DISPLAY_NAME_PROPERTY_NAME = "displayName";
		private const string FACTORY_TYPE_PROPERTY_NAME = "type";
		private const string RELYING_PARTIES_COLLECTION_NAME = "relyingParties";
		private const string TRUSTED_ISSUERS_COLLECTION_NAME = "trustedIssuers";
		private const string ALLOWED_HOSTS_COLLECTION_NAME = "allowedHosts";

		[ConfigurationProperty(ID_PROPERTY_NAME, IsRequired = true, IsKey = true)]
		public string Id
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

		[ConfigurationProperty(DISPLAY_NAME_PROPERTY_NAME, IsRequired = false)]
		public string DisplayName
		{
			get
			{
				return this[DISPLAY_NAME_PROPERTY_NAME] as string;
			}
			set
			{
				this[DISPLAY_NAME_PROPERTY_NAME] = value;
			}
		}

		/// <summary>
		/// Read from the "type" attribute and kept as a raw string; nothing here loads the type.
		/// </summary>
		[ConfigurationProperty(FACTORY_TYPE_PROPERTY_NAME, IsRequired = true)]
		public string Factory
		{
			get
			{
				return this[FACTORY_TYPE_PROPERTY_NAME] as string;
			}
			set
			{
				this[FACTORY_TYPE_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(RELYING_PARTIES_COLLECTION_NAME, IsRequired = false)]
		public RelyingPartyCollection RelyingPartyCollection
		{
			get
			{
				return this[RELYING_PARTIES_COLLECTION_NAME] as RelyingPartyCollection;
			}
			set
			{
				// Null empties the collection (Mono cannot save an element property set to null).
				this[RELYING_PARTIES_COLLECTION_NAME] = value ?? new RelyingPartyCollection();
			}
		}

		[ConfigurationProperty(TRUSTED_ISSUERS_COLLECTION_NAME, IsRequired = false)]
		public TrustedIssuersCollection TrustedIssuersCollection
		{
			get
			{
				return this[TRUSTED_ISSUERS_COLLECTION_NAME] as TrustedIssuersCollection;
			}
			set
			{
				// Like the relying party setter, a null value becomes a new empty collection.
				this[TRUSTED_ISSUERS_COLLECTION_NAME] = value ?? new TrustedIssuersCollection();
			}
		}

		[ConfigurationProperty(ALLOWED_HOSTS_COLLECTION_NAME, IsRequired = false)]
		public AllowedHostsCollection AllowedHostsCollection
		{
			get
			{
				return this[ALLOWED_HOSTS_COLLECTION_NAME] as AllowedHostsCollection;
			}
			set
			{
				// The value is stored as passed; there is no null replacement here.
				this[ALLOWED_HOSTS_COLLECTION_NAME] = value;
			}
		}
	}
}
