/*
 * A single trusted issuer entry. Its id is the collection key, and it has a required "location"
 * attribute and a required verifyId. All three are returned as raw strings.
 */
using System.Configuration;


namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	public class TrustedIssuerElement : ConfigurationElement
	{
		private const string ID_PROPERTY_NAME = "id";
		private const string URL_PROPERTY_NAME = "location";
		private const string VERIFY_PROPERTY_NAME = "verifyId";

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
		/// Read from the "location" attribute; the text is returned without any URL validation.
		/// </summary>
		[ConfigurationProperty(URL_PROPERTY_NAME, IsRequired = true)]
		public string Location
		{
			get
			{
				return this[URL_PROPERTY_NAME] as string;
			}
			set
			{
				this[URL_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(VERIFY_PROPERTY_NAME, IsRequired = true)]
		public string VerifyId
		{
			get
			{
				return this[VERIFY_PROPERTY_NAME] as string;
			}
			set
			{
				this[VERIFY_PROPERTY_NAME] = value;
			}
		}
	}
}
