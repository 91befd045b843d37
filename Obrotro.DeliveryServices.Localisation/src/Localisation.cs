using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;
using System.Resources;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using Obrotro.DeliveryServices.Configuration;
using Obrotro.DeliveryServices.Configuration.Abstractions;
using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Localisation.Interfaces;


namespace Obrotro.DeliveryServices.Localisation
{
    public class LocalisationConfigSection : ConfigurationSection
    {
        private const string RESX_CONFIG_COLLECTION_NAME = "resourceSets";
        private const string DEFAULT_CULTURE = "defaultCulture";

        [ConfigurationProperty(DEFAULT_CULTURE, IsRequired = true, IsKey = true)]
        public String DefaultCulture
        {
            get
            {
                return this[DEFAULT_CULTURE] as String;
            }
            set
            {
                this[DEFAULT_CULTURE] = value;
            }
        }

        [ConfigurationProperty(RESX_CONFIG_COLLECTION_NAME, IsDefaultCollection = true, IsRequired = true)]
        public LocalisedResxConfigCollection ResxConfigCollection
        {
            get
            {
                LocalisedResxConfigCollection instance = this[RESX_CONFIG_COLLECTION_NAME] as LocalisedResxConfigCollection;

                return instance;
            }
        }
    }


    public class LocalisedResxConfig : ConfigurationElement
    {
        public const String PREFIX_NAME = "prefix";
        public const String RESOURCE_PATH = "resourcePath";

        public LocalisedResxConfig()
        {
        }

        [ConfigurationProperty(PREFIX_NAME, IsRequired = true, IsKey = true)]
        public string Prefix
        {
            get
            {
                return this[PREFIX_NAME] as string;
            }
            set
            {
                this[PREFIX_NAME] = value;
            }
        }

        [ConfigurationProperty(RESOURCE_PATH, IsRequired = true)]
        public string ResourcePath
        {
            get
            {
                return this[RESOURCE_PATH] as string;
            }
            set
            {
                this[RESOURCE_PATH] = value;
            }
        }

    }

    
    [ConfigurationCollection(typeof(LocalisedResxConfig))]
    public class LocalisedResxConfigCollection : ConfigurationElementCollection<string, LocalisedResxConfig>
    {
        public LocalisedResxConfigCollection()
        {
        }
    }

    public class ResXFileResourceManager : ILocalisedResourceProvider
    {
        private const string EXTENSION = ".resx";
        private readonly CultureInfo defaultCulture;
        protected String baseName;
        private readonly String resourceDir;
        protected Dictionary<CultureInfo, ResXResourceSet> resourceSets;
        protected Dictionary<CultureInfo, String> resourceFileNameSet;
        private const string RESOURCE_FILE_MATCH = "*.resx";


        public ResXFileResourceManager(CultureInfo defaultCulture, String baseName, String resourceDir)
        {
            if (defaultCulture == null)
            {
                throw new ArgumentNullException("defaultCulture");
            }

            if (baseName == null || baseName.Length == 0)
            {
                throw new ArgumentOutOfRangeException("baseName");
            }

            if (resourceDir == null || resourceDir.Length == 0)
            {
                throw new ArgumentOutOfRangeException("resourceDir");
            }

            this.defaultCulture = defaultCulture;
            this.baseName = baseName;
            this.resourceDir = resourceDir;
            resourceSets = new Dictionary<CultureInfo, ResXResourceSet>();
            resourceFileNameSet = new Dictionary<CultureInfo, String>();

            FileInfo[] resourceFiles = GetResourceFiles();
            Trace.WriteLine("Loading resource files under '" + resourceDir + " with base '" + baseName + "'");

            foreach (FileInfo fileInfo in resourceFiles)
            {
                CultureInfo culture = FileNameToCulture(fileInfo.Name, baseName);
                if (culture != null)
                {
                    try
                    {
                        resourceSets.Add(culture, LoadResourceSet(fileInfo));
                        resourceFileNameSet.Add(culture, fileInfo.FullName);
                    }
                    catch (ArgumentException e)
                    {
                        throw new ArgumentException("Resource file read error " + fileInfo.FullName, e);
                    }
                    catch
                    {
                        // ignore bad files
                    }
                }
            }

            // This check runs after loading, so every lookup can fall back to the default culture.
            // Without a file for the default culture, construction fails.
            if (!resourceSets.ContainsKey(defaultCulture))
            {
                throw new ArgumentException("The default culture specified " + defaultCulture.Name +
                    " is not available for resource path " + resourceDir + " and the base name " + baseName);
            }
        }

