/*
 * Builds an in-memory registry of language packs and client resources when constructed, then
 * answers lookups from it. Client directories are scanned in two places: private resources reached
 * through the StaticEnvironmentAdaptor, and central filesystem folders named by configuration
 * keys. Each directory is classed as a MUI platform, a locale folder with platform subfolders, or
 * ignored. Clients go into a Hashtable keyed by ClientKey, which is package name, platform and
 * locale. Language packs go into a Hashtable keyed by Locale. Static settings come from
 * application configuration when the type loads, so a missing or malformed setting fails at that
 * point and not during a lookup.
 */
using System;
using System.Collections;

using ResourceBundleFactory = com.obrotro.wing.util.ResourceBundleFactory;
using StaticEnvironmentAdaptor = com.obrotro.wing.StaticEnvironmentAdaptor;
using Locale = java.util.Locale;
using TokenizedPath = com.obrotro.wi.util.path.TokenizedPath;
using ResourceLocation = com.obrotro.wi.types.ResourceLocation;
using VersionNumber = com.obrotro.wing.VersionNumber;

namespace com.obrotro.wi.util
{
	
	
	public partial class LanguageRegistry
	{
		/// <summary>
		/// Hash key for the clients table. Package name and platform are lower-cased at
		/// construction, so lookups ignore their case, while the locale must match exactly. A null
		/// package means the entry is the platform itself, and a null locale means a
		/// language-independent client.
		/// </summary>
		private class ClientKey : System.Object
		{
			virtual public System.String getPackageName()
			{
				return packageName;
			}
			private System.String packageName = null;
			virtual public System.String getPlatform()
			{
				return platform;
			}
			private System.String platform = null;
			virtual public Locale getLocale()
			{
				return locale;
			}
			private Locale locale = null;
			
			/// <summary>
			/// Platform is mandatory. For example, ("Pkg", "Java", en_US) and ("pkg", "JAVA",
			/// en_US) produce equal keys with the same hash.
			/// </summary>
			public ClientKey(System.String packageName, System.String platform, Locale locale)
			{
                if ((Object)platform == null)
				{
					throw new java.lang.IllegalArgumentException("Cannot have null platform");
				}
				if ((Object)packageName != null)
				{
					this.packageName = packageName.ToLower();
				}
				else
				{
					this.packageName = packageName;
				}
				this.platform = platform.ToLower();
				this.locale = locale;
			}
			
			public  override bool Equals(System.Object o)
			{
				if (o == null || !(o is ClientKey))
				{
					return false;
				}
				
				ClientKey other = (ClientKey) o;
                // Objects.equals is used for each field because package name and locale may be
                // null.
                return (com.obrotro.wing.util.Objects.equals(packageName, other.packageName) && com.obrotro.wing.util.Objects.equals(platform, other.platform) && com.obrotro.wing.util.Objects.equals(locale, other.locale))?true:false;
			}
			
