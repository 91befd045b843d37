using System;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;


namespace Obrotro.WI.ConfigManagement
{
    /// <summary>
    /// Provides access to the parts of SiteMgr.exe that are used by this instance of 
    /// Obrotro.WI.ConfigManagement. The location and type name of the site manager are read from the registry,
    /// the type is loaded through reflection and its 'runFromASC' entry point is invoked with a command line.
    /// The output, error and warning strings are then read back from the same instance.
    /// When the registered type name starts with "Mock", a mock site manager is in use and no version check is made.
    /// Callers of methods within this class should not have to pay any attention to which class 
    /// (SiteMgr or MockSiteMgr) was loaded.
    /// Other users are encouraged to use the encapsulated type of object returned by the public 
    /// functions, rather than parsing the strings themselves, in case future versions of 
    /// SiteMgr.exe return different strings.
    /// </summary>
    public class LocalSiteManager
    {
        /// <summary>
        /// The filename to use when SiteMgr.exe is creating a site and wants to save a log 
        /// of the process in the same place it saves its binary.
        /// </summary>
        private const string SITE_CREATION_LOG_FILE_NAME = "newsitelog.txt";

        /// <summary>
        /// The filename to use when SiteMgr.exe is modifying a site and wants to save a log 
        /// of the process in the same place it saves its binary.
        /// </summary>
        private const string SITE_MODIFICATION_LOG_FILE_NAME = "modifysitelog.txt";

        #region constants relevant to site manager location
        /// <summary>
        /// This is the base of the registry key for SiteTool
        /// </summary>
        private const string BASE_REG_KEY_PATH =
            @"SOFTWARE\Obrotro\Web Interface";

        /// <summary>
        /// The registry value in <see cref="BASE_REG_KEY_PATH"/>\version that states the full path of SiteTool
        /// </summary>
        private const string SITE_TOOL_PATH_REG_VALUE = "Site Tool Path";

        /// <summary>
        /// The classname of SiteTool.
        /// </summary>
        private const string SITE_TOOL_CLASS_REG_VALUE = "Site Tool Class";

        /// <summary>
        /// The registry value in <see cref="BASE_REG_KEY_PATH"/>\version that states the location of the common files.
        /// </summary>
        protected const string COMMON_FILES_LOCATION_REG_VALUE = "Common Files Location";

        /// <summary>
        /// The name of the SiteTool binary.
        /// </summary>
        private const string SITEMGR_DEFAULT_NAME = "sitemgr.exe";
        #endregion

        #region keys specific to this dll        
        /// <summary>
        /// Specifies that the site being configured should be registered as the 
        /// default site for hosting content
        /// </summary>
        private const string WI_DEFAULT_SITE = "WIDefaultSite";

        /// <summary>
        /// The site configuration file
        /// </summary>
        private const string CONFIG = "Config";

        /// <summary>
        /// The key for the ADFS service URL config setting
        /// </summary>
        private const string ADFS_SERVICE_URL = "ADFSServiceURL";
        
        /// <summary>
        /// The key for the ADFS return URL config setting
        /// </summary>
        private const string ADFS_RETURN_URL = "ADFSReturnURL";

        /// <summary>
        /// The key for the ADFS cookie path config setting
        /// </summary>
        private const string ADFS_COOKIE_PATH = "ADFSCookiePath";        
        
        /// <summary>
        /// Represents 'yes' in SiteMgr.
        /// </summary>
        private const string YES = "Yes";

        /// <summary>
        /// Represents 'no' in SiteMgr.
        /// </summary>
        private const string NO = "No";

        /// <summary>
        /// Represents 'on' in SiteMgr.
        /// </summary>
        private const string ON = "On";

        /// <summary>
        /// Represents 'off' in SiteMgr.
        /// </summary>
        private const string OFF = "Off";

        /// <summary>
        /// Specifies the authentication point to use.  See the other AP_* memeber variables.
        /// </summary>
        public const string AUTH_POINT = "AuthenticationPoint";

        /// <summary>
        /// Use WI as the authentication point.
        /// </summary>
        public const string AP_WI = "WebInterface";

        /// <summary>
        /// Use Access Gateway as the authentication point.
        /// </summary>
        public const string AP_AG = "AccessGateway";

        /// <summary>
        /// Use ADFS as the authentication point.
        /// </summary>
        public const string AP_ADFS = "ADFS";

        /// <summary>
        /// Use a 3rd party as the authentication point.
        /// </summary>
        public const string AP_3RDPARTY = "3rdParty";

        /// <summary>
        /// Specifies the authentication point as the web server (do not add an authentiction screen through WI).
        /// </summary>
        public const string AP_WEBSERVER = "WebServer";

        /// <summary>
        /// Specifies the URI to use when authenticating through Access Gateway.
        /// </summary>
        private const string AG_AUTH_SERVICE_URL = "AGAuthServiceURL";

        /// <summary>
        /// Specifies whether to prompt the user for a password after authentication through Access Gateway.
        /// </summary>
        private const string AG_PROMPT_PASSWORD = "AGPromptPassword";

        /// <summary>
        /// Specifies the AG authentication method to use.
        /// </summary>
        private const string AG_AUTH_METHOD = "AGAuthenticationMethod";        
        #endregion

        /// <summary>
        /// The exit code from SiteTool.exe that signifies failure due to insufficient privileges.
        /// </summary>
        private const int SITEMGR_EXIT_CODE_INSUFFICIENT_PRIVILEGES = 253;

        /// <summary>
        /// Full path to folder that the binary is in. 
        /// </summary>
        internal string m_BinaryFolder;
        /// <summary>
        /// The full path of the binary.
        /// </summary>
        private string m_BinaryLocation;
        /// <summary>
        /// The loaded version of the binary's type, if it is loadable.
        /// </summary>
        protected Type m_SiteMgr;