        public CultureInfo DefaultCulture
        {
            get
            {
                return defaultCulture;
            }
        }

        private static ResXResourceSet LoadResourceSet(FileInfo f)
        {
            new FileIOPermission(PermissionState.Unrestricted).Assert();
            Trace.WriteLine("Loading resource file: '" + f.FullName + "'");
            return new ResXResourceSet(f.FullName);
        }


        public FileInfo[] GetResourceFiles()
        {
            List<FileInfo> fileInfos = new List<FileInfo>();

            DirectoryInfo dir = new DirectoryInfo(resourceDir);
            FileInfo[] finfos = dir.GetFiles(baseName + RESOURCE_FILE_MATCH, SearchOption.TopDirectoryOnly);

            foreach (FileInfo fileInfo in finfos)
            {
                if (FileNameToCulture(fileInfo.Name, baseName) != null)
                {
                    fileInfos.Add(fileInfo);
                }
            }

            return fileInfos.ToArray();
        }

        /// <summary>
        /// Return the culture object corresponding to the file name supplied, otherwise
        /// return null if the file name is not valid.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="baseName"></param>
        /// <returns></returns>
        public static CultureInfo FileNameToCulture(String fileName, String baseName)
        {
            // The dot becomes part of the required prefix, so for base "Strings" only
            // "Strings.<culture>.resx" matches. "StringsExtra.fr.resx" is rejected even though it
            // passes the "Strings*.resx" search.
            baseName += ".";

            // Check that the file name starts and ends with the correct string
            // taking into acccount 'x' for the culture string.
            int prefixLength = baseName.Length;
            int suffixLength = EXTENSION.Length;
            int additionalLength = prefixLength + suffixLength;

            // If no additional capacity it is not a valid resource file
            if (additionalLength < 0) { return null; }

            if (!fileName.StartsWith(baseName, StringComparison.InvariantCultureIgnoreCase)) { return null; }
            if (!fileName.EndsWith(EXTENSION, StringComparison.InvariantCultureIgnoreCase)) { return null; }

            // Check that the culString is not empty when targeting only cultures.
            int  cultureCharLength = fileName.Length - additionalLength;
            // Zero or less means the name is just "<baseName>.resx" or shorter, with no culture
            // text between the prefix and the extension. Such a base file is never loaded.
            if (cultureCharLength <= 0) 
            { 
                return null; 
            }

            // Get culture string from within the file name
            string cultureName = fileName.Substring(prefixLength, cultureCharLength);

            // Check that it only contains valid culture string characters, otherwise CreateSpecificCulture will
            // fail with an exception.
            if (!ResXFileResourceManager.VerifyCultureName(cultureName, false)) { return null; }

            // Convert the string into a valid culture.
            try
            {
                CultureInfo culture = CultureInfo.CreateSpecificCulture(cultureName);
                // Walk up from the specific culture until a culture whose name matches the file's
                // culture text exactly. CreateSpecificCulture turns a neutral name such as "fr"
                // into a specific one such as "fr-FR", so the walk lets "fr" come back as the
                // neutral culture. Stopping at the invariant culture keeps the walk finite.
                while (culture != CultureInfo.InvariantCulture)
                {
                    if (culture.Name.Equals(cultureName, StringComparison.InvariantCulture)) 
                    {
                        return culture;
                    }
                    culture = culture.Parent;
                }
            }
            catch
            {
                // Must have failed so fall through to return null.
            }  

            return null;
        }


        public virtual String GetString(CultureInfo desiredCulture, String key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (desiredCulture == null)
            {
                throw new ArgumentOutOfRangeException("desiredCulture");
            }

            CultureInfo supportedCulture = FindBestSupportedCulture(desiredCulture);
            // FindBestSupportedCulture never returns null, so this branch is never taken.
            if (supportedCulture == null)
            {                
                return key;
            }

            // The indexer cannot throw here. FindBestSupportedCulture returns either a loaded
            // culture or the default culture, and the constructor made sure the default culture is
            // loaded.
            ResXResourceSet lookup = resourceSets[supportedCulture];
            // The lookup is case-sensitive, so the key must match the file's key exactly. A key
            // missing from the culture's file is looked up in the default culture's file; missing
            // there too, it returns null instead of the key. The namespaced manager's GetString
            // turns that null back into the prefixed key.
            string resource = lookup.GetString(key, false);
            if (resource == null)
            {
                resource = resourceSets[defaultCulture].GetString(key, false);
            }
            return resource;
        }
  
