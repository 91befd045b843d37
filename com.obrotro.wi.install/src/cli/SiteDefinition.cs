using System;
using System.Collections;
using com.obrotro.wi.install.iis;
using com.obrotro.wi.install.registry;

namespace com.obrotro.wi.install.cli
{
	/// <summary>This class is used as a placeholder for profiles, clients, and web sites.</summary>
	public class SiteDefinition
	{
		// Field prefixes
		public const System.String FIELDPF_WI = "WI";
		public const System.String FIELDPF_PNA = "PNA";
		public const System.String FIELDPF_MCM = "MCM";
		public const System.String FIELDPF_LID = "DAC";
		/// <summary>
		/// ensureSiteDestinationsAreValid reads each prefix followed by "Dest" and "Current", for
		/// example "WIDest" and "WICurrent".
		/// </summary>
		public static readonly System.String[] FIELDPREFIXES = new System.String[]{FIELDPF_WI, FIELDPF_PNA, FIELDPF_MCM, FIELDPF_LID};
		
		// Field suffixes for locations
		public const System.String FIELDSF_DEST = "Dest";
		public const System.String FIELDSF_CURRENT = "Current";
		public const System.String FIELDSF_OLD_BOOTSTRAP_CONF_PATH = "OldBootstrapConfPath";
		public const System.String FIELDSF_OLD_CONF_PATH = "OldConfPath";
		public const System.String FIELDSF_BACKUP_CONF_PATH = "BackupConfPath";
		
		// Field names
		public const System.String FIELD_SITE_NAME = "SiteName";
		public const System.String FIELD_CONFIG = "Config";
		public const System.String FIELD_FARM_NAME = "FarmName";
		public const System.String FIELD_XML_SERVICE = "XMLService";
		public const System.String FIELD_XML_SVC_PORT = "XMLSPort";
		public const System.String FIELD_XML_SVC_PROTOCOL = "XMLSProtocol";
		public const System.String FIELD_XML_SVC_SSL_PORT = "XMLSSSLPort";
		public const System.String FIELD_AGE_URL = "AGEWebServiceURL";
		// array of all applicable per-farm app access methods
		public const System.String FIELD_APP_ACCESS_METHODS = "AppAccessMethods";
		// boolean value for whether farm is federated or not
		public const System.String FIELD_FEDERATED = "Federated";
		public const System.String FIELD_AG_AUTHENTICATION_METHOD = "AGAuthenticationMethod";
		public const System.String FIELD_ADFS_SERVICE_URL = "ADFSServiceURL";
		public const System.String FIELD_ADFS_RETURN_URL = "ADFSReturnURL";
		public const System.String FIELD_ADFS_COOKIE_PATH = "ADFSCookiePath";
		public const System.String FIELD_ADFS_WEBAGENT_CONFIG = "ADFSWebAgentConfig";
		public const System.String FIELD_AUTH_POINT = "AuthenticationPoint";
		public const System.String FIELD_AG_AUTH_SVC_URL = "AGAuthServiceURL";
		public const System.String FIELD_AG_PROMPT_PASSWORD = "AGPromptPassword";
		public const System.String ALLOW_USER_PASSWORD_CHANGE = "AllowUserPasswordChange";
		public const System.String FIELD_UI_BRANDING = "UIBranding";
		public const System.String FIELD_OLD_PNA_CONF_PATH = "OldPNAConfPath";
		public const System.String FIELD_UPGRADE_FROM_VERSION_MAJOR = "UpgradeFromVersionMajor";
		public const System.String FIELD_UPGRADE_FROM_VERSION_MINOR = "UpgradeFromVersionMinor";
		public const System.String FIELD_WI_DEFAULT_SITE = "WIDefaultSite";
		