        /// <summary>
        /// Creates an instance of SiteMgr - either SiteMgr.exe or MockSiteMgr.dll, as the setup dictates.
        /// </summary>
        public LocalSiteManager()
        {
            // find the correct key:
            m_BinaryLocation = GetBinaryLocation();
            // A missing registry value yields null here, so the check runs before any assembly
            // load and reports the missing entry as its own category rather than as a start
            // failure.
            if (m_BinaryLocation == null)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.REGISTRY_ENTRY_MISSING));
            }

            #region attempt to run SiteMgr.exe -q which is a main-less way of loading the binary
            // The type name is read before the try block, so registry failures while reading it
            // are not wrapped by the catch handlers below; a null name would make GetType throw
            // inside the try and surface as FAILED_TO_START.
            string typeName = SiteMgrTypeName;

            // try to launch & version check sitemgr.          
            try
            {
                // use reflection to create an instance of the correct type.
                Assembly siteMgrAssembly = Assembly.LoadFrom(m_BinaryLocation);
                // The case-sensitive lookup with throwOnError set means an unknown type name
                // throws here and is reported as FAILED_TO_START by the general catch.
                m_SiteMgr = siteMgrAssembly.GetType(typeName, true, false);

                // if we don't want to version check because we're using the mock assembly
                if (typeName.StartsWith("Mock")) return;

                // version check SiteMgr.exe.
                string outString = null;
                // The "-q" call is used only for its success or failure; its output is discarded.
                // A nonzero exit code or any error text makes Launch throw
                // LocalSiteManagerException, which the handler below turns into a category.
                Launch("-q", out outString);
            }
            catch (FileLoadException)
            {
                // FileLoadException from LoadFrom is reported as access denied, not as a start
                // failure, so callers such as WIManagement can tell the two apart.
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.ACCESS_DENIED));
            }
            catch (LocalSiteManagerException exSiteMgrReturnedError)
            {
                // Exit code 253 from the version check is the only case mapped to ACCESS_DENIED;
                // every other reported error, including a parsed error string with exit code 0,
                // becomes FAILED_TO_START.
                LocalSiteManagerError.Category category = exSiteMgrReturnedError.Error.ExitCode == SITEMGR_EXIT_CODE_INSUFFICIENT_PRIVILEGES
                                                           ? LocalSiteManagerError.Category.ACCESS_DENIED
                                                           : LocalSiteManagerError.Category.FAILED_TO_START;

                // The original exit code and error string are dropped here; only the category is
                // passed on.
                throw new LocalSiteManagerException(new LocalSiteManagerError(category));
            }
            catch (Exception)
            {
                // Any other failure during load or version check, such as a missing type or a bad
                // image, is reported as FAILED_TO_START.
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_TO_START));
            }
            #endregion
        }

        /// <summary>
        /// Gets the full path of the version of site-manager we're using
        /// </summary>
        protected virtual string GetBinaryLocation()
        {
            // The key path is recomputed from the registry on every call through
            // SiteMgrRegKeyPath, so this reflects the highest installed revision at call time.
            return GetRegistryEntry(SiteMgrRegKeyPath, SITE_TOOL_PATH_REG_VALUE);
        }

        /// <summary>
        /// The folder where the binaries live. This is also where the
        /// creation and modification logs are written.
        /// </summary>
        /// <returns></returns>
        internal virtual string GetBinaryFolder()
        {
            // The folder is looked up once and cached. A null result is not cached, so the lookup
            // repeats until it succeeds.
            if (m_BinaryFolder == null)
            {
                // When the value is missing this stays null, and the log path built by callers
                // becomes "\newsitelog.txt" or "\modifysitelog.txt".
                m_BinaryFolder = GetRegistryEntry(SiteMgrRegKeyPath, COMMON_FILES_LOCATION_REG_VALUE);
            }
            return m_BinaryFolder;
        }

        /// <summary>
        /// retrieve a specific registry key and value from the local machine
        /// </summary>
        protected virtual string GetRegistryEntry(string path, string valueName)
        {
            string result = null;
            // The key is opened read-only and never disposed here. A missing key gives null and a
            // non-string value gives null through the "as" cast, so callers see both as "not
            // found".
            RegistryKey newKey = Registry.LocalMachine.OpenSubKey(path);
            if (newKey != null)
            {
                result = newKey.GetValue(valueName) as string;
            }
            return result;
        }

        /// <summary>
        /// Gets the registry key path of the site manager version in use.
        /// </summary>
        protected virtual string SiteMgrRegKeyPath
        {
            get
            {
                // The key path is not cached; each access enumerates the subkeys under the base
                // key again.
                return findSitemgrRegKey();
            }
        }

        /// <summary>
        /// The name of the type as given by site-manager. Can be overridden to point at other
        /// versions of the site manager.
        /// </summary>
        protected virtual string SiteMgrTypeName
        {
            get
            {
                // Overrides can return a name starting with "Mock" to skip the version check in
                // the constructor.
                return GetRegistryEntry(SiteMgrRegKeyPath, SITE_TOOL_CLASS_REG_VALUE);
            }
        }

        #region Public instance methods, responsible for calls to Obrotro.WI.ConfigManagement.SiteMgr
        /// <summary>
        /// Returns all DeliveryServices on the local machine via sitemgr.
        /// </summary>
        /// <returns>All sites found on machine.</returns>
        public LocalSite[] GetWISites()
        {
            const string LIST_WI_SITES_COMMAND = "-i";

            // launch the requisite command and read its output
            string warnings;
            // Warnings from the listing are read but discarded. Launch throws if the site manager
            // reports an error, so an empty listing means no sites, not a failure.
            StringReader reader = new StringReader(Launch(LIST_WI_SITES_COMMAND, out warnings));

            ArrayList sites = new ArrayList();
            string thisLine;
            string[] lineParts;

            while ((thisLine = reader.ReadLine()) != null)
            {
                // Each line must have exactly six tab-separated fields; one malformed line aborts
                // the whole enumeration instead of skipping just that line.
                lineParts = thisLine.Split('\t');

                // we're expecting, 
                // [0] siteid:path, 
                // [1] site type, 
                // [2] is accessible (can get config file without credentials), 
                // [3] site-specific version number
                // [4] path having made the path canonical
                // [5] is it the default web site)
                if (lineParts.Length != 6)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_WI_SITE_ENUMERATION));
                }

                try
                {
                    // Field 0 has the form "siteid:path", for example "1:/Obrotro/XenApp", which
                    // gives ID 1 and path "/Obrotro/XenApp". If there is no ':', IndexOf returns
                    // -1 and Substring throws, which is reported as an enumeration failure.
                    int iisSiteId = lineParts[0].IndexOf(':');
                    IISSite webSite = new IISSite(int.Parse(lineParts[0].Substring(0, iisSiteId)), null);

                    string path = lineParts[0].Substring(iisSiteId + 1);
                    // Site-type strings other than "WI", "DAC" and "PNA" leave the type as Unknown
                    // instead of failing.
                    SiteType type = Obrotro.WI.ConfigModel.SiteType.Unknown;

                    if ("WI" == lineParts[1])
                    {
                        type = Obrotro.WI.ConfigModel.SiteType.WI;
                    }
                    else if ("DAC" == lineParts[1])
                    {
                        type = Obrotro.WI.ConfigModel.SiteType.DAC;
                    }
                    else if ("PNA" == lineParts[1])
                    {
                        type = Obrotro.WI.ConfigModel.SiteType.PNA;
                    }

                    // the site manager doesn't always return a path with a trailing '\'
                    // however we need for it to be always so for this class when it is asked
                    // for the various paths relating to the site - site log, site config, etc...
                    // therefore we add the '\' manually (if required).
                    string currentSitePath = lineParts[4];
                    // The check for an empty path is already covered by EndsWith, since an empty
                    // string does not end with a backslash; either way an empty path becomes "\".
                    if (currentSitePath.Length == 0 || !currentSitePath.EndsWith(@"\"))
                    {
                        currentSitePath += @"\";
                    }

                    // Only the exact, case-sensitive text "Default" in field 5 marks the default
                    // web site.
                    bool defaultWebSite = "Default".Equals(lineParts[5]);
                    // A DirectoryNotFoundException raised while building the site is the one
                    // failure that skips just that line; any other exception aborts the whole
                    // enumeration.
                    LocalSite newSite = new LocalSite(this, webSite, path, type, currentSitePath, defaultWebSite);
                    sites.Add(newSite);
                }
                catch (DirectoryNotFoundException)
                {
                    // the site's folder no longer exists. Just carry on to the next line
                }
                catch (Exception)
                {
                    // Parse and format errors are collapsed into one category, and the original
                    // exception is not kept.
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_WI_SITE_ENUMERATION));
                }
            }

            // This returns an empty array, not null, when there are no sites.
            LocalSite[] siteResults = (LocalSite[])sites.ToArray(typeof(LocalSite));

            return siteResults;
        }

        /// <summary>
        /// Creates a site
        /// </summary>
        /// <param name="siteCreationInfo">Site creation parameters</param>
        /// <param name="warnings">warnings, if any</param>
        public void CreateSite(SiteCreationInfo siteCreationInfo, out string warnings)
        {
            // No null check is made here, unlike in ModifySite. A null argument, or a null
            // WebSite, throws NullReferenceException. WIManagement.CreateNewSite checks Valid
            // first, which ensures WebSite and Path are non-null.
            SiteType siteType = siteCreationInfo.Type;
            string path = siteCreationInfo.Path;
            int webSiteId = siteCreationInfo.WebSite.ID;
            bool makeDefault = siteCreationInfo.MakeDefault;

            // populate the command line args object
            CommandLineArgs parameters = new CommandLineArgs();
            // The destination argument name depends on the site type; what FromSiteType does with
            // Unknown is decided by that helper, not here.
            SiteSpecificCmdLineArgs args = SiteSpecificCmdLineArgs.FromSiteType(siteType);
            // The destination value is "id:path", with spaces, quotes and backslashes in the path
            // escaped. For example, ID 1 with path "a b" gives "1:a\ b".
            parameters.Add(args.DestinationArg, webSiteId + ":" + EscapeString(path));

            // WIDefaultSite is sent only for WebInterface sites, so MakeDefault is ignored for the
            // other types.
            if (siteType == Obrotro.WI.ConfigModel.SiteType.WI)
            {
                // this option not supported when creating a Desktop Applicaiton Consolidation site or PNA site.
                parameters.Add(WI_DEFAULT_SITE, (makeDefault ? YES : NO));
            }


            // handle all of the Authentication settings (creating an authentication point)
            if (siteCreationInfo.AuthPoint is AuthPointWI)
            {
                // Only the first matching branch is used. A null auth point, or a type not listed
                // here, sends no AuthenticationPoint key, which leaves the choice to the site
                // manager.
                parameters.Add(AUTH_POINT, AP_WI);
            }
            else if (siteCreationInfo.AuthPoint is AuthPointAG)
            {
                AuthPointAG ap = (AuthPointAG)siteCreationInfo.AuthPoint;

                parameters.Add(AUTH_POINT, AP_AG);
                // Unlike the path, the URL and cookie path values are not escaped. A comma or '='
                // in them would change how the key=value list is split.
                parameters.Add(AG_AUTH_SERVICE_URL, ap.AuthServiceURL);
                parameters.Add(AG_PROMPT_PASSWORD, ap.PromptPassword ? ON : OFF);
                parameters.Add(AG_AUTH_METHOD, ap.AuthenticationMethod.ToString());
            }
            else if (siteCreationInfo.AuthPoint is AuthPointADFS)
            {
                AuthPointADFS ap = (AuthPointADFS)siteCreationInfo.AuthPoint;

                parameters.Add(AUTH_POINT, AP_ADFS);
                // The ADFS service URL key is defined but not sent here; only the return URL and
                // cookie path are passed.
                parameters.Add(ADFS_RETURN_URL, ap.ReturnURL);
                parameters.Add(ADFS_COOKIE_PATH, ap.CookiePath);                
            }
            else if (siteCreationInfo.AuthPoint is AuthPoint3rdParty)
            {
                // Third-party and web-server authentication points carry no further settings.
                parameters.Add(AUTH_POINT, AP_3RDPARTY);
            }
            else if (siteCreationInfo.AuthPoint is AuthPointWebServer)
            {
                parameters.Add(AUTH_POINT, AP_WEBSERVER);
            }

            // call to site manager
            string command = String.Format("-c \"{0}\"", parameters);

            // set log file path for site creation specifically
            string fileName = string.Format(@"{0}\{1}", GetBinaryFolder(), SITE_CREATION_LOG_FILE_NAME);
            // The log file path is escaped and then wrapped in quotes, so a path with spaces
            // reaches the site manager as one argument.
            command += String.Format(" -g \"{0}\"", EscapeString(fileName));

            // Launch throws LocalSiteManagerException on a nonzero exit code or any error text;
            // warnings is null when none were reported.
            Launch(command, out warnings);
        }

        /// <summary>
        /// Modifies an existing site based on the parameters held in the specified site creation info object.
        /// </summary>
        public void ModifySite(SiteCreationInfo siteCreationInfo, out string warnings)
        {
            // Unlike CreateSite, this checks for null explicitly. WebSite is still dereferenced
            // without a check.
            if (siteCreationInfo == null)
            {
                throw new ArgumentNullException("siteCreationInfo");
            }

            SiteType siteType = siteCreationInfo.Type;
            string path = siteCreationInfo.Path;
            int webSiteId = siteCreationInfo.WebSite.ID;

            // create command line args object, prepopulated with the destination
            CommandLineArgs parameters = new CommandLineArgs();
            SiteSpecificCmdLineArgs args = SiteSpecificCmdLineArgs.FromSiteType(siteType);
            // Modification identifies the existing site with CurrentArg rather than
            // DestinationArg, using the same "id:path" form.
            parameters.Add(args.CurrentArg, webSiteId + ":" + EscapeString(path));

            // add the AG authentication method, if the site type currently has AG authentication.
            AuthPointAG ap = siteCreationInfo.AuthPoint as AuthPointAG;
            // Only the AG authentication method can be changed through this call; other auth
            // points and the MakeDefault flag are not sent.
            if (ap != null)
            {
                parameters.Add(AG_AUTH_METHOD, ap.AuthenticationMethod.ToString());
            }

            // call to site manager
            string command = String.Format("-n \"{0}\"", parameters);

            // set log file path for site modification specifically
            string fileName = string.Format(@"{0}\{1}", GetBinaryFolder(), SITE_MODIFICATION_LOG_FILE_NAME);
            // Modification logs go to their own file in the common files folder, so they do not
            // overwrite the creation log.
            command += String.Format(" -g \"{0}\"", EscapeString(fileName));

            Launch(command, out warnings);
        }
        
        #endregion

        #region helpers for sitemgr binary location lookup
        /// <summary>
        /// Build the full path string of the sitetool, using the current major:minor version number and the 
        /// biggest (revision number) value found in the registry for that major.minor pair.
        /// </summary>
        /// <returns>The path to where this MR's SiteTool binary lives.</returns>
        private string findSitemgrRegKey()
        {
            // get the major & minor versions.
            string mmVersion = LocalSiteManagerVersion.MajorMinorVersion;

            try
            {
                // The key is opened read-only and not disposed. If the base key is missing, the
                // fallback path with revision 0 is returned.
                RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(BASE_REG_KEY_PATH);
                if (parentKey != null)
                {
                    // maxRev starts at 0, so when no revision subkey parses, the result is
                    // "major.minor.0".
                    int maxRev = 0;
                    // get all of the subkeys in the given root key.
                    string[] subKeyNames = parentKey.GetSubKeyNames();
                    if (subKeyNames != null)
                    {
                        // for each of the subkeys beginning with the major.minor version
                        List<int> revs = new List<int>();
                        foreach (string subKeyName in subKeyNames)
                        {
                            // StartsWith is a plain prefix match, so for a prefix such as "5.1" a
                            // subkey like "5.10.3" also matches and its revision 3 is counted.
                            if (subKeyName.StartsWith(mmVersion))
                            {
                                // get the revision value and parse it
                                try
                                {
                                    string[] versionParts = subKeyName.Split('.');
                                    if(versionParts.Length == 3)
                                        revs.Add(int.Parse(versionParts[2]));
                                }
                                catch
                                {
                                }
                            }
                        }

                        // attempt to find the highest.
                        foreach (int rev in revs)
                        {
                            // For revisions {2, 7, 4} the result is 7, giving for example "5.1.7".
                            // The ">=" comparison makes duplicates harmless.
                            if (rev >= maxRev)
                            {
                                maxRev = rev;
                            }
                        }

                        // return the path BASE_REG_KEY_PATH\Major.Minor.Rev
                        return BASE_REG_KEY_PATH + @"\" + mmVersion + "." + maxRev;
                    }
                }
            }
            catch
            {
            }

            // this won't exist, but the caller will detect this and report appropriately.
            return BASE_REG_KEY_PATH + @"\" + mmVersion + "." + 0;
        }
        #endregion

        /// <summary>
        /// From the absolute URL of the file, get the full URL that would point to this file on IIS.
        /// This is used to suggest a full URL when creating a new site (users don't have to supply one)
        /// <example>IISSite: index 1, name 'Default Web Site'
        /// path: C:\Inetpub\wwwroot\WebInterface\PNAgent
        /// returns: http://localhost/WebInterface/PNAgent
        /// </example>
        /// </summary>
        /// <param name="iisSite">The site on IIS that the path belongs to.</param>
        /// <param name="sitePath">The file system path of the site</param>
        /// <returns>The URL that this file system path belongs to.</returns>
        public string SuggestFullURL(IISSite iisSite, string sitePath)
        {
            // The output of "-url" is taken as the whole suggested URL; warnings are discarded.
            const string SUGGEST_URL_PARAM = "-url";
            string result = null;

            // escape the strings that might include spaces.
            string siteDescriptorInput = SUGGEST_URL_PARAM + " " + iisSite.ID + ":" + EscapeString(sitePath);

            // call the site manager
            string warnings;
            string outString = Launch(siteDescriptorInput, out warnings);
            // Trim removes the trailing newline the site manager writes; Launch has already thrown
            // if an error was reported.
            result = outString.Trim();

            return result;
        }

        /// <summary>
        /// Returns an IEnumerable collection of the IIS web sites that exist on the local system.
        /// </summary>
        /// <returns>The web sites on this machine.</returns>
        public IISSite[] GetIISSites()
        {
            IISSite[] sites = null;

            // launch sitemgr to retrieve some objects.
            string warnings = null;
            string outString = Launch("-iis", out warnings);
            StringReader reader = new StringReader(outString);
            ArrayList al = new ArrayList(5);

            string thisLine;
            string[] lineInNamedArray;
            while ((thisLine = reader.ReadLine()) != null)
            {
                lineInNamedArray = thisLine.Split('\t');
                // Each line must be "id<TAB>name"; a name containing a tab therefore breaks the
                // enumeration.
                if (lineInNamedArray.Length != 2)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
                }

                try
                {
                    // A non-numeric ID throws, and any exception is mapped to
                    // FAILED_IIS_SITE_ENUMERATION.
                    IISSite newSite = new IISSite(int.Parse(lineInNamedArray[0]), lineInNamedArray[1]);
                    al.Add(newSite);
                }
                catch (Exception)
                {
                    throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
                }
            }
            sites = (IISSite[])al.ToArray(typeof(IISSite));

            // An empty list is treated as an error rather than returned, so callers never receive
            // an empty array from this method.
            if (sites.Length == 0)
            {
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.NO_IIS_SITES));
            }

            return sites;
        }

        #region helper functions to launch

        /// <summary>
        /// Launch site-manager in the form 'runFromASC' (which runs the command line but doesn't return 1-line result strings).
        /// Directly provides output, warnings, and exception barrier
        /// </summary>
        /// <param name="commandLine"></param>
        /// <param name="warnings"></param>
        /// <returns></returns>
        internal string Launch(string commandLine, out string warnings)
        {
            string output;
            try
            {
                // The lock covers creation, the run and reading the results, so concurrent calls
                // on this instance run one at a time and each reads only its own instance's
                // strings.
                lock (this)
                {
                    // a new instance is created for every call, as would happen if this was a normal exe where the main function
                    // (runFromASC) was called. 
                    object sm = m_SiteMgr.InvokeMember(
                        null, 
                        BindingFlags.CreateInstance,
                        null,
                        null,
                        null);

                    // launch site-manager with the specified commandline
                    int exitCode = (int)m_SiteMgr.InvokeMember(
                        "runFromASC",
                        BindingFlags.InvokeMethod,
                        null,
                        sm,
                        new object[] { commandLine });

                    // standard streams
                    output = (string)m_SiteMgr.InvokeMember("getOutputString", BindingFlags.InvokeMethod,
                        null,
                        sm,
                        new object[] { });

                    // The output, error and warning strings are read from the same instance that
                    // ran the command. Calling a fresh instance would return another object's
                    // state.
                    string errorString = (string)m_SiteMgr.InvokeMember("getErrorString", BindingFlags.InvokeMethod,
                        null,
                        sm,
                        new object[] { });

                    // there might be more than one warning, so this needs further parsing
                    // to a localised string.
                    warnings = (string)m_SiteMgr.InvokeMember("getWarningString", BindingFlags.InvokeMethod,
                        null,
                        sm,
                        new object[] { });

                    // trim the warnings
                    warnings = warnings.Trim();

                    // check that it return successfully
                    if (exitCode != 0 || !string.IsNullOrEmpty(errorString))
                    {
                        // Error text alone counts as failure even when the exit code is 0, so
                        // ExitCode may be 0 in a RETURNED_ERROR.
                        throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.RETURNED_ERROR, exitCode, SiteMgrReportParser.Parse(errorString)));
                    }

                    // parse sitemanager's 'warning' output string
                    warnings = SiteMgrReportParser.Parse(warnings);

                    // no warnings are reported as null rather than as an empty string.
                    if (warnings.Length == 0)
                        warnings = null;
                }
            }
            catch (LocalSiteManagerException)
            {
                // Rethrown as-is so its category and exit code survive; without this the general
                // catch below would replace it with FAILED_TO_START.
                throw;
            }
            catch (Exception)
            {
                // Reflection failures, wrong return types and null strings from the site manager
                // all end up as FAILED_TO_START, and the cause is not kept.
                throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_TO_START));
            }

            return output;
        }
        #endregion

        #region helper functions to escape strings
        /// <summary>
        /// Escapes a string for use as part of a command line
        /// </summary>
        /// <param name="inStr"></param>
        /// <returns></returns>
        internal static string EscapeString(string inStr)
        {
            // A null input throws NullReferenceException; callers pass paths unchecked.
            char[] chars = inStr.ToCharArray();
            StringBuilder escapedString = new StringBuilder(chars.Length * 2);

            for (int i = 0; i < chars.Length; i++)
            {
                switch (chars[i])
                {
                    // A backslash is placed before each quote, space and backslash, so for example
                    // C:\a b becomes C:\\a\ b. The output length is at most twice the input
                    // length, which matches the builder capacity.
                    case '"': //"
                    case ' ': //space
                    case '\\':
                        escapedString.Append('\\');
                        break;
                    default:
                        break;
                }
                escapedString.Append(chars[i]);
            }

            return escapedString.ToString();
        }
        #endregion

        #region helper classes
        /// <summary>
        /// Parses SiteMgr report strings into English messages.
        /// </summary>
        class SiteMgrReportParser
        {
            /// <summary>
            /// Holds the sections of the report line being parsed, in the order they appear. 
            /// A section is either a string or an <see cref="ArrayList"/> of arguments.
            /// </summary>
            private ArrayList sections;

            /// <summary>
            /// holds the arguments of the section currently being parsed, if it has any.
            /// </summary>
            private ArrayList args;

            /// <summary>
            /// Gets the english localized message from site manager out-string
            /// </summary>
            public static string Parse(string ReportInString)
            {
                // A new parser per call keeps the sections, args and builder state from leaking
                // between reports.
                SiteMgrReportParser parser = new SiteMgrReportParser();
                return parser.ParseReport(ReportInString);
            }

            private System.Text.StringBuilder thisStringB = new System.Text.StringBuilder();
            private SiteMgrReportParser()
            {
            }

            /// <summary>
            /// Returns a report string, ready for display, based on an unlocalised site-manager message
            /// which is provided via a parameter. Each non-empty line is parsed separately.
            /// </summary>
            private string ParseReport (string ReportInString)
            {
                // A null input makes StringReader throw; Launch only passes strings it has already
                // trimmed or checked.
                StringReader reader = new StringReader(ReportInString);
                string line;
                StringWriter sw = new StringWriter();
                
                while ((line = reader.ReadLine()) != null)
                {                    
                    // Each kept line is written with a trailing newline, so the result is never
                    // null and is empty only when every line is blank.
                    line = line.Trim();

                    //if there is no content, continue to next line
                    if (line.Length == 0)
                        continue;
                    
                    // Lines are parsed independently, but thisStringB is an instance field reset
                    // only by NextSection and NextArg; ParseLine always ends with NextSection, so
                    // nothing carries over to the next line.
                    sw.WriteLine(ParseLine(line));
                }

                return sw.ToString();
            }

            private string ParseLine(string ReportLine)
            {
                char[] chars = ReportLine.ToCharArray();
                // Leftover args are not reset here. They are cleared only by NextSection, which
                // ParseLine always calls at the end of the previous line.
                sections = new ArrayList();
                bool literal = false;
                
                for (int i = 0; i < chars.Length; i++)
                {
                    // A trailing backslash at the end of the line sets literal, but no character
                    // follows, so the backslash is simply dropped.
                    if (literal)
                    {
                        // we are escaping the next char, simply append te next character no matter what it is.
                        thisStringB.Append(chars[i]);
                        literal = false;
                    }
                    else
                    {
                        switch (chars[i])
                        {
                            // Every ':' closes a section, so "Id:a,b:Text" gives ["Id", ["a","b"],
                            // "Text"]. A path such as "C:\x" used as an argument splits unless its
                            // colon is escaped.
                            case ':':
                                // we have reached the last token in the section
                                NextSection();
                                break;
                            // A comma closes the current argument; the arguments are gathered
                            // until the next ':' closes the section as a list.
                            case ',':
                                // we have reached the next argument
                                NextArg();
                                break;
                            case '\\':
                                // we are escaping the next character
                                literal = true;
                                break;
                            default:
                                // just a character to append to the current token in the section.
                                thisStringB.Append(chars[i]);
                                break;
                        }
                    }
                }

                // we have run out of token - add partially built list items and/or arg to sections.
                // section strings may not have been terminated by a comma like argument strings.
                NextSection();

                // From these sections, derive a localized message that the caller will use in a dialog 
                // or on the console.

                if (sections.Count >= 2)
                {
                    IEnumerator enumer = sections.GetEnumerator();

                    enumer.MoveNext();
                    object prefix = enumer.Current;

                    enumer.MoveNext();
                    object ident = enumer.Current;

                    if (sections.Count == 2)
                    {
                        if (prefix is string && ident is string)
                        {
                            // In the two-section form the second part is the message text and
                            // there are no arguments.
                            return LocalizeSiteMgrReport((string)prefix, null, (string)ident);
                        }
                    }
                    else if (sections.Count == 3)
                    {
                        enumer.MoveNext();
                        object suffix = enumer.Current;

                        if (prefix is string && ident is ArrayList && suffix is string)
                        {
                            return LocalizeSiteMgrReport((string)prefix, ((ArrayList)ident).ToArray(), (string)suffix);
                        }
                        else if (prefix is string && ident is string && suffix is string)
                        {
                            // A single argument without a comma stays a plain string, so it is
                            // wrapped here into a one-element array.
                            return LocalizeSiteMgrReport((string)prefix, new object[] { ident }, (string)suffix);
                        }
                    }
                }

                return ReportLine;
            }

            /// <summary>
            /// Add the built-up section output to the end of the <see cref="sections"/> array list.
            /// </summary>
            private void NextSection()
            {
                //See if there are any args
                if (args != null)
                {
                    // The pending text becomes the last argument before the list is stored, so
                    // "a,b" gives ["a","b"] without a trailing comma.
                    NextArg();
                    sections.Add(args);
                    args = null;
                }
                else
                {
                    string sectionString = thisStringB.ToString();
                    // Empty sections are dropped, so "::x" yields one section and counting the
                    // sections no longer shows where the colons were.
                    if (sectionString.Length > 0)
                    {
                        sections.Add(sectionString);
                    }
                }
                thisStringB = new System.Text.StringBuilder();
            }

            /// <summary>
            /// Handles the addition to the list of an argument.
            /// </summary>
            private void NextArg()
            {
                //Add the arg, if it has any contents
                string argString = thisStringB.ToString();
                // An empty argument such as the middle of "a,,b" is skipped. A section of only
                // commas never creates an args list and adds no section.
                if (argString.Length > 0)
                {
                    if (args == null)
                    {
                        args = new ArrayList();
                    }
                    args.Add(argString);
                    // The builder is reset only when something was added; when it is empty there
                    // is nothing to clear.
                    thisStringB = new System.Text.StringBuilder();
                }
            }

            /// <summary>
            /// Localizes sitemgr's result message. 
            /// Known report ids are returned as lookup keys; anything else returns the report string.
            /// </summary>
            private static string LocalizeSiteMgrReport(string ReportId, object[] ReportArgs, string ReportString)
            {
                string localized = null;

                // Only these three IDs map to a key; any other ID, including a known ID in an
                // unrecognised shape, falls back to the site manager's own text.
                if (ReportId != null)
                {
                    if (ReportId.Equals("AutoRegistrationFailedWarning"))
                    {
                        localized = ReportId;
                    }
                    else if (ReportId.Equals("SiteAlreadyExists"))
                    {
                        localized = ReportId;
                    }
                    else if (ReportId.Equals("SiteWithinSiteError"))
                    {
                        //If there is an argument, it specifies the conflicting site. Identify the site name for the conflict and append that to the report key. 
                        string arg = (ReportArgs != null && ReportArgs.Length > 0 ? (string)ReportArgs[0] : string.Empty);
                        // Only the text after the first ':' is kept. Since ParseLine splits
                        // sections on unescaped colons, a colon reaches this point only if it was
                        // escaped with a backslash.
                        int iTemp = arg.IndexOf(':');
                        if (iTemp != -1)
                        {
                            arg = arg.Substring(iTemp + 1);
                        }
                        // For example, the argument "1\:MySite" gives
                        // "SiteWithinSiteError:MySite". With no argument it gives
                        // "SiteWithinSiteError:".
                        localized = ReportId + ":" + arg;
                    }
                }

                if (localized == null)
                {
                    localized = ReportString;
                }

                return localized;
            }
        }

        /// <summary>
        /// An unbounded array of key-&gt;value pairs for building the command line for sitemgr.
        /// The pairs are written as key=value and separated by commas.
        /// </summary>
        class CommandLineArgs : List<KeyValuePair<string, string>>
        {
            /// <summary>
            /// Adds a <see cref="KeyValuePair"/> to the list, using the specified key and value strings.
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            public void Add(string key, string value)
            {
                // Keys and values are not escaped; duplicate keys are kept in insertion order and
                // all of them are written.
                base.Add(new KeyValuePair<string, string>(key, value));
            }

            public override string ToString()
            {
                string[] args = new string[Count];
                for (int i = 0; i < args.Length; i++)
                {
                    KeyValuePair<string, string> kvp = this[i];
                    args[i] = kvp.Key + "=" + kvp.Value;
                }

                // For [("a","1"),("b","2")] this gives "a=1,b=2"; an empty list gives "".
                return string.Join(",", args);
            }
        }
        #endregion
    }
    #region error types and handling

    /// <summary>
    /// Thrown by function on SiteMgr instances when an error occurred launching or talking to SiteMgr
    /// </summary>
    public class LocalSiteManagerException : ApplicationException
    {
        /// <summary>
        /// Constructs a LocalSiteManagerException which can be turned into information to describe the exception.
        /// </summary>
        /// <param name="error">The represtentation of the error that happened.</param>
        public LocalSiteManagerException(LocalSiteManagerError error)
        {
            m_Error = error;
        }

        /// <summary>
        /// Gets a representation of the error that happened.
        /// </summary>
        public LocalSiteManagerError Error
        {
            get
            {
                return m_Error;
            }
        }

        //Store the error at construction time
        private LocalSiteManagerError m_Error;
    }

    /// <summary>
    /// Represents the result/type of the error such that it can be turned into an exception and returned in LocalSiteManager's functions.
    /// </summary>
    public class LocalSiteManagerError
    {
        /// <summary>
        /// The error category as used by the LocalSiteManager class. 
        /// Each category is passed as the reason for a <see cref="LocalSiteManagerException"/>.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// A user-readable representation of what this is so the UI can report it as a diagnostic.
            /// </summary>
            public string DebugDescription { get; private set; }
            
            /// <summary>
            /// The <see cref="SiteManagerErrorCode"/> that classifies this category.
            /// </summary>
            public SiteManagerErrorCode Id { get; private set; }

            /// <summary>
            /// Constructs a category object.
            /// </summary>
            /// <param name="description">The constructed category's <see cref="DebugDescription"/> property.</param>
            /// <param name="returnCode">The constructed category's <see cref="Id"/> property.</param>
            private Category(string description, SiteManagerErrorCode returnCode)
            {
               // The constructor is private, so the static fields below are the only categories,
               // and reference equality on them is how callers compare categories.
               DebugDescription = description;
               Id = returnCode;
            }

            /// <summary>
            /// SiteManager returned an error (described in <see cref="LocalSiteManagerError.ErrorString"/>) and an optional integer error code <see cref="LocalSiteManagerError.ExitCode"/>.
            /// </summary>
            /// <example>
            /// <code>
            ///   LocalSiteManagerError err = new LocalSiteManagerError(LocalSiteManagerError.Category.RETURNED_ERROR, siteManagerError, siteManagerErrorString);
            /// </code>
            /// </example>
            public static Category RETURNED_ERROR = new Category("Returned an error code", SiteManagerErrorCode.None);

            /// <summary>
            /// The site manager failed to start or to version check.
            /// </summary>
            /// <example>
            /// <code>
            ///   LocalSiteManagerError err = new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_TO_START);
            /// </code>
            /// </example>
            public static Category FAILED_TO_START = new Category("Failed to start the process", SiteManagerErrorCode.General);

            /// <summary>
            /// Couldn't find the registry location of SiteTool.
            /// </summary>
            /// <example>
            /// <code>
            ///   LocalSiteManagerError err = new LocalSiteManagerError(LocalSiteManagerError.Category.REGISTRY_ENTRY_MISSING);
            /// </code>
            /// </example>
            public static Category REGISTRY_ENTRY_MISSING = new Category("Couldn't read the binary path from the registry", SiteManagerErrorCode.General);

            /// <summary>
            /// The site-manager reported no IIS sites installed.
            /// This can be used to specialise the message from the IIS -&gt; enumerator.
            /// </summary>
            public static Category NO_IIS_SITES = new Category("There are no IIS sites installed", SiteManagerErrorCode.NoIISSites);

            /// <summary>
            /// Identifies an enumeration of WI sites failure in LocalSiteManager.
            /// </summary>
            /// <example>
            /// <code>
            ///   throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_WI_SITE_ENUMERATION));
            /// </code>
            /// </example>
            public static Category FAILED_WI_SITE_ENUMERATION = new Category("Couldn't enumerate the WI sites", SiteManagerErrorCode.General);

            /// <summary>
            /// Identifies an enumeration of IIS sites failure in LocalSiteManager.
            /// </summary>
            /// <example>
            /// <code>
            ///   throw new LocalSiteManagerException(new LocalSiteManagerError(LocalSiteManagerError.Category.FAILED_IIS_SITE_ENUMERATION));
            /// </code>
            /// </example>
            public static Category FAILED_IIS_SITE_ENUMERATION = new Category("Couldn't enumerate the IIS sites", SiteManagerErrorCode.General);

            /// <summary>
            /// SiteMgr was not able to read the local configuration files.
            /// </summary>
            public static Category LOCAL_CONFIG_NOT_FOUND = new Category("The configuration of this site could not be found", SiteManagerErrorCode.ConfigurationBad);

            /// <summary>
            /// SiteMgr could not write the local configuration files.
            /// </summary>
            public static Category LOCAL_CONFIG_NOT_WRITTEN = new Category("The configuration of this site could not be written", SiteManagerErrorCode.ConfigurationWriteFailure);

            /// <summary>
            /// Access to the site manager was denied.
            /// </summary>
            public static Category ACCESS_DENIED = new Category("Access to the site manager is denied", SiteManagerErrorCode.General);

            /// <summary>
            /// A failure that none of the other categories describes.
            /// </summary>
            public static Category OTHER = new Category("An unexpected error occurred", SiteManagerErrorCode.General);
        }

        /// <summary>
        /// The error reported for a failure that did not come from the site manager itself.
        /// </summary>
        public static readonly LocalSiteManagerError Other = new LocalSiteManagerError(Category.OTHER);

        /// <summary>
        /// Constructs a LocalSiteManagerError which can be used to construct a <see cref="LocalSiteManagerException"/>.
        /// </summary>
        /// <param name="category">Sets the <see cref="ErrorCategory"/> property.</param>
        /// <param name="exitCode">Sets the <see cref="ExitCode"/> property.</param>
        /// <param name="errorString">Sets the <see cref="ErrorString"/> property.</param>
        public LocalSiteManagerError(Category category, int exitCode, string errorString)
        {
            this.ErrorCategory = category;
            this.ExitCode = exitCode;
            this.ErrorString = errorString;
        }

        /// <summary>
        /// Constructs a LocalSiteManagerError which can be used to construct a <see cref="LocalSiteManagerException"/>.
        /// </summary>
        /// <param name="category">Sets the <see cref="ErrorCategory"/> property.</param>
        public LocalSiteManagerError(Category category)
        {
            this.ErrorCategory = category;
            // ErrorString is left null for these non-reported categories.
            this.ExitCode = 0;
        }

        /// <summary>
        /// Gets the integer code of the error returned from SiteMgr.
        /// </summary>
        public int ExitCode
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the category of the error.
        /// </summary>
        public Category ErrorCategory
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the parsed error string returned from SiteMgr, if any.
        /// </summary>
        public string ErrorString
        {
            get;
            private set;
        }
    }

    #endregion
}
