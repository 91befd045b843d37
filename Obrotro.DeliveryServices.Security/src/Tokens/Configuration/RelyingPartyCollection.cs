/*
 * A keyed collection of relying party entries that also carries attributes on the collection
 * element itself. These are a required signingId and required defaultLifetime and maxLifetime
 * strings. The two lifetimes are exposed as TimeSpans through GetTimeSpan.
 */
using Obrotro.DeliveryServices.Configuration.Abstractions;
using System;
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	[ConfigurationCollection(typeof(RelyingPartyElement))]
	public class RelyingPartyCollection : ConfigurationElementCollection<string, RelyingPartyElement>
	{
		private const string SIGNING_ID_PROPERTY_NAME = "signingId";
		private const string DEFAULT_LIFETIME_PROPERTY_NAME = "defaultLifetime";
		private const string MAX_LIFETIME_PROPERTY_NAME = "maxLifetime";

		[ConfigurationProperty(SIGNING_ID_PROPERTY_NAME, IsRequired = true)]
		public string SigningId
		{
			get
			{
				return this[SIGNING_ID_PROPERTY_NAME] as string;
			}
			set
			{
				this[SIGNING_ID_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(DEFAULT_LIFETIME_PROPERTY_NAME, IsRequired = true)]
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

		[ConfigurationProperty(MAX_LIFETIME_PROPERTY_NAME, IsRequired = true)]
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

		/// <summary>
		/// Parsed on every read, so editing DefaultLifetimeDef changes this value immediately.
		/// </summary>
		public TimeSpan DefaultLifetime
		{
			get
			{
				return GetTimeSpan(DefaultLifetimeDef);
			}
		}

		public TimeSpan MaxLifetime
		{
			get
			{
				return GetTimeSpan(MaxLifetimeDef);
			}
		}

		/// <summary>
		/// Returns TimeSpan.Zero for null, empty or unparseable text, with no error. For example,
		/// "1:30:00" gives 90 minutes, "2.00:00:00" gives two days and "abc" gives zero. A negative
		/// value such as "-0:10" passes through unchanged.
		/// </summary>
		public static TimeSpan GetTimeSpan(string timeSpan)
		{
			TimeSpan t = new TimeSpan();
			TimeSpan tmp;
			if (!string.IsNullOrEmpty(timeSpan))
			{
				if (TimeSpan.TryParse(timeSpan, out tmp))
				{
					t = tmp;
				}
			}
			return t;
		}
	}
}
