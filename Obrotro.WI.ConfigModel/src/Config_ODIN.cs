/*
 * Defines the base of every site configuration. ErrorRecorder collects parse errors as
 * WIParseError or PNAgentClientParseError records. Configuration is built on it and owns the raw
 * key=value text in a ConfigurationDataMap, together with the sections parsed from that text.
 * ImportConfiguration replaces the map with new text and runs the subclass's ParseConfiguration.
 * ExportConfiguration makes sure a map exists and returns the subclass's GetConfiguration output.
 * Farms are held twice, as an ordered list and as a table keyed by Name: the MPSFarmConfigs setter
 * rebuilds both, and RenameMPSFarmConfig re-keys only the table. Both classes have internal
 * constructors, so deriving from them needs access to this assembly's internal members.
 */
using System;
using System.Collections;
using System.Globalization;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.Parsing;
using Obrotro.WI.ConfigModel.AccountSelfService;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;
using System.Security.Cryptography;
namespace Obrotro.WI.ConfigModel
{
	/// <summary>
	/// Accumulates parse errors of both kinds in one list, and entries stay there until
	/// ClearErrorLog is called.
	/// </summary>
	public abstract class ErrorRecorder
	{
	    internal ErrorRecorder()
		{ }
          
		/// <summary>
		/// Hands out the live list, not a snapshot, so enumerating it while errors are still being
		/// recorded fails. Each item is either a WIParseError or a PNAgentClientParseError, so
		/// readers must check the type.
		/// </summary>
		public IEnumerable ErrorLog 
		{
			get { return errorLog; }
		}
		
		internal void ClearErrorLog()
	    {
	      errorLog.Clear();
	    }

	    /// <summary>
	    /// Appends one WIParseError. The error number is meant to be one of the WIParseError
	    /// constants, but it is stored without any check.
	    /// </summary>
	    internal void RecordWIParseError(int errorNumber, string key, string setting, int sourceLineNumber)
	    {
	      errorLog.Add(new WIParseError(errorNumber, key, setting, sourceLineNumber));
	    }

	    /// <summary>
	    /// Use this overload for an error tied to an XML element as a whole; the recorded
	    /// ConfigurationAttribute is then null.
	    /// </summary>
	    internal void RecordPNAClientParseError(int errorNumber, string element, string setting)
	    {
	      errorLog.Add(new PNAgentClientParseError(errorNumber, element, setting));
	    }


	    /// <summary>
	    /// Use this overload when a specific XML attribute's value was rejected; it names that
	    /// attribute.
	    /// </summary>
	    internal void RecordPNAClientParseError(int errorNumber, string element, string attribute, string setting)
	    {
	      errorLog.Add(new PNAgentClientParseError(errorNumber, element, attribute, setting));
	    }

	    /// <summary>
	    /// Created with the object and never reassigned, so ErrorLog always returns the same list
	    /// instance.
	    /// </summary>
	    private ArrayList errorLog = new ArrayList();
  
        /// <summary>
        /// Immutable record of one error in key=value settings text: the code, the key and raw
        /// value that failed, and the source line.
        /// </summary>
        public class WIParseError
        {
            /// <summary>
            /// Codes 1 to 23 are for single settings whose value was rejected. Further blocks start
            /// at 32 (farm definitions), 48 (client address maps), 64 (client proxy policies) and
            /// 80 (RADIUS servers). Single codes follow at 96 and 112, and 4096 is for failure to
            /// write the configuration.
            /// </summary>
            public const int BAD_INTEGER_SETTING = 1;
            public const int BAD_ON_OFF_SETTING  = 2;
            public const int BAD_ADDRESS_RESOLUTION_TYPE = 3;
            public const int BAD_SSL_CONNECTION_MODE = 3; // works for ADDRESS_RESOLUTION_TYPE too
            public const int BAD_KEYBOARD_PASSTHROUGH_OPTION = 5;
            public const int BAD_TRISTATE_SETTING = 6;
            public const int BAD_LAUNCH_METHOD = 7;
            public const int BAD_JAVA_CLIENT_PACKAGE = 8;
            public const int BAD_LAUNCH_CLIENT = 9;
            public const int BAD_SITE_LAYOUT = 10;
            public const int BAD_ALLOW_PASSWORD_CHANGE_SETTING = 11;
            public const int BAD_SERVICE_ADDRESS = 12;
            public const int BAD_LOGIN_TYPE = 13;
            public const int BAD_AUTHENTICATION_METHOD = 14;
            public const int BAD_RECONNECT_OPTION = 15;
            public const int BAD_INSTALL_CAPTION = 16;
            public const int BAD_ALTERNATE_ADDRESS_ENTRY = 17;
            public const int BAD_CREDENTIAL_FORMAT = 18;
            public const int BAD_PASSWORD_EXPIRY_WARNING_PERIOD = 19;
            public const int BAD_MULTI_FARM_AUTH_MODE = 20;
            public const int BAD_SHOW_INSTALL_CAPTION = 21;
            public const int BAD_AUTH_POINT_SETTING = 22;
            public const int BAD_JAVA_FALLBACK_MODE = 23;
            