			public  override int GetHashCode()
			{
				int hashPackageName = (packageName != null)?packageName.GetHashCode():0;
                int hashLocale = (locale != null) ? locale.GetHashCode() : 0;
				// A null package or locale contributes 0 to the XOR. Equals and GetHashCode read
				// the same lower-cased fields, so equal keys always hash alike.
				return hashPackageName ^ platform.GetHashCode() ^ hashLocale;
			}
		}
		/// <summary>
		/// The dot is prepended here, so buildLanguagePack strips this full length, dot included,
		/// from the end of a marker file name.
		/// </summary>
		private static System.String MARKER_EXTENSION = "." + System.Configuration.ConfigurationSettings.AppSettings["EXTENSION_MARKER"];
		private static System.String KEY_FRIENDLY_NAME = System.Configuration.ConfigurationSettings.AppSettings["KEY_FRIENDLY_NAME"];
		private static System.String KEY_VERSION = System.Configuration.ConfigurationSettings.AppSettings["KEY_VERSION"];
		private static System.String JAVA_CLIENT_PLATFORM = System.Configuration.ConfigurationSettings.AppSettings["CLIENT_PLATFORM_JAVA"];
		private static System.String ICA32_CLIENT_PLATFORM = System.Configuration.ConfigurationSettings.AppSettings["CLIENT_PLATFORM_ICA32"];
		private static System.String RADE_CLIENT_PLATFORM = System.Configuration.ConfigurationSettings.AppSettings["CLIENT_PLATFORM_RADE"];
		/// <summary>
		/// Only the first character of the configured separator is used. This char splits every
		/// adaptor-relative path below.
		/// </summary>
		private static char ENVADAPTOR_SEPARATOR = System.Configuration.ConfigurationSettings.AppSettings["ENVIRONMENTALADAPTER_SEPARATOR"][0];
		private static System.String CLIENTS_RESOURCE_ROOT = System.Configuration.ConfigurationSettings.AppSettings["CLIENTS_RESOURCE_ROOT"];
		private static TokenizedPath RESOURCE_FILES_SUB_PATH = new TokenizedPath(System.Configuration.ConfigurationSettings.AppSettings["RESOURCEFILES_RELATIVE_PATH"], ENVADAPTOR_SEPARATOR);
		private static TokenizedPath CLIENTS_SUB_PATH = new TokenizedPath(System.Configuration.ConfigurationSettings.AppSettings["CLIENTS_RELATIVE_PATH"], ENVADAPTOR_SEPARATOR);
		private static System.String KEY_COMMON_LANGUAGES = System.Configuration.ConfigurationSettings.AppSettings["KEY_COMMON_LANGUAGES"];
		private static System.String KEY_COMMON_CLIENTS = System.Configuration.ConfigurationSettings.AppSettings["KEY_COMMON_CLIENTS"];
		private static System.String RESBUNDLE = System.Configuration.ConfigurationSettings.AppSettings["RESOURCEBUNDLE_NAME"];
		/// <summary>
		/// These message texts are resolved once through WingResourceBundle when the type is first
		/// loaded.
		/// </summary>
		private static System.String MSG_INVALID_MARKER = com.obrotro.wing.resources.WingResourceBundle.getBundleString(System.Configuration.ConfigurationSettings.AppSettings["INVALID_MARKER"]);
		private static System.String MSG_MISSING_VERSION = com.obrotro.wing.resources.WingResourceBundle.getBundleString(System.Configuration.ConfigurationSettings.AppSettings["MISSING_VERSION"]);
		private static System.String MSG_INVALID_VERSION = com.obrotro.wing.resources.WingResourceBundle.getBundleString(System.Configuration.ConfigurationSettings.AppSettings["INVALID_VERSION"]);
		
		private static readonly System.String[] MUI_CLIENT_PLATFORMS = null;
		/// <summary>
		/// Boolean.Parse throws unless the setting is a valid boolean string, which would make the
		/// type fail to initialise.
		/// </summary>
		private static readonly bool LANGUAGE_PACKS_TRACING_ENABLED = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings["ENABLE_LANGUAGE_PACKS_TRACING"]);
		
		/// <summary>
		/// One of these filters is used to list subdirectories and the other to list plain files.
		/// The filter interface is explained at its declaration.
		/// </summary>
		private static readonly ResourceContentsFilter DIRECTORY_FILTER;
		private static readonly ResourceContentsFilter FILE_FILTER;
		
		private StaticEnvironmentAdaptor envAdaptor = null;
		private ResourceBundleFactory bundleFactory = null;
		
		/// <summary>
		/// langPacks maps Locale to LanguagePack. clients maps ClientKey to
		/// ResourceLocationWrapper.
		/// </summary>
		private Hashtable langPacks = new Hashtable();
		private Hashtable clients = new Hashtable();
		
