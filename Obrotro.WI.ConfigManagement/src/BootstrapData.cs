/*
 * Parses a key=value flat file into a string table, exposes some entries as properties, and writes
 * the table back out. LoadFrom must run first: it fills the table and then builds the AuthPoint
 * object from the AuthenticationPoint entry, so AuthPoint stays null until a load gets that far.
 * LoadFrom and SaveTo both close the stream they are given, and both swallow any exception.
 */
using System;
using System.Collections;
using System.IO;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.ConfigManagement
{
	/// <summary>
	/// Brokered abstraction of the bootstrap flat-file.
	/// </summary>
	public class BootstrapData
	{
		/// <summary>
		/// Keys are matched case-sensitively against the trimmed text left of the first '=' on each
		/// line.
		/// </summary>
		internal const string KEY_SITE_DISPLAY_NAME			= "SiteName";
		internal const string KEY_CONFIG_SOURCE_LOCATION	= "ConfigurationLocation";
		internal const string KEY_ADFS						= "Federated";
		internal const string KEY_AUTH_POINT				= "AuthenticationPoint";
		internal const string KEY_AG_AUTH_SERVICE_URL		= "AGAuthServiceURL";
		internal const string KEY_AG_PROMPT_PASSWORD		= "AGPromptPassword";

		internal const string VAL_CONFIG_SOURCE_TYPE_LOCAL	= "Local";
		internal const string VAL_CONFIG_SOURCE_TYPE_REMOTE	= "ConfigurationService";
		internal const string VAL_ON						= "On";
		internal const string VAL_OFF						= "Off";
		
		internal const string VAL_AUTH_POINT_WI				= "WebInterface";
		internal const string VAL_AUTH_POINT_AG				= "AccessGateway";
		internal const string VAL_AUTH_POINT_ADFS			= "ADFS";
		internal const string VAL_AUTH_POINT_3RD_PARTY		= "3rdParty";
		internal const string VAL_AUTH_POINT_WEBSERVER		= "WebServer";

		/// <summary>
		/// Only LoadFrom assigns this, from GetAuthPoint.
		/// </summary>
		private AuthPoint m_authPoint;

		private Hashtable m_Data = new Hashtable();

		/// <summary>
		/// CONSTRUCTOR
		/// </summary>
		public BootstrapData() { }

		#region PUBLIC PROPERTIES
		public string DisplayName
		{
			get
			{
				return GetBootstrapValue(KEY_SITE_DISPLAY_NAME);
			}
			set
			{
				SetBootstrapValue(KEY_SITE_DISPLAY_NAME, value);
			}
		}

		public string LocalConfigurationFileName
		{
			get
			{
				return GetBootstrapValue(KEY_CONFIG_SOURCE_LOCATION);
			}
		}

		private bool ADFSEnabled
		{
			get
			{
				return (m_Data.ContainsKey(KEY_ADFS) &&
						GetBootstrapValue(KEY_ADFS).Equals(VAL_ON, StringComparison.InvariantCultureIgnoreCase));
			}
		}

		public AuthPoint AuthPoint
		{
			get
			{
				return m_authPoint;
			}
		}

		#endregion

		private String GetBootstrapValue(string key)
		{
			// Yields null when the key is absent.
			return m_Data[key] as String;
		}

		private void SetBootstrapValue(string key, string newValue)
		{
			if (key == null)
			{
				m_Data.Remove(key);
				return;
			}

			m_Data[key] = newValue;
		}

		/// <summary>
		/// Loads bootstrap data from specified stream/reader.
		/// </summary>
		public void LoadFrom(StreamReader source)
		{
			// Because the table is cleared first, a failed load leaves only the entries read
			// before the failure.
			m_Data.Clear();

			try
			{
				for (String lineString = source.ReadLine(); lineString != null; lineString = source.ReadLine())
				{
					// Splitting at the first '=' lets values contain '=': "A = b=c" gives key "A"
					// and value "b=c". Lines without '=' are skipped.
					int equalCharLocation = lineString.IndexOf('=');
					if (-1 != equalCharLocation)
					{
						string key = lineString.Substring(0, equalCharLocation).Trim();
						string value = lineString.Substring(equalCharLocation + 1).Trim();

						// Add throws on a repeated key. The empty catch then ends the load, and
						// m_authPoint is not set.
						m_Data.Add(key, value);
					}
				}

				m_authPoint = GetAuthPoint();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (source != null)
				{
					source.Close();
				}
			}
		}

		/// <summary>
		/// Saves bootstrap data to the specified stream/writer and closes the writer.
		/// </summary>
		public void SaveTo(StreamWriter dest)
		{
			try
			{
				foreach (DictionaryEntry entry in m_Data)
				{
					// Entries are written in hash-table order, not file order, and lines skipped
					// during loading are not written back.
					dest.WriteLine(entry.Key + "=" + entry.Value);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (dest != null)
				{
					dest.Close();
				}
			}
		}

		private AuthPoint GetAuthPoint()
		{			
			AuthPoint ap = null;

			string authPoint = GetBootstrapValue(KEY_AUTH_POINT);
			// A missing entry makes authPoint null, so this call throws. These matches are
			// case-sensitive, unlike the On/Off checks.
			if (authPoint.Equals(VAL_AUTH_POINT_WI))
			{
				ap = new AuthPointWI();
			}
			else if (authPoint.Equals(VAL_AUTH_POINT_AG))
			{
				AuthPointAG ag = new AuthPointAG();
				// True only when the key exists and its value is On in any letter case.
				ag.PromptPassword = (m_Data.ContainsKey(KEY_AG_PROMPT_PASSWORD) &&
									GetBootstrapValue(KEY_AG_PROMPT_PASSWORD).Equals(VAL_ON, StringComparison.InvariantCultureIgnoreCase));
				ag.AuthServiceURL = GetBootstrapValue(KEY_AG_AUTH_SERVICE_URL);
				ap = ag;
			}
			else if (authPoint.Equals(VAL_AUTH_POINT_ADFS))
			{
				ap = new AuthPointADFS();
			}
			else if (authPoint.Equals(VAL_AUTH_POINT_3RD_PARTY))
			{
				ap = new AuthPoint3rdParty();
			}
			else if (authPoint.Equals(VAL_AUTH_POINT_WEBSERVER))
			{
				ap = new AuthPointWebServer();
			}
			else
            {
				// When called from LoadFrom, this exception is swallowed and m_authPoint keeps its
				// previous value.
				throw new InvalidOperationException("The authpoint must be specified in bootstrap.conf");
			}

			return ap;
		}
	}
}
