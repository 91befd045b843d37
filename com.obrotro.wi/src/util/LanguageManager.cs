using System;
using System.IO;
using com.obrotro.wi.util.path;
using com.obrotro.wi.types;
using com.obrotro.wing;
using com.ms.vjsharp.lang;

namespace com.obrotro.wi.util {
	/// <summary>
	/// Resolves language packs and the relative folders for localized content and client installers
	/// through a LanguageRegistry built from the environment adaptor.
	/// </summary>
	public class LanguageManager {
		private LanguageRegistry langRegistry;
		private StaticEnvironmentAdaptor envAdaptor;
		private java.util.Locale defaultLocale;
		
		
		private const System.String DIR_COMMON_CONTENT = "localizedContent_common";
		private const System.String DIR_COMMON_CLIENTS = "Clients_common";
		
		private const System.String DIR_PRIVATE_CONTENT = "localizedContent";
		private const System.String DIR_PRIVATE_CLIENTS = "Clients";
		
		private const System.String JAVA_CLIENT = "icajava";
		private const System.String ICA32_CLIENT = "ica32";
		
		/// <summary>Creates an instance.
		/// 
		/// </summary>
		/// <param name="envAdaptor">a non-null <code>com.obrotro.wing.StaticEnvironmentAdaptor</code>
		/// </param>
		/// <param name="defaultLocale">a <code>java.util.Locale</code>
		/// 
		/// </param>
		/// <throws>  IllegalArgumentException </throws>
		public LanguageManager(StaticEnvironmentAdaptor envAdaptor, java.util.Locale defaultLocale) {
			// The platform default is set first, so a null defaultLocale argument leaves it in
			// place and a non-null one replaces it.
			this.defaultLocale = java.util.Locale.getDefault(); // Default to the default
			
			if (envAdaptor == null)
				throw new java.lang.IllegalArgumentException("Cannot have null adaptor");
			if (defaultLocale != null)
				this.defaultLocale = defaultLocale;
			
			this.envAdaptor = envAdaptor;
			langRegistry = new LanguageRegistry(envAdaptor);
		}
		
		public virtual java.util.Locale getDefaultLocale() {
			return defaultLocale;
		}
		
		public virtual void  setDefaultLocale(java.util.Locale locale) {
			if (locale == null)
				throw new java.lang.IllegalArgumentException("Locale cannot be null");
			
			defaultLocale = locale;
		}
		
		/// <summary>Gets the base static content dir for the specified Locale. This method will NOT
		/// fall back to the default locale if the specified locale is not found in the registry.
		/// It will only return a non-null result for fully registered locales.
		/// 
		/// </summary>
		/// <param name="locale">a <code>java.util.Locale</code>
		/// </param>
		/// <returns> a <code>String</code> representing the path to the localized data directory
		/// 
		/// </returns>
		public virtual System.String getLocalizedContentDir(java.util.Locale locale) {
			// There is no fallback to the default locale here: an unregistered locale gives null.
			LanguagePack langPack = langRegistry.getLanguagePack(locale);
			if (langPack == null)
				return null;
			
			System.String result = "";
			
			// CENTRAL packs live under the shared "localizedContent_common" tree; any other
			// location uses the private "localizedContent" tree.
			if (langPack.getLocation() == ResourceLocation.CENTRAL)
				result += DIR_COMMON_CONTENT;
			else
				result += DIR_PRIVATE_CONTENT;
			
			// The folder name comes from the pack's own locale, which may differ from the locale
			// that was passed in.
			return result + "/" + Utilities.localeToString(langPack.getLocale());
		}
		
		/// <summary>Gets the client base dir for the specified client name and Locale. If the client
		/// is not found for the specified Locale, the default Locale will be used, and then the
		/// first Locale found supporting the named client.
		/// 
		/// </summary>
		/// <param name="client">The client friendlyName, e.g. "ica32"
		/// </param>
		/// <param name="preferredLocale">The desired Locale
		/// </param>
		/// <returns> a path fragment, or null if no content is available
		/// </returns>
		public virtual System.String getClientDir(System.String client, java.util.Locale preferredLocale) {
			// Passes a null package name, so the path ends at the platform folder.
			return getClientPath(null, client, preferredLocale);
		}
		
