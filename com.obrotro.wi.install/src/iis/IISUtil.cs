namespace com.obrotro.wi.install.iis
{
    

using Logger = com.obrotro.wi.install.logging.Logger;
using MessageSeverity = com.obrotro.wi.install.logging.MessageSeverity;

using System;
using System.Collections;

using com.obrotro.wi.install;

using com.obrotro.wi.install.registry;
using com.obrotro.wi.install.config;

/// <summary>Utility functions for getting information out of IIS.
/// 
/// </summary>
public partial class IISUtil
{
    
    /// <summary>This is the key for the root of the IIS registry.
    /// 
    /// </summary>
    public const System.String LM_IIS_SUBKEY = "SOFTWARE\\Microsoft\\InetStp";

    /// <summary>This is the key for the IIS components
    /// 
    /// </summary>
    public static readonly System.String LM_IIS_COMPONENTS_SUBKEY = System.IO.Path.Combine(LM_IIS_SUBKEY, "Components");
    
    /// <summary>
    /// Read from the InetStp key; a missing or non-numeric value makes getIISMajorVersion report 0,
    /// which isIISInstalled reads as "not installed".
    /// </summary>
    private const System.String VALUE_IIS_MAJOR_VERSION = "MajorVersion";

    private const System.String VALUE_IIS_METABASE = "Metabase";
    
    private const System.String VALUE_IIS_ASPNET = "ASPNET";
    
    /// <summary>
    /// Leading backslash so EndsWith matches only a whole file name, not a name that merely ends in
    /// the same letters.
    /// </summary>
    private const System.String ASPNET_DLL = "\\aspnet_isapi.dll";
    
    private static readonly System.String V2_0_X32_DLL;
    private static readonly System.String V2_0_X64_DLL;
    private const System.String V2_0_X32_REGIIS = "%SYSTEMROOT%\\Microsoft.NET\\Framework\\v2.0.50727\\aspnet_regiis.exe";
    
    public const System.String V2_0_X32_ASP_NET_WSE = "ASP.NET v2.0.50727 (32-bit)";
    public const System.String V2_0_ASP_NET_WSE = "ASP.NET v2.0.50727";
    
    /// <summary>
    /// Milliseconds: 600000 ms is ten minutes.
    /// </summary>
    private const int CMD_EXEC_TIMEOUT = 600000; // Ten minutes
    private const System.String KEY_ENABLE_32BIT_APP = "Enable32bitAppOnWin64";
    
    private const System.String IIS_ADFS_SERVICE_URL = "WebSSOFS";
    
    private const System.String IIS_ADFS_RETURN_URL = "WebSSORU";
    
    private const System.String IIS_ADFS_COOKIE_PATH = "WebSSOPath";
    
    
    private const System.String IIS_ADFS_COOKIE_DOMAIN = "WebSSODomain";
    
    private const System.String ADFS_ISAPI_DLL = "ifsext.dll";
    
    /// <summary> Prefixes of custom HTTP headers that must not be inherited by a child web/virtual dir.
    /// </summary>
    private static readonly System.String[] UNSAFE_CUSTOM_HTTP_HEADERS;
    
    /// <summary>
    /// The framework directories are resolved once, when the class is first touched, so both DLL
    /// paths are fixed for the life of the process.
    /// </summary>
    static IISUtil()
    {
        V2_0_X32_DLL = System.IO.Path.Combine(Util.getDotNetFrameworkDir(DOT_NET_2_0_VERSION), "aspnet_isapi.dll");
        V2_0_X64_DLL = System.IO.Path.Combine(Util.getX64DotNetFrameworkDir(DOT_NET_2_0_VERSION), "aspnet_isapi.dll");
        { 
            UNSAFE_CUSTOM_HTTP_HEADERS = new String[]
                {
                "CorrelationKey:", "Expires: -1", "Keep-Alive:", "Max-Age:", "P3P:", "Pragma", "Proxy-Connection:", "Servlet", "Session", "WebStone-Status:"
                };
        }
    }
    
    private IISUtil()
    {
    }

    /// <summary> Gets the path of a webapp by walking up the tree.
    /// <p>
    /// Note that an iis metfile is a directory is identified by the property
    /// IIsWebDirectory. A web application is identified by its WebDir string, which
    /// contains the path. The root WebDir is identified by the string "Root".
    /// Hence when we ask for the path for a WebDir, we first ask for the path
    /// of the specific metfile object, then ask for any subdirs.
    /// </p>
    /// <p>
    /// We check for these paths being null, because a chain of IIS objects are created
    /// by autogen, but most of these are not persisted to IIS. The MetabaseObj classes
    /// returns null if the requested object doesn't exist.
    /// </p>
    /// 
    /// </summary>
    /// <param name="loc">The location
    /// </param>
    /// <returns> The path of the website, or <code>null</code> if loc is not pointing at a valid site.
    /// </returns>
    /// <throws>  SiteLibException if no physical path can be found for the </throws>
    public static System.String getWebappFSPath(IISLocation loc)
    {
        
        // Stays null until some level yields a Path property; the loop ends only then.
        System.String fsPath = null;
        
        IISLocation thisLoc = loc;
        // Collects the leaf names passed while walking up, so they can be appended to the first
        // ancestor path found, e.g. "\\app\\sub".
        System.String subdirsFsPath = "";
        // If no level up to the top has a Path, getParent keeps being called; the loop has no
        // other exit than a found path or an exception that is not a SiteLibException.
        do
        {
            try
            {
                IISObject server = IISObject.get(thisLoc);
                fsPath = server.getStringPropertyValue("Path");
                // One trailing backslash is removed so that appending "\\leaf" does not give a
                // double separator.
                if (fsPath.EndsWith("\\"))
                {
                    fsPath = fsPath.Substring(0, (fsPath.Length - 1));
                }
                
                // Got Path property, make it the physical path
                fsPath += subdirsFsPath;
            }
            catch (SiteLibException e)
            {
                // Cannot find a Path property, go up a level & try again
                Logger.getLogger().log(typeof(IISUtil), "Cannot find a Path property at " + thisLoc.ToString() + "; trying parent", MessageSeverity.INFO);
                
                // Prepended, not appended, because names are gathered from the leaf upwards.
                subdirsFsPath = "\\" + thisLoc.getLeafName() + subdirsFsPath;
                thisLoc = thisLoc.getParent();
            }
        }
        while (fsPath == null);
        
        return fsPath;
    }
    
    /// <summary>Guess the URL of a given server.
    /// <p>
    /// Makes the following assumptions:-
    /// 1. A name is more useful than an IP.
    /// 2. If there are multiple names, choose the first.
    /// 3. If there are multiple IPs, choose the first named.
    /// 4. If there aren't any names, use the first IP.
    /// 5. The server is representative of all others.
    /// 6. Use HTTP unless SSL is mandatory.
    /// 7. If SSL is mandatory, choose an https binding over an http one.
    /// 8. If no name or IP is available, use localhost.
    /// 9. If no IP or port is configured, use the default HTTP/S port.
    /// 10. If a nondefault port is configured, append it to the URL.
    /// 11. The URL of the servlet is server + site + vdir + "/servlet".
    /// </p>
    /// <p>
    /// This is just a guess, but it's a good one. Really, we should give these
    /// as options to the user, but there are more questions than answers so
    /// try and get the best guess possible.
    /// </p>
    /// 
    /// </summary>
    /// <param name="loc">The location
    /// </param>
    /// <returns> A representative URL.
    /// </returns>
    /// <throws>  SiteLibException if IIS is fubared </throws>
    public static System.String guessURL(IISLocation loc)
    {
        
        System.String url = "http://";
        System.String host = Util.getHostname();
        System.String port = "";
        Binding binding = null;
        
        IISWebServer server = IISWebServer.getWebServerObj(loc.getSite());
        IISObject site = IISObject.get(IISLocation.getIISSiteRoot(loc.getSite()));
        
        int AccessSSLFlags = site.getIntegerPropertyValue("AccessSSLFlags");
        // Bit value 8 of AccessSSLFlags is the one tested here to decide that SSL is mandatory.
        bool sslMandatory = ((AccessSSLFlags & 8) != 0);
        
        // First, if SSL is not mandatory, try and use straight HTTP
        if (!sslMandatory)
        {
            
            Object[] bindings = server.getArrayPropertyValue("ServerBindings");
            for (int b = 0; b < bindings.Length; b++)
			{
                Binding test = new Binding((bindings[b]).ToString());
                if (!test.getAddress().Equals("127.0.0.1") || !test.getHost().Equals("localhost", StringComparison.OrdinalIgnoreCase))
                {
                    binding = test;
                    break;
                }
            }
        }
        
        // If that didn't work, try and use SSL
        {
            
            // This block runs even when an HTTP binding was already chosen, so a usable secure
            // binding replaces it.
            System.String SSLStoreName = server.getStringPropertyValue("SSLStoreName");
            
            if (SSLStoreName != null && !"".Equals(SSLStoreName))
            {
                
                Object[] bindings = server.getArrayPropertyValue("SecureBindings");
                for (int b = 0; b < bindings.Length; b++)
				{
                    Binding test = new Binding((bindings[b]).ToString());
                    if (!test.getAddress().Equals("127.0.0.1") || !test.getHost().Equals("localhost", StringComparison.OrdinalIgnoreCase))
                    {
                        // The certificate is read for the whole site, not per binding; if it is
                        // null the loop moves on to the next binding and logs a warning each time.
                        Certificate cert = Certificate.fromWebServer(loc.getSite());
                        if (cert != null)
                        {
                            url = "https://";
                            binding = test;
                            // The certificate's common name becomes the host, so the URL matches
                            // the name the certificate was issued for.
                            binding.setHost(cert.getCommonName());
                            break;
                        }
                        else
                        {
                            Logger.getLogger().log(typeof(IISUtil), "Error whilst fetching SSL cert details for location " + loc.ToString(), MessageSeverity.WARNING);
                        }
                    }
                }
            }
            
            // Got something to work on, "binding" is not null now
            if (binding != null)
            {
                
                // Reference comparison; it holds only because url is set solely from the same
                // string literals, which are interned.
                System.String DEFAULT_PORT = ((System.Object) url == (System.Object) "https://")?"443":"80";
                
                // Got something to work on, "binding" is not null now
                if (!"".Equals(binding.getPort()) && !DEFAULT_PORT.Equals(binding.getPort()))
                {
                    port = ":" + binding.getPort();
                }
                
                // Host header name first, then IP address, otherwise the machine hostname found at
                // the start.
                if (!"".Equals(binding.getHost()))
                {
                    host = binding.getHost();
                }
                else if (!"".Equals(binding.getAddress()))
                {
                    host = binding.getAddress();
                }
            }
            
            // Finally, add the application name to the URL and we're done
            return url + host + port + loc.getURLPath();
        }
    }
    
    
    /// <summary> Whether or not this is an IIS7 installation, or 6.</summary>
    /// <returns> boolean
    /// </returns>
    private static bool isIIS7OrLater()
    {
        return Util.isW2K8OrVistaOrLater();
    }
    
    
    /// <summary> test if IIS is running.
    /// 
    /// </summary>
    /// <returns> true if the IIS web service can be contacted, else false
    /// </returns>
    public static bool isIISContactable()
    {
        IISObject ws = IISObject.getWebServiceObj();
        return ws.exists();
    }

    /// <summary>Returns the numeric major version of IIS or 0 if IIS is not installed
    /// 
    /// </summary>
    /// <returns> IIS major version number
    /// </returns>
    public static int getIISMajorVersion()
    {
        int version = 0;
        try
        {
            System.String versionStr = RegistryUtil.getValue(LM_IIS_SUBKEY, VALUE_IIS_MAJOR_VERSION);
            if (versionStr != null)
            {
                // A non-numeric value throws here and is swallowed by the catch below, leaving 0.
                version = Int32.Parse(versionStr);
            }
        }
        catch (System.Exception ex)
        {
        }
        return version;
    }
    
    /// <summary>Whether or not the core IIS 6 component is installed.
    /// 
    /// </summary>
    /// <returns>true if the Metabase key is present; else false
    /// </returns>
    public static bool isIIS6CompatibilityInstalled()
    {
        return RegistryUtil.isIIS7ComponentInstalled(IISUtil.VALUE_IIS_METABASE);
    }
    
    /// <summary>Whether or not ASP.NET is installed on IIS 7</summary>
    /// <returns> true if the ASPNET key is present; else false
    /// </returns>
    public static bool isASPNETInstalledOnIIS7()
    {
        return RegistryUtil.isIIS7ComponentInstalled(IISUtil.VALUE_IIS_ASPNET);
    }

    /// <summary> determine whether IIS is installed
    /// 
    /// </summary>
    /// <returns> true if IIS is installed, else false
    /// </returns>
    public static bool isIISInstalled()
    {
        return getIISMajorVersion() != 0;
    }
    
    /// <summary> determine if ASP.NET is installed
    /// 
    /// </summary>
    /// <returns> true if ASP.NET is installed, else false
    /// </returns>
    public static bool isAspDotNetInstalled()
    {
        return getAspDotNetISAPIPath() != null;
    }
    
    /// <summary>True if  32bit ASP.NET 2.0 is installed.
    /// 
    /// </summary>
    /// <returns> if the 32bit ASP.NET is installed.
    /// </returns>
    public static bool is32BitAspDotNetInstalled()
    {
        System.String path = getAspDotNetISAPIPath();
        return (path != null && path.EndsWith(V2_0_X32_DLL));
    }
    
    /// <summary> True if 64bit ASP.NET 2.0 is installed.
    /// 
    /// </summary>
    /// <returns> true if  64 bit ASP.NET is installed.
    /// </returns>
    public static bool is64BitAspDotNetInstalled()
    {
        System.String path = getAspDotNetISAPIPath();
        return (path != null && path.EndsWith(V2_0_X64_DLL));
    }
    
    /// <summary>Gets the path to the ASP.NET ISAPI
    /// 
    /// </summary>
    /// <returns> the path of the DOT NET ISAPI
    /// </returns>
    public static System.String getAspDotNetISAPIPath()
    {
        
        try
        {
            // Before IIS 7 ASP.NET shows up among the in-process ISAPI apps; from IIS 7 on it is
            // found in the service-level script maps.
            if (!isIIS7OrLater())
            {
                Object[] isapis = IISObject.getWebServiceObj().getArrayPropertyValue("InProcessIsapiApps");
                if (isapis != null)
                {
                    for (int isapi = 0; isapi < isapis.Length; isapi++)
                    {
                        System.String app = ((System.Object) isapis[isapi]).ToString();
                        if (app.EndsWith(V2_0_X32_DLL) || app.EndsWith(V2_0_X64_DLL))
                        {
                            return app;
                        }
                    }
                }
            }
            else
            {
                Object[] maps = IISObject.getWebServiceObj().getArrayPropertyValue("ScriptMaps");
                if (maps != null)
                {
                    for (int map = 0; map < maps.Length; map++)
                    {
                        System.String svr = ((System.Object) maps[map]).ToString();
                        System.String[] props = svr.Split(',');
                        // A script map entry is "extension,dll,flags,...", so at least three
                        // fields are needed before the DLL in field 1 is trusted.
                        if (props.Length >= 3)
                        {
                            System.String dotnetprop = props[1];
                            // On x64 the 32-bit DLL counts only when 32-bit apps are enabled;
                            // otherwise only the 64-bit DLL counts.
                            if ((!Util.isX64Platform() || getEnable32bitAppOnWin64()) && dotnetprop.EndsWith(V2_0_X32_DLL))
                            {
                                return props[1];
                            }
                            else if ((Util.isX64Platform() && !getEnable32bitAppOnWin64()) && dotnetprop.EndsWith(V2_0_X64_DLL))
                            {
                                return props[1];
                            }
                        }
                    }
                }
            }

        }
        catch (SiteLibException e)
        {
            Logger.getLogger().log(typeof(IISUtil), "Error while attempting to detect ASP.NET: " + e.Message, MessageSeverity.WARNING);
            Logger.getLogger().logStackTrace(typeof(IISUtil), e, MessageSeverity.WARNING);
        }
        // Null both when no ASP.NET mapping exists and when IIS could not be read.
        return null;
    }
    
    /// <summary>Adds ASP.NET mapping handlers for the specified extensions at the chosen location.
    /// 
    /// </summary>
    /// <param name="loc">the location to search
    /// </param>
    /// <param name="extensions">list of extension to check for mapping
    /// </param>
    /// <throws>  SiteLibException if error occurs while checking </throws>
    public static void addAspNetHandlerMappings(IISLocation loc, java.util.List extensions)
    {
        
        if (isIIS7OrLater())
        {
            IIS7Util.addAspNetHandlerMappings(loc, extensions);
        }
        else
        {
            // Looked up once for all extensions; if ASP.NET is not found this is null and the
            // string "null" ends up in each mapping.
            System.String aspNetHandler = getAspDotNetISAPIPath();
            java.util.Iterator iter = extensions.iterator();
            while (iter.hasNext())
            {
                System.String @ext = (System.String)iter.next();
                
                addASPNETHandler(loc, @ext, aspNetHandler);
            }
        }
    }

    /// <summary>Adds a mapping for a given file extension at a given location.
    /// 
    /// </summary>
    /// <param name="loc">the IIS location to modify</param>
    /// <param name="extension">the file extension (e.g. .exe) to map</param>
    /// <param name="aspNetHandler">the location of the ASP.NET mapping handler.</param>
    /// <throws>  SiteLibException if any error occurs</throws>
    private static void addASPNETHandler(IISLocation loc, System.String extension, System.String aspNetHandler)
    {
        //get the current mappings
        IISObject obj = IISObject.get("IIsWebDirectory", loc);
        Object[] values = obj.getArrayPropertyValue("ScriptMaps");
        ArrayList newValues = new ArrayList();
        System.Collections.IDictionary newMap = new System.Collections.Hashtable();
        
        //go through each value and add to map which is dealt w/ as a dict
        for (int i = 0; i < values.Length; i++)
		{
            System.String value_Renamed = (values[i]).ToString();
            int firstComma = value_Renamed.IndexOf(',');
            int secondComma = value_Renamed.IndexOf(',', (firstComma + 1));
            // Entries with fewer than two commas, or starting with a comma, are dropped when the
            // list is written back.
            if (firstComma > 0 && secondComma > firstComma)
            {
                System.String FS_Extension = value_Renamed.Substring(0, firstComma);
                System.String FS_DLL = value_Renamed.Substring((firstComma + 1), secondComma - (firstComma + 1));
                // Keeps the leading comma, so handler + Rest rebuilds the entry with only the DLL
                // replaced.
                System.String Rest = value_Renamed.Substring(secondComma);
                // Every existing ASP.NET mapping is repointed at the current handler, whichever
                // framework version it used before.
                if (FS_DLL.EndsWith(ASPNET_DLL))
                {
                    // Keyed by extension, so a duplicate extension keeps only the last entry seen.
                    newMap[FS_Extension] = aspNetHandler + Rest;
                }
                else
                {
                    newMap[FS_Extension] = FS_DLL + Rest;
                }
            }
        }
        
        //add our key and value to map
        newMap[extension] = aspNetHandler + ",1,GET,HEAD,POST,DEBUG";
        
        //iterate through map and concat back together
        System.Collections.IEnumerator iter = newMap.Keys.GetEnumerator();
        // Hashtable order is unspecified, so the order of ScriptMaps written back can differ from
        // the order read.
        while (iter.MoveNext())
        {
            System.String key = (System.String)iter.Current;
            newValues.Add(key + "," + (System.String)newMap[key]);
        }
        
        //write back to IIS
        obj.setArrayPropertyValue("ScriptMaps", newValues.ToArray());
    }
    
    /// <summary>Sets the value of the IIS 7 application pool setting to allow 32 bit asps</summary>
    /// <param name="val">true/false</param>
    /// <throws>  SiteLibException if Metabase exception is thrown</throws>
    public static void setEnable32bitAppOnWin64(bool val)
    {
        IISObject awsObj = IISObject.getAppPoolsObj();
        awsObj.setPropertyValue(KEY_ENABLE_32BIT_APP, val);
        return;
    }
    
    /// <summary>Gets the web server extension restriction list string for the given wse name.
    /// 
    /// </summary>
    /// <param name="wseName">the WSE name
    /// </param>
    /// <param name="webSvcExtRestrictionList">array of IIS defines
    /// </param>
    /// <returns> the string from the array that corresponds to record
    /// </returns>
    public static System.String getWSErestrictionRecord(System.String wseName, Object[] webSvcExtRestrictionList)
    {
        System.String wseRecord = null;
        if (wseName != null && webSvcExtRestrictionList != null)
        {
            for (int wseIndex = 0; wseIndex < webSvcExtRestrictionList.Length; wseIndex++)
            {
                System.String wse = ((System.Object) webSvcExtRestrictionList[wseIndex]).ToString();
                System.String[] wseSplitup = wse.Split(',');
                
                // The WSE name is compared against field 4 of the comma-separated record, exactly
                // and case-sensitively.
                if (wseSplitup.Length >= 5 && wseSplitup[4].Equals(wseName))
                {
                    wseRecord = ((System.Object) webSvcExtRestrictionList[wseIndex]).ToString();
                    break;
                }
            }
        }
        
        return wseRecord;
    }
    
    /// <summary>Whether or not the DOT NET installer needs to be run.
    /// 
    /// </summary>
    /// <returns> true if the DOT NET installer needs to be run
    /// </returns>
    /// <throws>  SiteLibException if IIS error occurs or Metabase exception is thrown </throws>
    public static bool isASPNET2x32installRequired()
    {
        bool installRequired = false;
        
        if (is32BitAspDotNetInstalled())
        {
            Object[] wseRestrictionList = getWebSvcExtRestrictionList();
            if (wseRestrictionList != null)
            {
                //if we doing a 32 bit install
                System.String aspnet2xWSE = (!Util.isX64Platform()) ? V2_0_ASP_NET_WSE : V2_0_X32_ASP_NET_WSE;
                System.String aspnetWSERecord = getWSErestrictionRecord(aspnet2xWSE, wseRestrictionList);
                
                //if we couldn't find it, bad times are ahead... re-install it
                if (aspnetWSERecord == null)
                {
                    // ASP.NET is mapped, but its restriction-list entry is missing.
                    installRequired = true;
                }
            }
        }
        else
        {
            installRequired = true;
        }
        
        return installRequired;
    }
    
    /// <summary>
    /// Whether or not the record in the WebSvcRestrictionList has to be enabled</summary>
    /// <returns> boolean true if we have to enable the ASP.NET 2.x record in the restriction list
    /// </returns>
    /// <throws>  SiteLibException if something goes wrong with iis access </throws>
    public static bool isASPNET2x32enableRequired()
    {
        bool enableRequired = false;
        Object[] wseRestrictionList = getWebSvcExtRestrictionList();
        if (wseRestrictionList != null)
        {
            //if we doing a 32 bit install
            System.String aspnet2xWSE = (!Util.isX64Platform()) ? V2_0_ASP_NET_WSE : V2_0_X32_ASP_NET_WSE;
            System.String aspnetWSERecord = getWSErestrictionRecord(aspnet2xWSE, wseRestrictionList);
            
            if (aspnetWSERecord != null)
            {
                System.String wse = aspnetWSERecord;
                System.String[] wseSplitup = wse.Split(',');
                
                // A first field of "0" marks the entry as present but not allowed, so it needs
                // enabling.
                if (wseSplitup.Length >= 5 && wseSplitup[4].Equals(aspnet2xWSE) && wseSplitup[0].Equals("0"))
                {
                    enableRequired = true;
                }
            }
        }
        return enableRequired;
    }
    
    /// <summary>Do we need to  switch the IIS Mode ? </summary>
    /// <returns> true of IIS mode switch is required
    /// </returns>
    /// <throws>  SiteLibException if Mtabase exception is thrown </throws>
    public static bool isIISmodeSwitchRequired()
    {
        // Can be true only before IIS 7 on x64: either 32-bit mode is off, or 32-bit ASP.NET 2.0
        // still needs installing or enabling.
        return !isIIS7OrLater() && Util.isX64Platform() && (!getEnable32bitAppOnWin64() || (!isIIS7OrLater() && (isASPNET2x32installRequired() || isASPNET2x32enableRequired())));
    }
    
    /// <summary>Sets the up the specified site for ADFS
    /// 
    /// </summary>
    /// <param name="siteLoc">the site location
    /// </param>
    /// <param name="adfsWebAgentConfig">the configuration to setup
    /// </param>
    /// <throws>  SiteLibException, Throwable if cannot access metabase </throws>
    public static void  setupADFS(IISLocation siteLoc, ADFSWebAgentConfiguration adfsWebAgentConfig)
    {
        IISObject site = IISObject.get("IIsWebDirectory", siteLoc);

        site.setPropertyValue(IIS_ADFS_COOKIE_DOMAIN, adfsWebAgentConfig.getCookieDomain());
        site.setPropertyValue(IIS_ADFS_COOKIE_PATH, adfsWebAgentConfig.getCookiePath());
        site.setPropertyValue(IIS_ADFS_RETURN_URL, adfsWebAgentConfig.getReturnUrl());
        // AuthFlags is set to 1 here; the federated agent then handles sign-in.
        site.setPropertyValue("AuthFlags", 1);

        // A wildcard map "*" sends every request through the federated-sign-on ISAPI in the system
        // directory before any other handler.
        System.String scriptMapVal = "*," + System.Environment.SystemDirectory + '\\' + ADFS_ISAPI_DLL + "," + "0,All";
        // Appended, so running this twice leaves two wildcard entries.
        site.appendArrayPropertyValue("ScriptMaps", new Object[] { scriptMapVal });
    }

    /// <summary>Gets the ADFS web agent configuration inside IIS for the given site.
    /// 
    /// </summary>
    /// <param name="siteLoc">the location of the web site
    /// </param>
    /// <returns> the web agent configuration
    /// </returns>
    /// <throws>  SiteLibException, Throwable if cannot access metabase </throws>
    public static ADFSWebAgentConfiguration getADFSWebAgentConfig(IISLocation siteLoc)
    {
        ADFSWebAgentConfiguration adfsWebAgentConfig = new ADFSWebAgentConfiguration();
        IISObject site = IISObject.get("IIsWebDirectory", siteLoc);
        
        adfsWebAgentConfig.setReturnUrl(site.getStringPropertyValue(IIS_ADFS_RETURN_URL));
        adfsWebAgentConfig.setCookiePath(site.getStringPropertyValue(IIS_ADFS_COOKIE_PATH));
        adfsWebAgentConfig.setServiceUrl(getADFSServiceURL());

        return adfsWebAgentConfig;
    }
    
    /// <summary> Gets the ADFS service URL as configured inside IIS.
    /// 
    /// </summary>
    /// <returns> the ADFS service URL
    /// </returns>
    /// <throws>  SiteLibException, Throwable if cannot access metabase </throws>
    public static System.String getADFSServiceURL()
    {
        return IISObject.getWebServiceObj().getStringPropertyValue(IIS_ADFS_SERVICE_URL);
    }
    
    ///<summary>The MyObrotro web interface may include custom headers that are unsafe for use with the StoreFront web interface.
    /// This method removes these unsafe headers.
    ///</summary>
    ///<param name="iisLoc"> The IIS location to remove the headers from.</param>
    ///<exception cref="SiteLibException"> If any error occurs.</exception>
    public static void removeUnsafeHttpHeaders(IISLocation iisLoc)
    {
        // Only the pre-IIS 7 metabase is edited; on IIS 7 or later this does nothing.
        if (!isIIS7OrLater())
        {
            IISObject siteObj = IISObject.get(iisLoc);
            Object[] customHeaders = null;
            try
            {
                customHeaders = siteObj.getArrayPropertyValue(MetabaseProperties.HTTP_CUSTOM_HEADERS);
            }
            catch (SiteLibException slex)
            {
                //ignore the exception due to the property not existing, there is nothing to remove
            }
            // No header property at this level, so nothing is written back.
            if (customHeaders == null)
            {
                return;
            }

            Object[] safeHeaders = getSafeHeaders(customHeaders);

            siteObj.setArrayPropertyValue(MetabaseProperties.HTTP_CUSTOM_HEADERS, safeHeaders);
        }
    }
    
    ///<summary>Filter out any header key value pairs in the given headers array, leaving only the safe ones.</summary>
    ///<param name="headers">The array of headers from the current virtual directory.</param>
    ///<returns>The subset of filtered headers that are safe to be inherited ny the child virtual directory.</returns>
    ///<exception cref="SiteLibException"> If any error occurs.</exception> 
    private static Object[] getSafeHeaders(Object[] headers)
    {
        System.Collections.IList ret = new System.Collections.ArrayList(10);
        for (int i = 0; i < headers.Length; i++)
        {
            // The cast throws if a header entry is not a string.
            System.String header = (System.String)headers[i];
            bool safe = true;
            for (int j = 0; j < UNSAFE_CUSTOM_HTTP_HEADERS.Length; j++)
            {
                System.String unsafeHeader = UNSAFE_CUSTOM_HTTP_HEADERS[j];
                if (header.StartsWith(unsafeHeader))
                {
                    Logger.getLogger().log(typeof(IISUtil), "Found unsafe header \"" + header + "\"", MessageSeverity.INFO);
                    safe = false;
                    break;
                }
            }
            if (safe)
            {
                ret.Add(header);
            }
        }
        return ((ArrayList)ret).ToArray();
    }

    ///<summary>
    /// Sets the mime mapping for a given extension at a given location.
    ///</summary>
    ///<param name="location">The IIS location to modify</param>
    ///<param name="extension">The file extension (e.g. .exe) to map</param>
    ///<param name="mimeType">The mime type.</param>
    ///<exception cref="SiteLibException">If any error occurs.</exception>
    public static void setMimeMapping(IISLocation location, System.String extension, System.String mimeType)
    {
        IISObject obj = IISObject.get(location);
        IISOle.MimeMapClass tempAux = new IISOle.MimeMapClass();
        tempAux.Extension = extension;
        tempAux.MimeType = mimeType;

        // Appended, so an extension already mapped here gets a second entry instead of a
        // replacement.
        obj.appendArrayPropertyValue("MimeMap", new Object[] { tempAux });
    }
}
}