		/// <summary>
		/// Each of these is null when its configuration key has no value, and then the matching
		/// central scan and central reads are skipped.
		/// </summary>
		private TokenizedPath langBackupLocation;
		private TokenizedPath clientsBackupLocation;
        /// <summary>
        /// Scanning order matters. registerClient keeps the first entry for a key, so a client
        /// found in private resources hides a central client with the same package, platform and
        /// locale.
        /// </summary>
        public LanguageRegistry(StaticEnvironmentAdaptor envAdaptor)
		{
			
			if (envAdaptor == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null adaptor");
			}
			
			this.envAdaptor = envAdaptor;
			
			// Central locations are filesystem paths, so they are split on the platform file
			// separator rather than the adaptor separator.
			langBackupLocation = getConfigurationValueAsTokenizedPath(KEY_COMMON_LANGUAGES, System.Convert.ToChar(java.io.File.separatorChar));
			clientsBackupLocation = getConfigurationValueAsTokenizedPath(KEY_COMMON_CLIENTS, System.Convert.ToChar(java.io.File.separatorChar));
			
			bundleFactory = envAdaptor.getResourceBundleFactory(RESBUNDLE);
			
			// Register first the private language databases.
			findLanguagePacks(ResourceLocation.PRIVATE);
			findClients(ResourceLocation.PRIVATE);
			
			// Now register the central (commonly stored) language databases, if present.
			if (langBackupLocation != null)
			{
				findLanguagePacks(ResourceLocation.CENTRAL);
			}
			
			if (clientsBackupLocation != null)
			{
				findClients(ResourceLocation.CENTRAL);
			}
		}
		
		virtual public LanguagePack getLanguagePack(Locale locale)
		{
			// The Hashtable indexer yields null when no pack is registered for the locale.
			return (LanguagePack) langPacks[locale];
		}

        virtual public bool isLanguageAvailable(Locale locale)
		{
			return langPacks.ContainsKey(locale);
		}
		
		virtual public LanguagePack[] getLanguagePacks()
		{
			ArrayList list = new ArrayList(langPacks.Values);
			// The order comes from LanguagePack's own comparison, since the default comparer is
			// used.
			list.Sort();
			
			return (LanguagePack[]) list.ToArray(typeof(LanguagePack));
		}
		
		virtual public bool isClientAvailable(System.String client, Locale locale)
		{
			// Passing a null package matches the entry registered for the platform directory
			// itself rather than any package inside it.
			return isClientAvailable(null, client, locale);
		}
		
		virtual public bool isClientAvailable(System.String packageName, System.String platform, Locale locale)
		{
			return getClientLocation(packageName, platform, locale) != null?true:false;
		}
		
		virtual public ResourceLocation getClientLocation(System.String client, Locale locale)
		{
			return getClientLocation(null, client, locale);
		}
		
		/// <summary>
		/// The key built here lower-cases package and platform, so their case is irrelevant. A null
		/// locale finds language-independent entries. Returns null if nothing is registered.
		/// </summary>
		virtual public ResourceLocation getClientLocation(System.String packageName, System.String platform, Locale locale)
		{
			if ((System.Object) platform == null)
			{
				return null;
			}
			
			ResourceLocationWrapper res = (ResourceLocationWrapper) clients[new ClientKey(packageName, platform, locale)];
			ResourceLocation resLoc = null;

			if (res != null)
			{
				resLoc = res.getResourceLoction();
			}
			
			return resLoc;
		}
		
		virtual public System.String getPlatformDirectoryName(System.String packageName, System.String platform, Locale locale)
		{
			// A null platform returns null here instead of reaching the ClientKey constructor,
			// which would throw.
			if ((System.Object) platform == null)
			{
				return null;
			}
			
			ResourceLocationWrapper res = (ResourceLocationWrapper) clients[new ClientKey(packageName, platform, locale)];
			System.String dirName = null;
			if (res != null)
			{
				// This is the platform string as it was passed at registration, so it keeps the
				// directory's original casing, unlike the lower-cased key.
				dirName = res.getPlatformDirectoryName();
			}
			
			return dirName;
		}