		/// <summary>
		/// Builds the path from the clients root, then the locale folder when a locale was found,
		/// then the platform folder, then the package folder when packageName is not null. A client
		/// found only by the locale-less lookup gives the root plus the platform folder, with no
		/// locale segment.
		/// </summary>
		public virtual System.String getClientPath(System.String packageName, System.String platform, java.util.Locale preferredLocale) 
		{
			// packageName goes to the locator as its first name and platform as its second; keep
			// that order when changing either side.
			ClientLocator locator = new ClientLocator(this, packageName, platform, preferredLocale);
			
			java.util.Locale actualLocale      = locator.getActualLocale();
			ResourceLocation locationTag = locator.getResourceLocation();
			System.String   platDirName  = locator.getPlatformDirectoryName();
			
			// A null location means every fallback in ClientLocator failed.
			if (locationTag == null)
				// client not found anywhere
				return null;
			
			
			System.String   result = "";
			
			// CENTRAL clients use "Clients_common"; any other location uses "Clients".
			if (locationTag == ResourceLocation.CENTRAL)
				result += DIR_COMMON_CLIENTS;
			else
				result += DIR_PRIVATE_CLIENTS;
			
			
			// The locale segment is left out when the locator fell through to its last,
			// locale-less lookup.
			if (actualLocale != null)
				result += "/" + Utilities.localeToString(actualLocale);
			
			result += "/" + platDirName;

			if (packageName != null)
				result += "/" + packageName;
			
			return result;
		}

		/// <summary>Returns, in descending order on criteria, the first match of one of the desiredLocales
		/// for which there is a LanguagePack available. If none of  desiredLocales match a LanguagePack,
		/// returns null.
		/// 
		/// Does NOT take any default Locales into account, as a null return from this method is then easily
		/// obtained.
		/// 
		/// <b>Matching Criteria (in order of precendence):</b>
		/// 
		/// <ol>
		/// <li> <code>Language</code> AND <code>Country</code> AND <code>Variant</code></li>
		/// <li> <code>Language</code> AND <code>Country</code></li>
		/// <li> <code>Language</code></li>
		/// </ol>
		/// 
		/// <b>Symbolically: </b>
		/// 
		/// <code>L</code> is the list of Locales for which there is a LanguagePack available. <p>
		/// <code>I</code> is the incoming list of desiredLocales. <p>
		/// <code>o</code> is a member of L <p>
		/// <code>m</code> is a member of I <p>
		/// 
		/// If:
		/// <ol>
		/// <li> <code>(o.getLanguage() == m.getLanguage()) && (o.getCountry() == m.getCountry()) && (o.getVariant() == m.getVariant())</li>
		/// <li> <code>(o.getLanguage() == m.getLanguage()) && (o.getCountry() == m.getCountry())</li>
		/// <li> <code>(o.getLanguage() == m.getLanguage())</li>
		/// </ol>
		/// 
		/// Then:
		/// <ol>
		/// <li> return o</li>
		/// </ol>
		/// </summary>
		/// <param name="desiredLocales">an array of java.util.Locale</param>
		/// <returns>a java.util.Locale, or null if none of the desiredLocales have available content.</returns>
		public virtual java.util.Locale getBestMatch(java.util.Locale[] desiredLocales) {
			// Tries each desired locale in array order and returns the first that has any match,
			// even a language-only one. For ["fr_CA", "en_US"] with packs "fr" and "en_US"
			// installed, the result is "fr". A null or empty array gives null.
			java.util.Locale result = null;
			if (desiredLocales != null) {
				for (System.Int32 i = 0; i < desiredLocales.Length; i++) {
					result = getBestMatch(desiredLocales[i]);
					if (result != null)
						return result;
				}
			}
			return null;
		}
		
		/// <summary>Returns, in descending order on criteria, the first match of one of the desiredLocales
		/// for which there is a LanguagePack available. See getBestMatch(Locale locale) for details.
		/// 
		/// Returns null if none of the provided locales matches an available content pack.
		/// </summary>
		/// <param name="desiredLocales">an enumeration of java.util.Locale</param>
		/// <returns>One of the desiredLocales specified, or null if none of them have available content.</returns>
		/// <seealso cref="getBestMatch(java.util.Locale)"></seealso>
		public virtual java.util.Locale getBestMatch(java.util.Enumeration desiredLocales) {
			// Works like the array form but consumes the enumeration. Every element must be a
			// java.util.Locale or the cast throws.
			java.util.Locale result = null;
			if (desiredLocales != null)
			{
				while (desiredLocales.hasMoreElements())
				{
					result = getBestMatch((java.util.Locale)desiredLocales.nextElement());
					if (result != null)
						return result;
				}
			}
			return null;
		}
		
