/*
 * A single relying party entry. Its id is the collection key, its encipherId is required, and its
 * two lifetime strings are optional. Every value is returned as a raw string.
 */
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	public class RelyingPartyElement : ConfigurationElement
	{
		private const string ID_PROPERTY_NAME = "id";
		private const string ENCIPHER_ELEMENT_NAME = "encipherId";
		private const string DEFAULT_LIFETIME_PROPERTY_NAME = "defaultLifetime";
		private const string MAX_LIFETIME_PROPERTY_NAME = "maxLifetime";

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

		/// <summary>
		/// Only the string is stored; nothing in this element resolves it to a certificate or key.
		/// </summary>
		[ConfigurationProperty(ENCIPHER_ELEMENT_NAME, IsRequired = true)]
		public string EncipherId
		{
			get
			{
				return this[ENCIPHER_ELEMENT_NAME] as string;
			}
			set
			{
				this[ENCIPHER_ELEMENT_NAME] = value;
			}
		}

		/// <summary>
		/// Unlike the collection-level lifetimes, these are optional and have no TimeSpan
		/// accessors. RelyingPartyCollection.GetTimeSpan parses them, turning a missing value into
		/// zero.
		/// </summary>
		[ConfigurationProperty(DEFAULT_LIFETIME_PROPERTY_NAME, IsRequired = false)]
		public string DefaultLifetimeDef
		{
			get
			{
				return this[DEFAULT_LIFETIME_PROPERTY_NAME] as string;
			}
			set
			{
				this[DEFAULT_LIFETIME_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(MAX_LIFETIME_PROPERTY_NAME, IsRequired = false)]
		public string MaxLifetimeDef
		{
			get
			{
				return this[MAX_LIFETIME_PROPERTY_NAME] as string;
			}
			set
			{
				this[MAX_LIFETIME_PROPERTY_NAME] = value;
			}
		}
	}
}
