/*
 * A keyed collection of token service entries, written as "service" child elements. It carries the
 * required certificatePath, claimsFactoryPath and tokenServicesFactory attributes, plus an
 * optional allowedClockSkew. GetAllowedClockSkew turns the clock skew into a TimeSpan.
 */
using Obrotro.DeliveryServices.Configuration.Abstractions;
using System;
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	/// <summary>
	/// AddItemName means each entry appears as a "service" element rather than the default "add".
	/// </summary>
	[ConfigurationCollection(typeof(TokenServiceElement), AddItemName = "service")]
	public class TokenServicesCollection : ConfigurationElementCollection<string, TokenServiceElement>
	{
		private const string CERTIFICATE_PATH_PROPERTY_NAME = "certificatePath";
		private const string TOKEN_SERVICES_FACTORY_PROPERTY_NAME = "tokenServicesFactory";
		private const string CLAIMS_FACTORY_PROPERTY_NAME = "claimsFactoryPath";

		private const string CLOCK_SKEW_PROPERTY_NAME = "allowedClockSkew";

		[ConfigurationProperty(CERTIFICATE_PATH_PROPERTY_NAME, IsRequired = true)]
		public string CertificatePath
		{
			get
			{
				return this[CERTIFICATE_PATH_PROPERTY_NAME] as string;
			}
			set
			{
				this[CERTIFICATE_PATH_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(CLAIMS_FACTORY_PROPERTY_NAME, IsRequired = true)]
		public string ClaimsFactorySectionPath
		{
			get
			{
				return this[CLAIMS_FACTORY_PROPERTY_NAME] as string;
			}
			set
			{
				this[CLAIMS_FACTORY_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(TOKEN_SERVICES_FACTORY_PROPERTY_NAME, IsRequired = true)]
		public string TokenServicesFactoryTypedef
		{
			get
			{
				return this[TOKEN_SERVICES_FACTORY_PROPERTY_NAME] as string;
			}
			set
			{
				this[TOKEN_SERVICES_FACTORY_PROPERTY_NAME] = value;
			}
		}

		/// <summary>
		/// Defaults to "0:5:0", which is five minutes. It has no setter, so it can be set only from
		/// configuration.
		/// </summary>
		[ConfigurationProperty(CLOCK_SKEW_PROPERTY_NAME, IsRequired = false, DefaultValue = "0:5:0")]
		public string AllowedClockSkew
		{
			get
			{
				return this[CLOCK_SKEW_PROPERTY_NAME] as string;
			}
		}

		/// <summary>
		/// Returns the parsed skew when it is zero or positive, so "0:2:30" gives two minutes
		/// thirty seconds and "0:0:0" gives zero. Empty, unparseable or negative text such as
		/// "-0:1:0" yields five minutes.
		/// </summary>
		public TimeSpan GetAllowedClockSkew()
		{
			TimeSpan ts;
			if (!string.IsNullOrEmpty(AllowedClockSkew))
			{
				if (TimeSpan.TryParse(AllowedClockSkew, out ts))
				{
					// Don't allow negative time skew
					if (ts >= new TimeSpan(0, 0, 0))
					{
						return ts;
					}
				}
			}
			// This fallback equals the attribute's default value.
			return new TimeSpan(0, 5, 0);
		}

	}
}