		// Special field values
		public const System.String VALUE_YES = "Yes";
		public const System.String VALUE_NO = "No";
		public const System.String VALUE_ON = "On";
		public const System.String VALUE_OFF = "Off";
		public const System.String VAL_NEVER = "Never";
		public const System.String VAL_ALWAYS = "Always";
		public const System.String VAL_EXPIRED_ONLY = "Expired-Only";
		public const System.String VALUE_HTTP = "HTTP";
		public const System.String VALUE_HTTPS = "HTTPS";
		public const System.String VALUE_SSL = "SSL";
		public const System.String VALUE_REMOTE = "Remote";
		public const System.String VALUE_STREAMING = "Streaming";
		
		// auth point types (for 5.1)
		public const System.String VALUE_AUTH_POINT_WI = "WebInterface";
		public const System.String VALUE_AUTH_POINT_AG = "AccessGateway";
		public const System.String VALUE_AUTH_POINT_ADFS = "ADFS";
		public const System.String VALUE_AUTH_POINT_3RDPARTY = "3rdParty";
		public const System.String VALUE_AUTH_POINT_WEBSERVER = "WebServer";
		
		// UI Branding values (for 5.1)
		public const System.String VALUE_APPS = "Applications";
		public const System.String VALUE_DESKTOPS = "Desktops";
		
		// additional values used for ADFS Smart Card support (for 5.1 Tech Preview):
		public const System.String VALUE_AG_EXPLICIT = "Explicit";
		public const System.String VALUE_AG_SMART_CARD = "SmartCard";
		public const System.String VALUE_AG_SMART_CARD_KERBEROS = "SmartCardKerberos";
		
		// Change fields
		private static readonly System.String[] CHANGE_FIELDS = new System.String[]{FIELD_XML_SERVICE, FIELD_XML_SVC_PORT, FIELD_XML_SVC_PROTOCOL, FIELD_XML_SVC_SSL_PORT, FIELD_AGE_URL};
		
		public java.util.Map siteDefMap;
		public java.util.Map defaultSiteDefMap;
		
		public SiteDefinition(java.util.Map siteDefMap)
		{
			this.siteDefMap = siteDefMap;
			// Defaults are only read through get and never written into siteDefMap. They are left
			// out of copySiteDefMap and ToString.
			defaultSiteDefMap = new java.util.HashMap();
			
			// set the default values:
			defaultSiteDefMap.put(FIELD_SITE_NAME, "");
			
			// by default, service source will be initialized as follows:
			// services: localhost (transport type: HTTP, service port 80, SSL relay port 443)
			com.obrotro.wi.install.config.ServiceSource serv = new com.obrotro.wi.install.config.ServiceSource();
			java.util.ArrayList services = new java.util.ArrayList();
			services.add("localhost");
			serv.setServices(services);
			serv.setTransportType(VALUE_HTTP);
			serv.setServicePort(80);
			serv.setSslRelayPort(443);
			
			defaultSiteDefMap.put(FIELD_FARM_NAME, "Farm1");
			defaultSiteDefMap.put(FIELD_XML_SERVICE, serv);
			defaultSiteDefMap.put(FIELD_FEDERATED, java.lang.Boolean.FALSE);
			defaultSiteDefMap.put(FIELD_AUTH_POINT, new com.obrotro.wi.install.config.AuthPoint(VALUE_AUTH_POINT_WI));
			java.util.List arl = new java.util.ArrayList();
			arl.add(VALUE_REMOTE);
			defaultSiteDefMap.put(FIELD_APP_ACCESS_METHODS, arl);
			defaultSiteDefMap.put(FIELD_UI_BRANDING, VALUE_APPS);
		}
		
		//default implementation
		public virtual object get(System.String key)
		{
			System.Object temp = siteDefMap.get(key);
			if (temp == null)
			{
				// A key stored with a null value also falls back to its default.
				temp = defaultSiteDefMap.get(key);
			}
			return temp;
		}

		/// <summary>helper method: gets the value from the site def and returns it as a string
		/// (if non-null).</summary>
		public virtual System.String getString(System.String key)
		{
			object value = get(key);
			if (value == null)
				return null;
			return value.ToString();
		}
		
