namespace com.obrotro.wi.util
{
	
	//Only centralizing a few of the most commonly used Application attribute keys here because there are
	//potentially too many to keep track of, many of them which are internal to certain classes or
	//interfaces and aren't used anywhere else
	public class AppAttributeKey
	{
		/// <summary>
		/// Keys under which shared objects are stored as application attributes. Changing a value
		/// breaks every lookup that stores or reads with the old string.
		/// </summary>
		public const System.String STATIC_ADAPTOR = "com.obrotro.wi.StaticAdaptor";
		public const System.String CONFIGURATION_PROVIDER = "com.obrotro.wi.config.ConfigurationProvider";
		public const System.String LANGUAGE_MANAGER = "com.obrotro.wi.localization.LanguageManager";
		public const System.String CLIENT_MANAGER = "com.obrotro.wi.localization.ClientManager";
		public const System.String RESOURCE_BUNDLE_FACTORY = "com.obrotro.wi.ResourceBundleFactory";
		/// <summary>
		/// Unlike most keys here, these short keys are not namespaced, so they must stay distinct
		/// from other attribute names.
		/// </summary>
		public const System.String WEBPN_LIST = "WebPNs";
		public const System.String WEBPN_BUILDER = "com.obrotro.wi.WebPNBuilder";
		public const System.String PNAGENT_SERVICE_LIST = "PNAgentServices";
		public const System.String PNAGENT_BUILDER = "com.obrotro.wi.PNAgentBuilder";
		public const System.String RADE_SERVICE = "com.obrotro.wi.RadeService";
		public const System.String RADE_BUILDER = "com.obrotro.wi.RadeBuilder";
		public const System.String NDS_SERVICE_POOL = "com.obrotro.wi.ndsServicePool";
		public const System.String CHANGE_WATCHER = "com.obrotro.wi.config.ChangeWatcher";
		public const System.String ICON_CACHE = "IconCache";
		public const System.String SITE_STARTUP_OK = "SiteStartupOK";
		public const System.String ROAMING_USER_MANAGER = "RoamingUserManager";
		public const System.String PTS_TOKEN_SERVICE_KEY = "PTSTokenService";
		
		public AppAttributeKey()
		{
		}
	}
}
