namespace com.obrotro.wi.install.iis
{
public partial class IISUtil
{
    /// <summary>The folder name of the .NET Framework version that ASP.NET 2.0 runs on.</summary>
    private const System.String DOT_NET_2_0_VERSION = "v2.0.50727";

    /// <summary>Whether the application pools run 32-bit applications on a 64-bit system.</summary>
    /// <throws>  SiteLibException if IIS cannot be read </throws>
    public static bool getEnable32bitAppOnWin64()
    {
        return System.Convert.ToBoolean(IISObject.getAppPoolsObj().getPropertyValue(KEY_ENABLE_32BIT_APP));
    }

    /// <summary>The web service extension restriction list of IIS 6, or null where IIS has none.</summary>
    public static System.Object[] getWebSvcExtRestrictionList()
    {
        IISObject webService = IISObject.getWebServiceObj();
        try
        {
            return webService.getArrayPropertyValue("WebSvcExtRestrictionList");
        }
        catch (SiteLibException)
        {
            if (!webService.exists())
                throw;
            return null;
        }
    }
}
}