		/// <summary>Returns, in descending order on criteria, the first match of the desiredLocale for which
		/// there is a LanguagePack available. Returns null if no match is found.
		/// 
		/// <b>Matching Criteria (in order of precendence):</b>
		/// 
		/// <ol>
		/// <li> <code>Language</code> AND <code>Country</code> AND <code>Variant</code></li>
		/// <li> <code>Language</code> AND <code>Country</code></li>
		/// <li> <code>Language</code></li>
		/// </ol>
		/// 
		/// <b>Symbolically: </b>
		/// 
		/// <code>L</code> is the list of Locales for which there is a LanguagePack available. <p>
		/// <code>m</code> is the incoming Locale <p>
		/// <code>o</code> is a member of L <p>
		/// 
		/// If:
		/// <ol>
		/// <li> <code>(o.getLanguage() == m.getLanguage()) && (o.getCountry() == m.getCountry()) && (o.getVariant() == m.getVariant())</li>
		/// <li> <code>(o.getLanguage() == m.getLanguage()) && (o.getCountry() == m.getCountry())</li>
		/// <li> <code>(o.getLanguage() == m.getLanguage())</li>
		/// </ol>
		/// 
		/// 
		/// Then:
		/// <ol>
		/// <li> return o</li>
		/// </ol>
		/// 
		/// </summary>
		/// <param name="locale">The Locale to match content for</param>
		/// 
		/// <returns>The matching Locale, or null if no match</returns>
		public virtual java.util.Locale getBestMatch(java.util.Locale locale) {
			// Drops detail one step at a time, for example "en_US_POSIX", then "en_US", then "en".
			// The result can be a new, shorter instance rather than the argument itself.
			java.util.Locale actualLocale = locale;
			if (langRegistry.isLanguageAvailable(actualLocale))
				return actualLocale;
			// Rebuilding the locale discards the variant; the next step also discards the country.
			actualLocale = new java.util.Locale(locale.getLanguage(), locale.getCountry());
			if (langRegistry.isLanguageAvailable(actualLocale))
				return actualLocale;
			actualLocale = new java.util.Locale(locale.getLanguage(), "");
			if (langRegistry.isLanguageAvailable(actualLocale))
				return actualLocale;
			
			return null;
		}
		
		public virtual LanguagePack[] getLanguagePacks() {
			return langRegistry.getLanguagePacks();
		}
		
		/// <summary>Gets the correct localization pack for the supplied Locale. This method will NOT check
		/// the content registry's default Locale, and will return null if no pack exists for the
		/// <code>final</code> locale.
		/// </summary>
		/// <param name="locale">a Locale
		/// </param>
		/// <returns> a LanguagePack reference, or null if one cannot be found for the supplied locale
		/// </returns>
		public virtual LanguagePack getLanguagePack(java.util.Locale locale) {
			return langRegistry.getLanguagePack(locale);
		}
		
		/// <summary>This method allows for dynamic reloading of installed content packs. If a new content
		/// pack is installed in the running application, it will not be visible until this method
		/// is called.
		/// 
		/// This method will re-scan the registry and update it with any new content installations.
		/// </summary>
		public virtual void  discoverLanguages() {
			// Builds a fresh registry from the same adaptor and replaces the old one whole. The
			// default locale is kept.
			langRegistry = new LanguageRegistry(envAdaptor);
		}
		
		/// <summary>Gets the specified configuration property as a native OS path string, using the path
		/// list and token replacements specified via the LanguageRegistry for the current Locale.
		/// </summary>
		/// <param name="key">The configuration key to look up
		/// </param>
		/// <returns> an OS-native path string
		/// </returns>
		public virtual System.String getPath(System.String key) {
			// Both the lookup and the returned string use the platform file separator.
			TokenizedPath tPath = langRegistry.getConfigurationValueAsTokenizedPath(key, java.io.File.separatorChar);
			return tPath.toString(java.io.File.separatorChar);
		}
		