            public const int FARM_DEFINITION_MISSING_NAME = 32;
            public const int BAD_XML_PORT_NUMBER_FOR_FARM = 33;
            public const int BAD_SSL_RELAY_PORT_NUMBER_FOR_FARM = 34;
            public const int BAD_TRANSPORT_SETTING_FOR_FARM = 35;
            public const int BAD_BYPASS_DURATION_FOR_FARM = 36;
            public const int BAD_AUTHENTICATION_TICKETS_SETTING_FOR_FARM = 37;
            public const int BAD_TICKET_TIME_TO_LIVE_FOR_FARM = 38;
            public const int BAD_LOAD_BALANCE_SETTING_FOR_FARM = 39;
            public const int FARM_DEFINITION_HAS_NO_XML_SERVICE = 40;
            public const int FARM_DEFINITION_HAS_OUT_OF_PLACE_XML_SERVICE = 41;
            public const int FARM_DEFINITION_HAS_REPEATED_SUBKEY = 42;
            public const int BAD_RADE_TICKET_TIME_TO_LIVE_FOR_FARM = 43;


            public const int ADDRESS_MAP_NOT_IN_PAIRS = 48;
            public const int BAD_ROUTE_TYPE_IN_CLIENT_ADDRESS_MAP = 49;
            public const int BAD_ADDRESS_CONDITION_IN_CLIENT_ADDRESS_MAP = 50;
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_VALID_GATEWAY_ADDRESS = 51;
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_VALID_GATEWAY_PORT = 52;
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_ANY_DEFINED_STA_URL = 53;

            public const int CLIENT_PROXY_POLICY_NOT_IN_TRIPLETS = 64;
            public const int BAD_PROXY_TYPE_IN_CLIENT_PROXY_POLICY = 65;
            public const int CLIENT_PROXY_POLICY_PROXY_REQURES_ADDRESS = 66;
            public const int BAD_ADDRESS_CONDITION_IN_CLIENT_ADDRESS_PROXY_POLICY = 67;
            public const int BAD_PROXY_ADDRESS_IN_CLIENT_ADDRESS_PROXY_POLICY = 68;

            public const int TOO_MANY_RADIUS_SERVERS_SPECIFIED = 80;
            public const int RADIUS_SERVER_SPECIFIED_WITHOUT_HOST_NAME = 81;
            public const int RADIUS_SPECIFIED_WITHOUT_ANY_RADIUS_SERVERS = 82;
            public const int ERROR_IN_NDS_CONTEXT_LOOKUP_SERVER_URL = 96;

            public const int AGEPASSTHROUGH_WITHOUT_SERVICE_URL  = 112;

            public const int FAILED_TO_WRITE_CONFIGURATION = 4096;

            private int           errorNumber;
            private string        configurationKey;
            private string        configurationValue;
            private int           configurationSourceLine;

        
            /// <summary>
            /// Stores each argument unchanged, with no validation of key, setting or line number.
            /// </summary>
            internal WIParseError(int error, string key, string setting, int sourceLineNumber)
            {
                errorNumber             = error;
                configurationKey        = key;
                configurationValue      = setting;
                configurationSourceLine = sourceLineNumber;
            }

            public int ErrorNumber
            {
                get { return errorNumber; }
            }

            public string ConfigurationKey
            {
                get { return configurationKey; }
            }
  
            public string ConfigurationValue
            {
                get { return configurationValue; }
            }

            /// <summary>
            /// Returns whatever line number the recorder was given; this class neither computes nor
            /// checks it.
            /// </summary>
            public int ConfigurationSourceLine
            {
                get { return configurationSourceLine; }
            }
        }
  

