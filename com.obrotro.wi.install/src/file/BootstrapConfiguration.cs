namespace com.obrotro.wi.install.file
{
	using System;
	using java.io;
	using java.lang;
	using java.util;
	using com.obrotro.wi.install;

	/// <summary> This class represents the bootstrap configuration for Web Interface.
	/// 
	/// </summary>
	public class BootstrapConfiguration : ConfFile
	{
		/* Property names. */
		public const System.String PROP_CONFIGURATION_LOCATION = "ConfigurationLocation";
		/// <summary>
		/// These names are the keys in the key=value bootstrap file. They must match that file
		/// exactly, because ConfFile lookups are case-sensitive map lookups.
		/// </summary>
		public const System.String PROP_SITE_ID_ROOT = "SiteIDRoot";
		public const System.String PROP_SITE_NAME = "SiteName";
		public const System.String PROP_DEFAULT_LOCALE = "DefaultLocale";
		public const System.String PROP_FEDERATED = "Federated";
		public const System.String PROP_AUTHENTICATION_POINT = "AuthenticationPoint";
		public const System.String PROP_AG_PROMPT_PASSWORD = "AGPromptPassword";
		public const System.String PROP_AG_AUTH_SVC_URL = "AGAuthServiceURL";
		
		/* Authentication requirement values. */
		public const System.String PROP_VAL_AUTH_POINT_WI = "WebInterface";
		/// <summary>
		/// These are the allowed values of AuthenticationPoint. The upgrade code writes "3rdParty"
		/// when federation was switched on.
		/// </summary>
		public const System.String PROP_VAL_AUTH_POINT_ADFS = "ADFS";
		public const System.String PROP_VAL_AUTH_POINT_AG = "AccessGateway";
		public const System.String PROP_VAL_AUTH_POINT_3RDPARTY = "3rdParty";
		public const System.String PROP_VAL_AUTH_POINT_WEBSERVER = "WebServer";
		
		/// <summary> Default constructor.</summary>
		public BootstrapConfiguration() : base()
		{
		}
		
		/// <summary> Constructor.</summary>
		/// <throws>  SiteLibException </throws>
		/// <summary>            if errors occur while working with the bootstrap file
		/// </summary>
		public BootstrapConfiguration(System.String confFilePath):base(confFilePath)
		{
		}
	}
}