        /// <summary>
        /// Given an array of culture names return a culture for the first in the array 
        /// that is supported or return the default culture if no supported culture is found in the array.
        /// Any entry in the array that throws an argument exception is skipped.
        /// </summary>
        /// <param name="languages"></param>
        /// <returns></returns>
        public CultureInfo FindBestUserCulture(string[] languages)
        {
            if (languages != null && languages.Length > 0)
            {
                foreach (string l in languages)
                {
                    try
                    {
                        // A language entry can carry a quality suffix, as in "fr-CA;q=0.8", and
                        // only the text before ';' is used. A ';' at index 0 leaves the whole
                        // string, and GetCultureInfo then rejects it and the entry is skipped.
                        int semiLocation = l.IndexOf(";");

                        string cultureString = semiLocation > 0 ? l.Substring(0, semiLocation) : l;

                        var culture = FindBestMatchingCulture(CultureInfo.GetCultureInfo(cultureString));
                        if (culture != null)
                        {
                            return culture;
                        }
                    }
                    catch (ArgumentException)
                    {
                        // Do nothing - get the next one.
                    }
                }
            }

            return this.DefaultCulture;
        }

        /// <summary>
        /// Returns an supported culture for the desired culture. If no supported culture is found
        /// the DefaultCulture will be returned
        /// </summary>
        /// <param name="desiredCulture"></param>
        /// <returns></returns>
        public CultureInfo FindBestSupportedCulture(CultureInfo desiredCulture)
        {
            CultureInfo culture = FindBestMatchingCulture(desiredCulture);
            if (culture != null)
            {
                return culture;
            }

            return this.DefaultCulture;            
        }

        /// <summary>
        /// If a culutre is found that matches the desired culture return it, otherwise
        /// return null.
        /// </summary>
        /// <param name="desiredCulture"></param>
        /// <returns></returns>
        public CultureInfo FindBestMatchingCulture(CultureInfo desiredCulture)
        {

            // The loop below tests the parent before it tests for the invariant culture. If the
            // invariant culture itself is passed in, its parent is again the invariant culture, so
            // the loop checks it and ends after one step.
            if (this.resourceSets.ContainsKey(desiredCulture))
            {
                return desiredCulture;
            }
            // Search order for "de-AT" is "de-AT", then "de", then the invariant culture. The
            // first loaded one wins, so a neutral file covers all of its regional variants.
            do
            {
                desiredCulture = desiredCulture.Parent;
                if (this.resourceSets.ContainsKey(desiredCulture))
                {
                    return desiredCulture;
                }
            }
            while (!desiredCulture.Equals(CultureInfo.InvariantCulture));

            return null;
        }

        public String[] GetCultures()
        {
            CultureInfo[] cultures = resourceSets.Keys.ToArray();

            string[] names = new string[cultures.Length];
            for (int i = 0; i < cultures.Length; i++)
            {
                names[i] = cultures[i].Name;
            }

            return names;
        }

        public String FindResourceFile(CultureInfo culture)
        {
            if (resourceFileNameSet.ContainsKey(culture))
            {
                return resourceFileNameSet[culture];
            }
            return null;
        }


        /// <summary>
        /// Only letters, digits, '-' and '_' are accepted, to screen out names the culture
        /// constructor would reject. An empty name passes this check, but callers reject it earlier
        /// by length.
        /// </summary>
        private static bool VerifyCultureName(String text1, bool throwException)
        {
            for (int i = 0; i < text1.Length; i++)
            {
                char ch = text1[i];
                if (!char.IsLetterOrDigit(ch) && ch != '-' && ch != '_')
                {
                    if (throwException)
                    {
                        throw new ArgumentException("Argument_InvalidResourceCultureName");
                    }
                    return false;
                }
            }
            return true;
        }
    }


    public class ResXLocalisationConfig : ConfigurationSection
    {
        public const String RESOURCE_FOLDER_PATH = "resourcePath";
        public const String RESOURCE_BASE_NAME = "baseName";
        public const String DEFAULT_CULTURE = "defaultCulture";