        /// <summary>
        /// Immutable record of one error in the client XML configuration, located by element and
        /// optionally by attribute rather than by line number.
        /// </summary>
        public class PNAgentClientParseError
        {
            /// <summary>
            /// These codes are numbered separately from WIParseError, so the same number means
            /// different things in the two types. Here 0 is a real code, and the numbers jump from
            /// 10 to 16.
            /// </summary>
            public const int XML_PARSING_ERROR = 0;
            public const int BAD_INTEGER_VALUE = 1;
            public const int BAD_BOOLEAN_VALUE = 2;
            public const int BAD_SMARTCARD_REMOVAL_OPTION = 3;
            public const int BAD_DESKTOP_INTEGRATION_OPTION = 4;
            public const int BAD_LOGON_METHOD = 5;
            public const int BAD_TRANSPARENT_KEY_PASSTHROUGH_OPTION = 6;
            public const int BAD_AUDIO_OPTION = 7;
            public const int BAD_COLOR_OPTION = 8;
            public const int BAD_SESSION_MODE_OPTION = 9;
            public const int BAD_URL = 10;
            public const int NO_LOGON_METHODS_SPECIFIED = 16;
            public const int TOO_MANY_BACKUP_PATHS_SPECIFIED = 17;

            private int    errorNumber;
            private string  xmlElementName;
            private string  xmlAttributeName;
            private string  configurationValue;

            internal PNAgentClientParseError(int error, string element, string setting)
            {
                errorNumber        = error;
                xmlElementName     = element;
                xmlAttributeName   = null;
                configurationValue = setting;
            }

            internal PNAgentClientParseError(int error, string element, string attribute, string setting)
            {
                errorNumber        = error;
                xmlElementName     = element;
                xmlAttributeName   = attribute;
                configurationValue = setting;
            }

            public int ErrorNumber
            {
                get { return errorNumber; }
            }

            public string ConfigurationElement
            {
                get { return xmlElementName; }
            }

            /// <summary>
            /// Null when the error was recorded through the three-argument overload.
            /// </summary>
            public string ConfigurationAttribute
            {
                get { return xmlAttributeName; }
            }

            public string ConfigurationValue
            {
                get { return configurationValue; }
            }
        }
	}
}
namespace Obrotro.WI.ConfigModel
{
	/// <summary>
	/// Subclasses supply parsing, text generation and the site type. This class holds the shared
	/// sections and the farm list.
	/// </summary>
	public abstract class Configuration : ErrorRecorder
	{
		/// <summary>
		/// Gives every shared section a fresh default object. It is called only from the
		/// constructor; ImportConfiguration does not call it again.
		/// </summary>
		private void InitBlock()
		{
			// Starts from a fixed en-US culture rather than the machine's current culture.
			DefaultLocale = new CultureInfo("en-US");
			GlobalConfig = new GlobalConfiguration();
			mpsFarms = new ArrayList();
			mpsFarmSet = new Hashtable();
      
			DMZRoutingPolicy = new Routing.Server.ConnectionRoutingPolicy();
			AuthenticationConfiguration = new AuthenticationConfiguration();
			ClientProxyPolicy = new Routing.Client.ClientProxyPolicy();
			DiagnosticLogging = new DiagnosticLogging();
			ClearTypeRemotingConfiguration = new ClearTypeRemotingConfiguration();
    
		}
		internal Configuration()
		{
			InitBlock();
		}

		public CultureInfo DefaultLocale
		{
			get;
			set;
		}

		/// <summary>
		/// Null on a new object until Settings is assigned or ImportConfiguration or
		/// ExportConfiguration runs.
		/// </summary>
		public ConfigurationDataMap Settings
		{
			get { return theSettings; }
			set { theSettings = value; }
		}

		public GlobalConfiguration GlobalConfig
		{
			get;
			private set;
		}

		/// <summary>
		/// The new farm is tied to this configuration but is not added to MPSFarmConfigs or to the
		/// name table.
		/// </summary>
		public MPSFarmConfig CreateMPSFarmConfig()
		{
			MPSFarmConfig newFarm = new MPSFarmConfig(this);
			return newFarm;
		}