		public virtual void put(System.String key, System.Object value)
		{
			siteDefMap.put(key, value);
		}
		
		public virtual java.util.Map copySiteDefMap()
		{
			java.util.Map copiedMap = new java.util.HashMap();
			copiedMap.putAll(siteDefMap);
			return copiedMap;
		}
		
		public override System.String ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			sb.Append("{");
			
			java.util.Iterator keys = siteDefMap.keySet().iterator();
			while (keys.hasNext())
			{
				System.String key = (System.String) keys.next();
				System.Object value = siteDefMap.get(key);
				
				sb.Append(key + "=" + value);
				
				if (keys.hasNext())
				{
					sb.Append(", ");
				}
			}
			
			sb.Append("}");
			
			return sb.ToString();
		}
		
		public virtual bool requiresSiteReinstall()
		{
			java.util.Iterator keys = siteDefMap.keySet().iterator();
			while (keys.hasNext())
			{
				System.String key = (System.String) keys.next();
				
				bool doesNotForceReInstall = false;
				for (int x = 0; x < CHANGE_FIELDS.Length; x++)
				{
					if (System.String.Compare(key, CHANGE_FIELDS[x], true) == 0)
					{
						doesNotForceReInstall = true;
						break;
					}
				}
				
				if (!doesNotForceReInstall)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary> Check the sites defined in this sitedef against ones that already exist.</summary>
		/// <exception cref="SiteLibException">if a site already exists at this location, or a site exists
		/// within the location specified by the destination.</exception>
		public virtual void ensureSiteDestinationsAreValid()
		{
			// for each field prefix
			for (int i = 0; i < FIELDPREFIXES.Length; i++)
			{
				// get its dest and current IISLocation
				IISLocation siteDest = (IISLocation) get(FIELDPREFIXES[i] + FIELDSF_DEST);
				IISLocation siteCurrentLoc = (IISLocation) get(FIELDPREFIXES[i] + FIELDSF_CURRENT);
				
				// A prefix with no destination is skipped, even when it has a current location.
				if (siteDest != null)
				{
					// verify that this is a valid site destination
					ensureSiteDestinationIsValid(siteDest, siteCurrentLoc);
				}
			}
		}
		
		/// <summary>Checks if the dest site is valid.  Check that it doesn't already exist or infringe
		/// upon another site.</summary>
		/// <param name="destLoc">the destination location for the site
		/// </param>
		/// <param name="currentLoc">the location of the site to be installed or null if it doesn't already exist
		/// </param>
		/// <exception cref="SiteLibException">if the dest site is invalid</exception>
		public virtual void ensureSiteDestinationIsValid(IISLocation destLoc, IISLocation currentLoc)
		{
			java.util.Iterator sites = RegistryUtil.getAllRegisteredSites().iterator();
			while (sites.hasNext())
			{
				RegisteredSite site = (RegisteredSite) sites.next();
				IISLocation siteLoc = site.getLocation();
				// must use equals since the currentLoc may be a different kind of object w/ same site path etc.
				if (currentLoc == null || !currentLoc.Equals(siteLoc))
				{
					if (destLoc.Equals(siteLoc))
					{
						throw new SiteLibException(SiteLibException.SITE_ALREADY_EXISTS, siteLoc.ToString());
					}
					
					// Besides an exact match, the destination is rejected when it overlaps another
					// registered site in the way infringesUpon tests.
					if (destLoc.infringesUpon(siteLoc))
					{
						throw new SiteLibException(SiteLibException.SITE_WITHIN_SITE_ERROR, siteLoc.ToString());
					}
				}
			}
		}
		
		/// <summary>Is this install/removal actually an upgrade?</summary>
		public virtual bool isUpgrade()
		{
			// An upgrade needs both the major and the minor version to be present. Only one of
			// them is not enough.
			return (get(FIELD_UPGRADE_FROM_VERSION_MAJOR) != null && get(FIELD_UPGRADE_FROM_VERSION_MINOR) != null);
		}
	}
}