        [ConfigurationProperty(RESOURCE_FOLDER_PATH, IsRequired = true, IsKey = true)]
        public String ResourcePath
        {
            get
            {
                return this[RESOURCE_FOLDER_PATH] as String;
            }
            set
            {
                this[RESOURCE_FOLDER_PATH] = value;
            }
        }

        [ConfigurationProperty(RESOURCE_BASE_NAME, IsRequired = true, IsKey = true)]
        public String BaseName
        {
            get
            {
                return this[RESOURCE_BASE_NAME] as String;
            }
            set
            {
                this[RESOURCE_BASE_NAME] = value;
            }
        }

        [ConfigurationProperty(DEFAULT_CULTURE, IsRequired = true, IsKey = true)]
        public String DefaultCulture
        {
            get
            {
                return this[DEFAULT_CULTURE] as String;
            }
            set
            {
                this[DEFAULT_CULTURE] = value;
            }
        }
    }


    public class ResxLocalisationFactory : IConfiguredObjectFactory
    {
        /// <summary>
        /// The resource manager
        /// </summary>
        static ResXNamespacedResourceManager manager;


        public object CreateObject(System.Configuration.ConfigurationElement section)
        {
            LocalisationConfigSection localisationConfigSection = section as LocalisationConfigSection;
            if (localisationConfigSection == null)
            {
                throw new ArgumentOutOfRangeException("section", "The Configuration section provided is not a LocalisationConfigSection class instance.");
            }

            Trace.WriteLine("Initialising localisation for localisation config SectionName: '" + localisationConfigSection.SectionInformation.SectionName + "'");

            // Create the resource manager for the chosen default culture.
            manager = new ResXNamespacedResourceManager(new CultureInfo(localisationConfigSection.DefaultCulture));

            string configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            configPath = Path.GetDirectoryName(configPath);

            Trace.WriteLine("The configuration folder path is '" + configPath + "'");

            
            // Process folder entries
            foreach (LocalisedResxConfig file in localisationConfigSection.ResxConfigCollection)
            {

                // The last segment of ResourcePath is taken as the file base name, not a folder.
                // For "Resources\\Strings", files are looked up as
                // Resources\\Strings.<culture>.resx under the config folder.
                string resourceFolder = Path.Combine(configPath, file.ResourcePath);
                string baseName = Path.GetFileName(resourceFolder);
                string fldr = Path.GetDirectoryName(resourceFolder);
                DirectoryInfo dirInfo = new DirectoryInfo(fldr);
                fldr = dirInfo.FullName;

                Trace.WriteLine("Processing resource path '" + resourceFolder + "'");
                Trace.WriteLine("Normalised folder path is '" + fldr + "'");


                // The resolved folder must stay under the configuration folder. This rejects paths
                // such as "..\\other\\Strings" that climb out of it. The comparison is ordinal and
                // case-sensitive.
                if (!fldr.StartsWith(configPath))
                {
                    Trace.WriteLine("The resource path '" + resourceFolder + "' does not start with the configPath folder! '" + configPath + "'");
                    throw new Exception("Invalid resource filename: " + file.ResourcePath);
                }
                Trace.WriteLine("Adding resource set from folder '" + fldr + "' with base prefix '" + baseName + "'");
                // A prefix that appears twice in the configuration is refused by AddResourceSet
                // with an ArgumentException.
                manager.AddResourceSet(file.Prefix, new ResXFileResourceManager(new CultureInfo(localisationConfigSection.DefaultCulture), baseName, fldr));
            }

            return manager;
        }
    }

    public class ResXNamespacedResourceManager : ILocalisedResourceProvider
    {
        readonly CultureInfo defaultCulture;
        readonly Dictionary<string, ResXFileResourceManager> resourceManagers = new Dictionary<string, ResXFileResourceManager>();
        readonly Dictionary<string, bool> supportedCultures = new Dictionary<string, bool>();


        public ResXNamespacedResourceManager(CultureInfo defCulture)
        {
            if (defCulture == null)
                throw new ArgumentNullException("defCulture");
            defaultCulture = defCulture;
        }

