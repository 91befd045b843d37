namespace com.obrotro.wi.install.registry
{
	using System;
	using Microsoft.Win32;
	using com.obrotro.wi.install.logging;

	/// <summary>
	/// Reads and writes the product's values under HKEY_LOCAL_MACHINE. Sites are registered as
	/// keys "...\Web Interface\&lt;version&gt;\Sites\&lt;IIS site&gt;\&lt;path&gt;" holding a Type
	/// value (see RegisteredSite).
	/// </summary>
	public class RegistryUtil
	{
		public const String LM_WI_KEY = "SOFTWARE\\Obrotro\\Web Interface";
		public static readonly String LM_VERSION_SUBKEY = LM_WI_KEY + "\\" + com.obrotro.wi.Version.getVersionNumber();
		public static readonly String LM_SITES_SUBKEY = LM_VERSION_SUBKEY + "\\" + "Sites";
		private const String COMMON_FILES_LOCATION_VALNAME = "Common Files Location";
		private const String EXTRA_PARAMETERS_VALNAME = "Extra Parameters";
		private const String SITE_TYPE_VALNAME = "Type";

		private RegistryUtil()
		{
		}

		/// <summary>
		/// The value as a string, or null when the key or the value does not exist.
		/// </summary>
		public static String getValue(String keyName, String valueName)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
				{
					Object value = key == null ? null : key.GetValue(valueName);
					return value == null ? null : value.ToString();
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName);
			}
		}

		public static void setValue(String keyName, String valueName, String value)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
				{
					key.SetValue(valueName, value);
					// Written at once, so that another process (the console, setup) reads it.
					key.Flush();
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName);
			}
		}

		public static void setValue(String keyName, String valueName, int value)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
				{
					key.SetValue(valueName, value, RegistryValueKind.DWord);
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName);
			}
		}

		/// <summary>
		/// Deleting a value or key that is not there does nothing.
		/// </summary>
		public static void deleteValue(String keyName, String valueName)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, true))
				{
					if (key != null)
					{
						key.DeleteValue(valueName, false);
						key.Flush();
					}
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName);
			}
		}

		public static void deleteSubKeyTree(String keyName, String subKeyName)
		{
			// Mono's registry splits key names at '/' and cannot open one that starts with it.
			if (Type.GetType("Mono.Runtime") != null)
			{
				subKeyName = subKeyName.TrimStart('/');
			}
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, true))
				{
					if (key != null && key.OpenSubKey(subKeyName) != null)
						key.DeleteSubKeyTree(subKeyName);
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName + "\\" + subKeyName);
			}
		}

		public static int getSubKeyCount(String keyName)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
				{
					return key == null ? 0 : key.SubKeyCount;
				}
			}
			catch (Exception e)
			{
				throw new RegistryAccessException(e, keyName);
			}
		}

		/// <summary>
		/// The folder of the installed common files, or null when the product is not installed.
		/// </summary>
		public static String getCommonFilesLocation()
		{
			try
			{
				return getValue(LM_VERSION_SUBKEY, COMMON_FILES_LOCATION_VALNAME);
			}
			catch (RegistryAccessException)
			{
				return null;
			}
		}

		/// <summary>
		/// The folder of the common files installed by that version of the product, or null.
		/// </summary>
		public static String getCommonFilesLocation(com.obrotro.wi.util.VersionNumber version)
		{
			try
			{
				return getValue(LM_WI_KEY + "\\" + version, COMMON_FILES_LOCATION_VALNAME);
			}
			catch (RegistryAccessException)
			{
				return null;
			}
		}

		public static bool isIIS7ComponentInstalled(String componentName)
		{
			try
			{
				return getValue(com.obrotro.wi.install.iis.IISUtil.LM_IIS_COMPONENTS_SUBKEY, componentName) != null;
			}
			catch (RegistryAccessException)
			{
				return false;
			}
		}

		public static java.util.List getRegisteredSites()
		{
			return getRegisteredSites(com.obrotro.wi.Version.getVersionNumber());
		}

		/// <summary>
		/// The sites registered by one version of the product.
		/// </summary>
		public static java.util.List getRegisteredSites(com.obrotro.wi.util.VersionNumber version)
		{
			java.util.List sites = new java.util.ArrayList();
			String sitesKeyName = LM_WI_KEY + "\\" + version + "\\" + "Sites";
			try
			{
				using (RegistryKey sitesKey = Registry.LocalMachine.OpenSubKey(sitesKeyName))
				{
					if (sitesKey == null)
						return sites;
					foreach (String iisSite in sitesKey.GetSubKeyNames())
					{
						using (RegistryKey siteKey = sitesKey.OpenSubKey(iisSite))
						{
							addSites(sites, version, iisSite, siteKey, "");
						}
					}
				}
			}
			catch (System.Security.SecurityException e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof(RegistryUtil)), "Cannot read registered sites: " + e.Message, MessageSeverity.WARNING);
			}
			return sites;
		}

		/// <summary>
		/// Walks the keys below an IIS site's key: each key with a Type value is a site, its
		/// path the key names below the IIS site's key. (On Windows a site is one key named like
		/// "/Sites/Web"; a registry that splits names at '/' gives nested keys.)
		/// </summary>
		private static void addSites(java.util.List sites, com.obrotro.wi.util.VersionNumber version, String iisSite, RegistryKey key, String path)
		{
			foreach (String name in key.GetSubKeyNames())
			{
				using (RegistryKey subKey = key.OpenSubKey(name))
				{
					String subPath = path + "/" + name.TrimStart('/');
					if (subKey.GetValue(SITE_TYPE_VALNAME) != null)
					{
						try
						{
							sites.add(new RegisteredSite(version, com.obrotro.wi.install.iis.IISLocation.getIISLocation(iisSite, subPath)));
						}
						catch (SiteLibException e)
						{
							Logger.getLogger().log(java.lang.Class.FromType(typeof(RegistryUtil)), "Ignoring registered site " + iisSite + ":" + subPath + ": " + e.Message, MessageSeverity.WARNING);
						}
					}
					addSites(sites, version, iisSite, subKey, subPath);
				}
			}
		}

		/// <summary>
		/// The sites registered by every version of the product on this machine.
		/// </summary>
		public static java.util.List getAllRegisteredSites()
		{
			java.util.List sites = new java.util.ArrayList();
			using (RegistryKey wiKey = Registry.LocalMachine.OpenSubKey(LM_WI_KEY))
			{
				if (wiKey != null)
				{
					foreach (String version in wiKey.GetSubKeyNames())
						sites.addAll(getRegisteredSites(new com.obrotro.wi.util.VersionNumber(version)));
				}
			}
			return sites;
		}

		/// <summary>
		/// The site registered at that location by this version, or null.
		/// </summary>
		public static RegisteredSite getRegisteredSite(com.obrotro.wi.install.iis.IISLocation loc)
		{
			try
			{
				return new RegisteredSite(loc);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return null;
			}
		}

		public static void writeExtraParameters(String extraParams)
		{
			try
			{
				setValue(LM_VERSION_SUBKEY, EXTRA_PARAMETERS_VALNAME, extraParams);
			}
			catch (RegistryAccessException)
			{
				throw new SiteLibException(SiteLibException.CANNOT_UPDATE_REGISTRY, "Unable to write extra parameters");
			}
		}

		public static String getExtraParameters()
		{
			return getValue(LM_VERSION_SUBKEY, EXTRA_PARAMETERS_VALNAME);
		}

		public static void deleteExtraParameters()
		{
			deleteValue(LM_VERSION_SUBKEY, EXTRA_PARAMETERS_VALNAME);
		}

		/// <summary>
		/// Removes everything that a version of the product keeps in the registry.
		/// </summary>
		public static void deleteWISubKey(com.obrotro.wi.util.VersionNumber version)
		{
			deleteSubKeyTree(LM_WI_KEY, version.ToString());
		}
	}
}
