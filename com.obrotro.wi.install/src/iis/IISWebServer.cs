namespace com.obrotro.wi.install.iis
{
    

/// <summary>This class provides a Java interface to a given virtual web server.
/// </summary>
public class IISWebServer:IISService
{
    
    /// <summary> This constant represents the ServerState property of a web server.
    /// 
    /// </summary>
    private const System.String PROP_SERVER_STATE = "ServerState";
    
    /// <summary> This constant represents the Name property of a web server
    /// 
    /// </summary>
    private const System.String PROP_SERVER_NAME = "Name";
    
    /// <summary> This constant represents the ServerComment property of a web server
    /// 
    /// </summary>
    private const System.String PROP_SERVER_COMMENT = "ServerComment";
    
    /// <summary> Static factory method to create an IISWebServer object.
    /// 
    /// </summary>
    /// <param name="site">site number of the web server
    /// </param>
    /// <returns> the IISWebServer object
    /// </returns>
    public static IISWebServer getWebServerObj(long site)
    {
        // Nothing is read from IIS here; whether the site exists shows only when a property is
        // read.
        return new IISWebServer(site);
    }
    
    /// <summary> Returns all web servers configured in IIS 
    /// 
    /// </summary>
    /// <returns> list of all of the web servers.
    /// </returns>
    /// <throws>  SiteLibException </throws>
    public static java.util.List getAllWebServers()
    {
        java.util.List websites = new java.util.ArrayList();
        // Each child path returned is used directly as the ADSI path of a server object.
        java.util.List sites = IISObject.getWebServiceObj().getChildPaths(CLASS_WEB_SERVER);
        java.util.Iterator iter = sites.iterator();
        while (iter.hasNext())
        {
            System.String site = (System.String)iter.next();
            websites.add(new IISWebServer(site));
        }
        return websites;
    }

    /// <summary>
    /// The numeric site ID becomes the last segment of the ADSI path, e.g. site 1 gives
    /// BASE_MONIKER + "/1".
    /// </summary>
    public IISWebServer(long site):base(getADSPath(site))
    {
    }
    
    private IISWebServer(System.String adsPath):base(adsPath)
    {
    }
    
    /// <summary> Retrieves the status of the site
    /// 
    /// </summary>
    /// <returns> integer mapping of site status to SITE_STATUS_* bitmasks.
    /// </returns>
    /// <throws>  SiteLibException </throws>
    /// <seealso cref="IISService#SITE_STATUS_RUNNING"></seealso>
    /// <seealso cref="IISService#SITE_STATUS_STOPPED"></seealso>
    /// <seealso cref="IISService#SITE_STATUS_NOT_INSTALLED"></seealso>
    /// <seealso cref="IISOle">
    /// </seealso>
    public override int getServiceStatus()
    {
        // The raw ServerState integer is returned unchanged to compare with the SITE_STATUS_*
        // values.
        return getIntegerPropertyValue(PROP_SERVER_STATE);
    }
    
    /// <summary>The ID of the web site
    /// 
    /// </summary>
    /// <returns> the id number as a string
    /// </returns>
    /// <throws>  SiteLibException </throws>
    public virtual System.String getId()
    {
        // Read from the Name property, so the ID comes back as text, e.g. "1".
        return getStringPropertyValue(PROP_SERVER_NAME);
    }
    
    /// <summary>Returns the description of the web site.
    /// 
    /// </summary>
    /// <returns> the decription
    /// </returns>
    /// <throws>  SiteLibException </throws>
    public virtual System.String getDescription()
    {
        return getStringPropertyValue(PROP_SERVER_COMMENT);
    }
    
    private static System.String getADSPath(long site)
    {
        return BASE_MONIKER + "/" + site;
    }
}
}