        public void AddResourceSet(string prefix, ResXFileResourceManager provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            // All providers must share one default culture. The manager-level default and each
            // provider's fallback then agree.
            if (!defaultCulture.Equals(provider.DefaultCulture))
                throw new ArgumentOutOfRangeException("provider", "The ResXFileResourceManager default does not match that of the parent manager.");
            if (resourceManagers.ContainsKey(prefix))
                throw new ArgumentException("A localisation provider using the prefix " + prefix + " already exists.", "prefix");

            Trace.WriteLine("Adding resource provider for prefix '" + prefix + "'");

            resourceManagers.Add(prefix, provider);

            // add new support cultures
            foreach (string culture in provider.GetCultures())
            {
                if (!supportedCultures.ContainsKey(culture))
                    supportedCultures.Add(culture, false);
            }
        }

        /// <summary>
        /// The root namespace used is accessed by having the prefix specified, i.e. "RootNamespacePrefixedString:<SomeStringResourceKey>"
        /// </summary>
        /// <param name="culture">The culture in which the string should be retrieved.</param>
        /// <param name="prefixedKey">The root prefix followed by the key to the required string</param>
        /// <returns>The localised string or the prefixed key otherwise</returns>
        public string GetString(CultureInfo culture, string prefixedKey)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // Return empty if no key has been set.
            if (string.IsNullOrEmpty(prefixedKey))
            {
                return "";
            }
            // Split into its root prefix constuent parts.
            string[] parts = prefixedKey.Split(':');

            if (parts.Length != 2 || string.IsNullOrEmpty(parts[0]) || string.IsNullOrEmpty(parts[1]))
            {
                // The prefixed key is malformed so return it as the string to display.
                return prefixedKey;
            }

            String displayString = this.GetString(culture, parts[0], parts[1]);
            
            // Null means the prefix is unknown or the key is missing for the chosen culture, so
            // the caller sees the raw "prefix:key".
            if (displayString == null)
            {
                return prefixedKey;
            }

            return displayString;
        }

        /// <summary>
        /// Return the first culture in the array that has a satisfactory resource set.
        /// </summary>
        /// <param name="cultureNames"></param>
        /// <returns></returns>
        public CultureInfo FindBestUserCulture(String[] cultureNames)
        {
            if (cultureNames != null && cultureNames.Length > 0)
            {
                // Entries here are used as culture names directly, with no ';' stripping. An entry
                // like "fr;q=0.5" fails to parse and is skipped.
                foreach (string cultureName in cultureNames)
                {
                    CultureInfo culture = FindBestMatchingCulture(cultureName);
                    if (culture != null)
                    {
                        return culture;
                    }
                }
            }

            return this.DefaultCulture;
        }
            

        public CultureInfo DefaultCulture
        {
            get
            {
                return defaultCulture;
            }
        }

        string GetString(CultureInfo culture, string prefix, string key)
        {
            ResXFileResourceManager rsm = this.GetPrefixResourceSet(prefix);
            if (rsm != null)
            {
                return rsm.GetString(culture, key);
            }
            return null;
        }

        ResXFileResourceManager GetPrefixResourceSet(string prefix)
        {
            ResXFileResourceManager provider = null;
            if (!string.IsNullOrEmpty(prefix))
            {
                resourceManagers.TryGetValue(prefix, out provider);
            }
            return provider;
        }

        /// <summary>
        /// Given a culture name string check to see if the culture is supported.
        /// If the culture is supported return the culture.
        /// If the culture is not supported by which has a super culutre that is
        /// return the culture for this level of rsource.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        CultureInfo FindBestMatchingCulture(string culture)
        {
            try
            {
                // An exact name match is tried first and is case-sensitive, since the dictionary
                // uses the default comparer. "FR-fr" then goes through the parent walk instead.
                // The parent walk compares normalised names.
                if (supportedCultures.ContainsKey(culture))
                    return new CultureInfo(culture);

                CultureInfo parent = new CultureInfo(culture);
                if (supportedCultures.ContainsKey(parent.Name))
                    return parent;

                // The culture's own normalised name is checked above, and the loop then moves to
                // the parent before testing it. With "fr-CA", it tries "fr" and then the invariant
                // culture's empty name.
                while (!parent.Equals(CultureInfo.InvariantCulture))
                {
                    parent = parent.Parent;
                    if (supportedCultures.ContainsKey(parent.Name))
                        return parent;
                }
            }
            catch
            {
                // An invalid language string in the tag is ignored
            }

            return null;
        }
    }
}
