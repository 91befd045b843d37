namespace com.obrotro.wi.install
{
    

/// <summary> A collection of constants which apply to the install and uninstall processes
/// <p>
/// Should probably be used instead of hardcoding strings in the rest of the
/// install process.
/// </p>
/// 
/// </summary>
public class InstallConstants
{
    
    public const System.String BOOTSTRAP_CONF_FILE = "bootstrap.conf";
    public const System.String BOOTSTRAP_CONF_DEFAULT_FILE = "bootstrap.conf.default";
    public const System.String WEBINTERFACE_CONF_FILE = "WebInterface.conf";
    public const System.String WEBINTERFACE_CONF_DEFAULT_FILE = "WebInterface.conf.default";
    public const System.String DEFAULT_CLIENT_CONFIG_FILE = "config.xml";
    public const System.String PNA_ZIP_FILE = "pna.zip";
    public const System.String COMMON_ZIP_FILE = "common.zip";
    public const System.String SITE_CONF_DIRECTORY = "conf";
    public const System.String CLIENTS_DIRECTORY = "Clients";
    /// <summary>
    /// Read from localized resources when the class is first loaded, not fixed at compile time.
    /// </summary>
    public static readonly System.String WI_APP_POOL = Util.getString("application_pool_name");

    /// <summary>
    /// Private so the class is used only through its constants.
    /// </summary>
    private InstallConstants()
    {
    }
}
}
