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

    /// <summary>Switches IIS on a 64-bit system to 32-bit applications, and registers and allows
    /// the 32-bit ASP.NET 2.0 in it.</summary>
    /// <throws>  SiteLibException if IIS cannot be changed or aspnet_regiis fails </throws>
    public static void switchIISto32bitMode()
    {
        setEnable32bitAppOnWin64(true);
        Util.run(System.Environment.ExpandEnvironmentVariables(V2_0_X32_REGIIS), "-i -enable", CMD_EXEC_TIMEOUT);
    }

    /// <summary>Registers the 32-bit ASP.NET 2.0 with IIS.</summary>
    /// <throws>  SiteLibException if aspnet_regiis fails </throws>
    public static void installASPNET2x32()
    {
        Util.run(System.Environment.ExpandEnvironmentVariables(V2_0_X32_REGIIS), "-i", CMD_EXEC_TIMEOUT);
    }

    /// <summary>Allows the 32-bit ASP.NET 2.0 in the web service extension restriction list.</summary>
    /// <throws>  SiteLibException if aspnet_regiis fails </throws>
    public static void enableASPNET2x32()
    {
        Util.run(System.Environment.ExpandEnvironmentVariables(V2_0_X32_REGIIS), "-ir -enable", CMD_EXEC_TIMEOUT);
    }
}
}