		/// <summary>Checks to determine if a language pack is available for the requested locale.
		/// 
		/// Performs localization logic to ensure the language is exactly available, or if not,
		/// available in one of the general locales that is "sufficiently equivalent" to the request.
		/// 
		/// For example is 'en_US' was requested, but only 'en' was available, the logic in this
		/// method would know that it is ok to return true, because the 'en' will work fine.
		/// While on the other hand if 'en_US' was requested, and 'en_GB' was available, the
		/// logic would know that it is not sufficient, as it does not imply a full language
		/// support.
		/// </summary>
		///  <param name="locale">a not null Locale to match content for</param>
		///  
		///  <returns>true if there is a language pack sufficient to match the locale in question</returns>
		public virtual System.Boolean isLanguageAvailable(java.util.Locale locale) {
			return langRegistry.isLanguageAvailable(locale);
		}
		
		/// <summary>Checks to determine if the specified client binaries are deployed and available
		/// for use. Client detection may use the preferred locale passed in, but it will fall
		/// back to the content's default language if the bare client is not present for the
		/// requested language.
		/// </summary>
		/// <param name="client">String - the client name to look for, e.g. "ica32"</param>
		/// <param name="locale">java.util.Locale - the preferred Locale to look for</param>
		/// <returns>true if a viable client executable was located on the file system, false otherwise</returns>
		public virtual System.Boolean isClientAvailable(System.String client, java.util.Locale locale) {
			return isClientAvailable((System.String) null, client, locale);
		}

		public virtual System.Boolean isClientAvailable(System.String packageName, System.String platform, java.util.Locale preferredLocale) 
		{
			// True whenever any fallback in ClientLocator found the client, so a client installed
			// only for another locale still counts as available.
			return new ClientLocator(this, packageName, platform, preferredLocale).getResourceLocation() != null ? true : false;	
		}
		
		/// <summary>Helper class which understands how to find a client based on language information,
		/// OS, CC target, etc.
		/// 
		/// This provides a ONE-STOP-SHOP for client location discovery, and every possible method that needs to
		/// do client location discovery in WI should use this class for access.
		/// </summary>
		private class ClientLocator {
			
			private java.util.Locale actualLocale;
			private ResourceLocation loc;
			private System.String platformDirectoryName;
			
			virtual public java.util.Locale getActualLocale() 
			{ return actualLocale; }
			
			virtual public ResourceLocation getResourceLocation() 
			{ return loc; }
			
			/// <summary>The platform directory that contains this platform contents, but using the exact case found on the
			/// underlying filesystem. This may differ in case from the one passed during initialization</summary>
			/// <returns>String - the platform directory</returns>
			virtual public System.String getPlatformDirectoryName() 
			{ return platformDirectoryName; }
			
			/// <summary>
			/// Lookup order: the preferred locale, then the manager's default locale, then the
			/// first locale the registry lists for this client, then a null locale. actualLocale
			/// ends as the locale of the lookup that succeeded, or null after the last step. loc
			/// stays null only if all four fail.
			/// </summary>
			public ClientLocator(LanguageManager parent, System.String client, System.String preferredClientName, java.util.Locale preferredLocale) 
			{
				actualLocale = preferredLocale;
				
				loc = parent.langRegistry.getClientLocation(client, preferredClientName, actualLocale);
				
				if (loc == null) 
				{
					actualLocale = parent.defaultLocale;
					loc = parent.langRegistry.getClientLocation(client, preferredClientName, actualLocale);
				}
				if (loc == null) 
				{
					// Didn't find it. Try to fall back to the first available non-default locale with requested binaries
					java.util.Locale[] locales = parent.langRegistry.getAvailableClientLocales(client, preferredClientName);
					// A null or empty list skips this step and leaves loc null.
					if (locales != null && locales.Length > 0)
					 {
						// Any will do - would ideally like the most complete, perhaps in the future ...
						actualLocale = locales[0];
						loc = parent.langRegistry.getClientLocation(client, preferredClientName, actualLocale);
					}
				}
				if (loc == null) 
				{
					// If we haven't found a client anywhere, just resort to the default location with
					// a client name that can never exist, so the locations will just return as null also.
					actualLocale = null;
					loc = parent.langRegistry.getClientLocation(client, preferredClientName, actualLocale);
				}


				// The platform folder name is looked up for the final actualLocale, even when that
				// is null. If the registry has no name, the requested platform name is used as
				// given, in its original case.
				this.platformDirectoryName = parent.langRegistry.getPlatformDirectoryName(client, preferredClientName, actualLocale);
				if (this.platformDirectoryName == null)
					this.platformDirectoryName = preferredClientName;
			}
		}
	}
}