        virtual public Locale[] getAvailableClientLocales(System.String client)
		{
			return getAvailableClientLocales(null, client);
		}
		
		/// <summary>
		/// Returns null in three cases: the platform is null, it is a MUI platform, or no locale is
		/// registered for it. Otherwise the locales come back sorted. The stored key fields are
		/// lower-case and are compared here without lower-casing the arguments, so callers must
		/// pass lower-case names; "Java" would find nothing stored under "java".
		/// </summary>
		virtual public Locale[] getAvailableClientLocales(System.String packageName, System.String platform)
		{
			if ((System.Object) platform == null)
			{
				return null;
			}
			
			for (int i = 0; i < MUI_CLIENT_PLATFORMS.Length; i++)
			{
				// MUI platforms are registered without a locale, so there is no per-language list
				// to return for them.
				if (platform.Equals(MUI_CLIENT_PLATFORMS[i]))
				{
					return null;
				}
			}
			
			System.Collections.IEnumerator keyIter = clients.Keys.GetEnumerator();
			java.util.ArrayList list = new java.util.ArrayList();
			while (keyIter.MoveNext())
			{
				ClientKey key = (ClientKey) keyIter.Current;
				System.String keyPackageName = key.getPackageName();
				Locale keyLocale = key.getLocale();
				
				bool packageEquals;
				if (keyPackageName == null)
				{
					packageEquals = (packageName == null);
				}
				else
				{
                    packageEquals = keyPackageName.Equals(packageName);
				}
                // Keys with a null locale are language-independent entries and are left out of the
                // list.
                if ((packageEquals == true && key.getPlatform().Equals(platform) && keyLocale != null))
				{
					list.add(keyLocale);
				}
			}
			
			if (list.size() == 0)
			{
				return null;
			}
			
			java.util.Comparator comp = new LocaleComparator(this);
			// The list is sorted by ordinal comparison of the locale strings, for example en_GB
			// before en_US.
			java.util.Collections.sort(list, comp);
			
			return (Locale[]) list.toArray(new Locale[0]);
		}
		
		virtual public TokenizedPath getConfigurationValueAsTokenizedPath(System.String confKey, System.Char separatorChar)
		{
			TokenizedPath location = null;
			// Returns null when the adaptor has no value for the key. The constructor relies on
			// this to decide whether central locations exist.
			System.String locationString = envAdaptor.getConfigurationValue(confKey);
			if (locationString != null)
			{
                location = new TokenizedPath(locationString, System.Convert.ToChar(separatorChar));
			}
			
			return location;
		}
		
		/// <summary> This method encapsulated all the logic for building a
		/// LanguagePack object from the three bits of data it requires.
		/// </summary>
		/// <param name="fileName">
		/// The language pack marker name.
		/// </param>
		/// <param name="stream">
		/// The input stream to a file with the given filename.
		/// </param>
		/// <param name="location">
		/// The location where the file was obtained from (so the returned
		/// language pack performs the correct actions when its resources are
		/// copied onto the filesystem).
		/// 
		/// </param>
		/// <returns> A LanguagePack object that describes the data in the given
		/// input stream.
		/// 
		/// </returns>
		private LanguagePack buildLanguagePack(System.String fileName, java.io.InputStream stream, ResourceLocation location)
		{
			if (location == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null location");
			}
			
			// Strips the marker extension to get the locale text. For example, a file named "de" +
			// MARKER_EXTENSION yields "de". A name shorter than the extension makes Substring
			// throw.
			System.String locStr = fileName.Substring(0, fileName.Length - MARKER_EXTENSION.Length);
			Locale locale = Utilities.stringToLocale(locStr);
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Could not create valid locale from file name");
			}
			
			CtxConfig cCfg = new CtxConfig(stream);
			