		/// <summary>
		/// Re-keys a farm in the name table and reports success. Keys compare case-sensitively, and
		/// the ordered list is not touched because it holds the same farm object. Example with
		/// table {A, B}: renaming A to C returns true and leaves {B, C}. Renaming A to B, or A to
		/// A, returns false and leaves name unchanged.
		/// </summary>
		internal bool RenameMPSFarmConfig(ref string name, string newName)
		{
			bool success = false;
			if (mpsFarmSet.ContainsKey(name))
			{
				if (!mpsFarmSet.ContainsKey(newName))
				{
					var existingFarm = mpsFarmSet[name];
					mpsFarmSet.Remove(name);
					mpsFarmSet.Add(newName, existingFarm);

					name = newName;
					success = true;
				}
			}
			else
			{
				// A name that is not registered, such as that of a farm not yet added, simply
				// takes newName with no uniqueness check.
				name = newName;
				success = true;
			}

  			return success;
		}

		public IEnumerable MPSFarmConfigs
		{
			// Returns the internal list itself; the setter replaces this list rather than editing
			// it.
			get { return mpsFarms; }
			// Builds the new list and table separately and swaps them in only after every item
			// passes. An exception therefore leaves the previous farms intact. Any
			// non-MPSFarmConfig item, or two farms with the same Name, throws
			// ConfigurationException. The list keeps the input order.
			set
			{
				Hashtable newmpsFarmSet = new Hashtable();
				ArrayList newMpsFarms = new ArrayList();
      
				foreach (object potentialMPSFarmConfig in value)
				{
					if (potentialMPSFarmConfig is MPSFarmConfig)
					{
						MPSFarmConfig mpsFarmConfig = (MPSFarmConfig)potentialMPSFarmConfig;
						// A null Name makes these Hashtable calls throw ArgumentNullException
						// instead of ConfigurationException.
						if (newmpsFarmSet.ContainsKey(mpsFarmConfig.Name))
							throw new ConfigurationException("Duplicate farm name in list");
						newmpsFarmSet.Add(mpsFarmConfig.Name, mpsFarmConfig);
						newMpsFarms.Add(mpsFarmConfig);
					}
					else
						throw new ConfigurationException("MPSFarmConfigs (Set): Object not an MPSFarmConfig");
				}
      
				mpsFarms = newMpsFarms;
				mpsFarmSet = newmpsFarmSet;
			}
		}
  
		public virtual AuthenticationConfiguration AuthenticationConfiguration
		{
			get;
			private set;
		}
        
		public Routing.Server.ConnectionRoutingPolicy DMZRoutingPolicy
		{
			get; 
			private set;
		}

		public Routing.Client.ClientProxyPolicy ClientProxyPolicy
		{
			get;
			private set;
		}
        
		public DiagnosticLogging DiagnosticLogging
		{
			get;
			private set;
		}
        
		public ClearTypeRemotingConfiguration ClearTypeRemotingConfiguration
		{
			get;
			set;
		}
        
		public ApplicationDeploymentConfiguration ApplicationDeployment
		{
			get;
			protected set;
		}
        
		/// <summary>
		/// Discards the earlier map, including its lines and comments, then has the subclass
		/// rebuild its sections from the new text. configData must not be null, because the map
		/// constructor trims it.
		/// </summary>
		public void ImportConfiguration(string configData)
		{
			this.theSettings = new ConfigurationDataMap(configData);
			ParseConfiguration();
		}

		/// <summary>
		/// Creates an empty map if none exists, so GetConfiguration always finds one in Settings.
		/// </summary>
		public void ExportConfiguration(out string configData)
		{
			configData = null;
			if (this.theSettings == null)
				this.theSettings = new ConfigurationDataMap("");
			configData = GetConfiguration();
		}

		/// <summary>
		/// Called by ImportConfiguration after Settings has been replaced.
		/// </summary>
		internal abstract void ParseConfiguration();
    
		internal abstract void ClearConfiguration();

        /// <summary>
        /// Produces the exported text; it runs only after ExportConfiguration has ensured Settings
        /// is non-null.
        /// </summary>
        protected abstract string GetConfiguration();

        public abstract SiteType Type { get; }

		private ConfigurationDataMap theSettings;
		/// <summary>
		/// mpsFarms keeps insertion order, and mpsFarmSet maps each Name to the same farm objects.
		/// Only the MPSFarmConfigs setter replaces both together.
		/// </summary>
		private ArrayList mpsFarms;
		private Hashtable mpsFarmSet;
	}
}