            // Keys are looked up in upper case, so the configured key names may be written in any
            // case.
            System.String friendlyName = cCfg.getString(KEY_FRIENDLY_NAME.ToUpper());

			if (friendlyName == null)
			{
			    throw new LanguagePackException(MSG_INVALID_MARKER, new System.Object[]{fileName});
			}
			
			System.String version = cCfg.getString(KEY_VERSION.ToUpper());

			if (version == null)
			{
				throw new LanguagePackException(MSG_MISSING_VERSION, new Object[] {fileName});
			}
			
			// The marker's version must equal the product's own version number. Otherwise the pack
			// is rejected, with the file name and parsed version put into the message.
			VersionNumber verNum = new VersionNumber(version, 2);
			if (!com.obrotro.wi.Version.getVersionNumber().Equals(verNum))
			{
				throw new LanguagePackException(MSG_INVALID_VERSION, new Object[] {fileName, verNum.ToString()});
			}
			
			return new LanguagePack(locale, friendlyName, location);
		}

        /// <summary>
        /// Lists the top-level client directories for the location. A name matching an entry of
        /// MUI_CLIENT_PLATFORMS is registered as a language-independent platform. Any other name is
        /// parsed as a locale, and its subdirectories are registered as platforms for that locale.
        /// Names that are neither are skipped without error.
        /// </summary>
        private void findClients(ResourceLocation location)
		{
            // We are searching for a roughly three-layer hierarchy of language-specific directories
			// which each contain a structure of client-specific subdirectories each containing their
			// platform-specific subdirectories.
			//    Language              eg   /Program Files/Obrotro/NFuse/Clients/en_US/
			//         Client                  /Program Files/Obrotro/NFuse/Clients/en_US/Java/
			//              Platform                /Program Files/Obrotro/NFuse/Clients/en_US/Java/32/
            //
            // NOTE: This notion has been generalized so that each of these layers is no longer
            // compulsory, and can be replaced with a single "root" if required. This supports the
            // situation where we want to provide a generic platform atop which multiple languages are
            // available.
			TokenizedPath path = new TokenizedPath(Convert.ToChar(ENVADAPTOR_SEPARATOR));
			trace("Finding clients in location " + (location.ToString() + (" and path " + path.ToString())));
			System.String[] results = getClientDirContents(location, path, DIRECTORY_FILTER);
			
			for (int i = 0; i < results.Length; i++)
			{
			    trace("Found client directory " + results[i]);
			    bool isMuiClientsDir = false;
			    
			    for (int n = 0; n < MUI_CLIENT_PLATFORMS.Length; n++)
			    {
			        if (results[i].Equals(MUI_CLIENT_PLATFORMS[n]))
			        {
			            trace("Deemed this directory to be a MUI clients directory");
			            // The platform is registered first with a null package, and then each file
			            // inside it is registered as a package of that platform.
			            registerClient(location, null, results[i], null);
			            findClientPackages(location, results[i], null);
			            isMuiClientsDir = true;
			            break;
			        }
			    }
			    if (!isMuiClientsDir)
			    {
				trace("Deemed this directory not to be a MUI clients directory");
				// stringToLocale returning null means the directory name is not a locale, and the
				// directory is then ignored.
				Locale locale = Utilities.stringToLocale(results[i]);
				if (locale != null)
				{
					TokenizedPath locPath = new TokenizedPath(path, results[i]);
					trace("Finding clients in location " + (location.ToString() + (" and localized path " + locPath.ToString())));
					System.String[] locResults = getClientDirContents(location, locPath, DIRECTORY_FILTER);
					
					for (int j = 0; j < locResults.Length; j++)
					{
						trace("Found client platform " + locResults[j]);

						// Every subdirectory of a locale folder is treated as a platform available
						// in that locale.
						registerClient(location, null, locResults[j], locale);
						findClientPackages(location, locResults[j], locale);
					}
				}
			    }
			}
		}
		
		/// <summary>
		/// Builds "locale/platform", or just "platform" when the locale is null. Each plain file
		/// found there is registered as a package name under the same platform and locale.
		/// </summary>
		private void findClientPackages(ResourceLocation location, System.String platform, Locale locale)
		{
			TokenizedPath path;
			if (locale != null)
			{
				// The locale segment is rebuilt from locale.ToString(), so the lookup only finds
				// the folder when its name matches that form.
				TokenizedPath locPath = new TokenizedPath(locale.ToString(), ENVADAPTOR_SEPARATOR);
				path = new TokenizedPath(locPath, platform);
			}
			else
			{
				path = new TokenizedPath(platform, ENVADAPTOR_SEPARATOR);
			}
			trace("Finding client packages in location " + (location.ToString() + (" and package path " + path.ToString())));
			System.String[] results = getClientDirContents(location, path, FILE_FILTER);
			
			for (int i = 0; i < results.Length; i++)
			{
				trace("Found package name " + results[i]);
				registerClient(location, results[i], platform, locale);
			}
		}
		
		/// <param name="packageName">
		/// Package name, or null.
		/// </param>
		/// <param name="platform">
		/// Client platform.
		/// </param>
		/// <param name="locale">
		/// Locale in which the client is available, or null if
		/// the resources are language-independent.
		/// </param>
        private void registerClient(ResourceLocation location, System.String packageName, System.String platform, Locale locale)
		{
			// Keeps only the first registration per key. A later duplicate, such as a central copy
			// found after a private one, is dropped without any error.
			trace("registerClient called with location " + (location.ToString() + (", package name " + packageName + (", platform " + (platform + (" and locale " + ((locale != null)?locale.ToString():"(null)")))))));
			System.Object key = new ClientKey(packageName, platform, locale);
			if (!clients.ContainsKey(key))
			{
				trace("Client not already registered -- registering now ");
				// The wrapper records where the client was found and its platform name in its
				// original casing, for getClientLocation and getPlatformDirectoryName.
				clients.Add(key, new ResourceLocationWrapper(this, location, platform));
			}
		}
		
		/// <summary>
		/// Private packs are listed from the adaptor's "ResourceFiles" root, and central packs from
		/// the common-languages folder. Returns an empty array when no central folder is
		/// configured.
		/// </summary>
		private System.String[] getFilesFromResourcePath(ResourceLocation location)
		{
			if (location == ResourceLocation.PRIVATE)
			{
				return getContentsFromEnvAdaptor("ResourceFiles", RESOURCE_FILES_SUB_PATH, FILE_FILTER);
			}

            if (langBackupLocation != null)
            {
				return getContentsFromFilesystem(langBackupLocation, FILE_FILTER);
			}
			
			return (System.String[]) new System.String[]{};
		}
		
		/// <param name="location">
        /// Private or central.
		/// </param>
		/// <param name="fileName">
		/// File name.
		/// </param>
		/// <returns> Input stream to the file at the given location.
		/// 
		/// </returns>
        private java.io.InputStream getStreamFromResourcePath(ResourceLocation location, System.String fileName)
		{
			// Mirrors getFilesFromResourcePath. A central read with no configured folder throws
			// IOException instead of returning null.
			if (location == ResourceLocation.PRIVATE)
			{
				return getResourceStream("ResourceFiles", new TokenizedPath(RESOURCE_FILES_SUB_PATH, fileName));
			}

            if (langBackupLocation != null)
            {
				return new java.io.FileInputStream(new TokenizedPath(langBackupLocation, fileName).toString(System.Convert.ToChar(java.io.File.separatorChar)));
			}
			else
			{
				throw new java.io.IOException();
			}
		}
		
		/// <summary>
		/// Private listings are made under CLIENTS_SUB_PATH within CLIENTS_RESOURCE_ROOT, and
		/// central listings under the configured clients folder. The result is empty rather than
		/// null when neither applies.
		/// </summary>
		private System.String[] getClientDirContents(ResourceLocation location, TokenizedPath dir, ResourceContentsFilter filter)
		{
			if (location == ResourceLocation.PRIVATE)
			{
				TokenizedPath path = new TokenizedPath(CLIENTS_SUB_PATH, dir);
				return getContentsFromEnvAdaptor(CLIENTS_RESOURCE_ROOT, path, filter);
			}

            if (clientsBackupLocation != null)
            {
				TokenizedPath path = new TokenizedPath(clientsBackupLocation, dir);
				return getContentsFromFilesystem(path, filter);
			}
			
			return (System.String[]) new System.String[]{};
		}
		
		/// <summary>
		/// A null listing becomes an empty array so callers can loop without checks. Accepted
		/// entries have "/" trimmed, so for example "en_US/" is returned as "en_US".
		/// </summary>
		private System.String[] getContentsFromEnvAdaptor(System.String root, TokenizedPath path, ResourceContentsFilter filter)
		{
			System.String[] results = listResourcePathRelative(root, path);
			if (results == null)
			{
				return (System.String[]) new System.String[]{};
			}
			
			ArrayList filteredResults = new ArrayList();
			for (int i = 0; i < results.Length; i++)
			{
				if (filter.accept(results[i]))
				{
					System.String res = results[i];
					filteredResults.Add(com.obrotro.wing.util.Strings.trim(res, "/"));
				}
			}
			
			return (System.String[]) filteredResults.ToArray(typeof(System.String));
		}
		
		private System.String[] getContentsFromFilesystem(TokenizedPath path, ResourceContentsFilter filter)
		{
			java.io.File dir = new java.io.File(path.toString(System.Convert.ToChar(java.io.File.separatorChar)));
			// java.io.File.list returns null when the path is not a readable directory, and that
			// case is turned into an empty array below.
			System.String[] results = dir.list(filter.getFilenameFilter());
			
			if (results == null)
			{
				return (System.String[]) new System.String[]{};
			}
			
			return results;
		}
		
		/// <param name="root">
		/// The resource root of the resources that are to be listed.
		/// 
		/// </param>
		/// <param name="path">
		/// The slash-delimited path to the resources.
		/// 
		/// </param>
		/// <returns> An array containing all the paths to the children of the given path.
		/// </returns>
		private System.String[] listResourcePathRelative(System.String root, TokenizedPath path)
		{
			System.String relPath;
			// Builds a separator-wrapped relative path. With '/' as separator and path [Clients,
			// en_US] it gives "/Clients/en_US/". An empty path gives just "/", because length 1
			// skips the trailing separator.
			relPath = ENVADAPTOR_SEPARATOR + path.toString(ENVADAPTOR_SEPARATOR);
			if (relPath.Length > 1)
			{
				relPath = relPath + ENVADAPTOR_SEPARATOR;
			}
			System.String[] children = envAdaptor.listResourcePath(root, relPath);
			
			if (children != null)
			{
				int startPos = relPath.Length;
				for (int i = 0; i < children.Length; i++)
				{
					// Strips the queried prefix from each child. For example,
					// "/Clients/en_US/Java/" becomes "Java/", keeping the trailing slash that
					// DirectoryFilter tests for.
					children[i] = children[i].Substring(startPos);
				}
			}
			
			return children;
		}
		
		/// <param name="root">
		/// The resource root of the resource.
		/// 
		/// </param>
		/// <param name="path">
		/// The slash-delimited path to to the resource.
		/// 
		/// </param>
		/// <returns> An InputStream to the given resource.
		/// </returns>
		private java.io.InputStream getResourceStream(System.String root, TokenizedPath path)
		{
			// No trailing separator is added here because the path names a single resource, not a
			// directory.
			System.String relPath = ENVADAPTOR_SEPARATOR + path.toString(ENVADAPTOR_SEPARATOR);
			trace("Getting input stream for resource of root " + (root + (" and path " + relPath)));
			return envAdaptor.getResourceStream(root, relPath);
		}
		
		/// <param name="message">
		/// The tracing message to print.
		/// </param>
		private void  trace(System.String message)
		{
			// The flag is read once at type load, so changing the setting needs a restart to take
			// effect.
			if (LANGUAGE_PACKS_TRACING_ENABLED)
			{
				Trace.trace(this, message);
			}
		}

        #region javafunctionality
        /// <summary>
        /// Value stored per client key: whether it came from the private or central location, plus
        /// the platform directory name.
        /// </summary>
        private class ResourceLocationWrapper : System.Object
		{
			private ResourceLocation loc;
			private System.String platformDirectoryName;
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private LanguageRegistry owner;
			
			public ResourceLocationWrapper(LanguageRegistry owner, ResourceLocation location, System.String platformDirectoryName)
			{
				this.owner = owner;
				loc = null;
				this.platformDirectoryName = null;
				this.loc = location;
				this.platformDirectoryName = platformDirectoryName;
			}

			virtual public ResourceLocation getResourceLoction()
			{
				return loc;
			}
			virtual public string getPlatformDirectoryName()
			{
				return platformDirectoryName;
			}
		}

        /// <summary>
        /// Carries a message key and format arguments, such as the marker file name, to the
        /// WIException base.
        /// </summary>
        private class LanguagePackException : com.obrotro.wi.WIException
		{
			public LanguagePackException(System.String messageKey) : base(messageKey)
			{
			}

			public LanguagePackException(System.String messageKey, System.Object[] args) : base(messageKey, args)
			{
			}
        }
		
		/// <summary>
		/// Two forms of the same test. accept checks adaptor listings, where directories end with
		/// "/". getFilenameFilter supplies the equivalent test for java.io.File.list.
		/// </summary>
		private interface ResourceContentsFilter
		{
			bool accept(System.String path);
			java.io.FilenameFilter getFilenameFilter();
		}

        public class DirectoryFilter : ResourceContentsFilter
        {
            virtual public bool accept(System.String path)
            {
                // A null entry is rejected, and a trailing "/" marks a directory.
                return (path == null)?false:path.EndsWith("/");
            }
            virtual public java.io.FilenameFilter getFilenameFilter()
            {
                return com.obrotro.wing.util.FileNames.getDirOnlyFilter();
            }
            public DirectoryFilter()
            {
            }
        }

        public class FileFilter : ResourceContentsFilter
        {
            virtual public bool accept(System.String path)
            {
                bool invert = true;
                // XOR with true negates the test. "Java/" gives false and "name" gives true, so
                // only non-directory entries pass.
                return (path == null)?false:path.EndsWith("/")^invert;
            }
            virtual public java.io.FilenameFilter getFilenameFilter()
            {
                return com.obrotro.wing.util.FileNames.getFileOnlyFilter();
            }
            public FileFilter()
            {
            }
        }
		
		/// <summary> Simple language name comparator that just delegates to a string
        /// comparison.
		/// </summary>
		public class LocaleComparator : java.util.Comparator
		{
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private LanguageRegistry registry;

			/// <summary> Compares two Locales considering their standard toString() names.
			/// </summary>
			/// <param name="first">
			/// Locale to compare.
			/// </param>
			/// <param name="second">
			/// Other locale to compare.
			/// </param>
			/// <returns> Standard Comparator return -- less than, equal or greater than zero.
			/// 
			/// </returns>
			virtual public int compare(System.Object first, System.Object second)
			{
				System.String locAStr = Utilities.localeToString((Locale) first);
				System.String locBStr = Utilities.localeToString((Locale) second);
				// Ordinal comparison is case-sensitive, so upper-case letters sort before
				// lower-case ones.
				return System.String.CompareOrdinal(locAStr, locBStr);
			}

			public LocaleComparator(LanguageRegistry registry)
			{
				this.registry = registry;
			}
		}
		#endregion
    }
}
