namespace Obrotro.WI.ConfigModel
{
    using System;
    using Obrotro.WI.ConfigModel.PNAClient;
    using Obrotro.WI.ConfigModel.PNAClient.Authentication;
    using Obrotro.WI.ConfigModel.PNAClient.Session;
    using Obrotro.WI.ConfigModel.PNAClient.UI;
    using Obrotro.WI.ConfigModel.Parsing;
    ///<summary>
    /// The main entry point to the PNAgent client application configuration.
    ///</summary>
    public class PNAClientConfiguration : ErrorRecorder
    {
        #region Constructors
        /// <summary>
        /// Builds every sub-configuration in dependency order; the constructor then links this
        /// object to the parent and calls UpdateFromClientConfig.
        /// </summary>
        private void Initialize(PNAConfiguration parent)
        {
            // Settings must exist before ImportConfiguration, which reads into it rather than
            // replacing it.
            Settings = new PNAClientConfigurationDocument();

            // Logon and ChangePassword take the site configuration, while ShortcutDisplay,
            // ConfigurationSource and Requests take this client configuration.
            LogonConfig = new Logon(parent);
            ShortcutDisplayConfig = new ShortcutDisplay(this);
            DIConfig = new DesktopIntegration();
            SessionConfig = new Session();
            ConfigSource = new ConfigurationSource(this);
            RequestConfig = new Requests(this);
            ReconnectConfig = new Reconnect();
            ShortcutRemovalConfig = new ShortcutRemoval();

            // UserInterface needs the source URL and refresh policy, so ConfigSource and
            // RequestConfig must be built before it.
            RedirectableURL locateService = ConfigSource.Source;
            RefreshPolicy policy = RequestConfig.Enumeration.Refresh;
            // UserInterface receives the logon, shortcut display and reconnect objects themselves,
            // so it must come after all three.
            UIConfig = new UserInterface(locateService, LogonConfig, ShortcutDisplayConfig, policy, ReconnectConfig);

            UseHTTPS = false;
            FailoverConfig = new Failover();

            ChangePassword = new ChangePassword(parent);
        }

        ///<summary>
        /// Creates a PNAClientConfiguration class that is linked to a specified
        ///  PNAConfiguration object.  
        ///</summary>
        public PNAClientConfiguration(PNAConfiguration parent)
        {
            Initialize(parent);
            // The link must be set before UpdateFromClientConfig, because every per-method update
            // does nothing while ClientConfiguration is null.
            parent.ClientConfiguration = this;
            // The boolean result is discarded here, so the site is brought into line with the new
            // defaults without reporting that anything changed.
            parent.UpdateFromClientConfig();
        }
        #endregion
        #region Properties
        ///<summary>
        /// The configuration controlling logon policy.
        ///</summary>
        public Logon LogonConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the user interface behaviour.
        ///</summary>
        public UserInterface UIConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the appearance and behaviour of the
        /// shortcut user interface.
        ///</summary>
        public ShortcutDisplay ShortcutDisplayConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the user's desktop integration.
        ///</summary>
        public DesktopIntegration DIConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the behaviour of application sessions.
        ///</summary>
        public Session SessionConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the source of web-enabled application
        /// information
        ///</summary>
        public ConfigurationSource ConfigSource { get; private set; }

        ///<summary>
        /// The configuration controlling the requests made by the client.
        ///</summary>
        public Requests RequestConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the reconnection policies.
        ///</summary>
        public Reconnect ReconnectConfig { get; private set; }

        ///<summary>
        /// The configuration controlling the automatic removal policies.
        ///</summary>
        public ShortcutRemoval ShortcutRemovalConfig { get; private set; }

        /// <summary>
        /// Specifies whether HTTPS is used for communications with the server.  If true, 
        /// and no secure gateway connection is configured, then the client will use 
        /// HTTPS to directly connect to the server.
        /// </summary>
        public bool UseHTTPS { get; set; }

        ///<summary>
        /// The configuration controlling the failover policies.
        ///</summary>
        public Failover FailoverConfig { get; private set; }

        /// <summary>
        /// If explicit passwords are in use, controls whether server side
        /// password change facility is not permitted; permitted for IIS directly; or permitted for IIS via client.
        /// </summary>
        public ChangePassword ChangePassword { get; private set; }

        internal PNAClientConfigurationDocument Settings { get; set; }

        #endregion

        #region Configuration methods
        ///<summary>
        /// Import the configuration state from the application's internal format.
        ///</summary>
        public void ImportConfiguration(string configData)
        {
            // Clears the previous errors so the log describes only this import.
            ClearErrorLog();
            try
            {
                Settings.ReadDocument(configData);
            }
            catch (ConfigurationException)
            {
                // A parse failure is always logged against row 0 with empty details, because the
                // exception carries no position.
                int errorRow = 0;
                RecordPNAClientParseError(errorRow, "", "");
            }
            // The object model is rebuilt even after a parse failure, so callers must check the
            // error log and not rely on an exception.
            PNAClientConfigurationParser.BuildPNAClientConfiguration(this);
        }

        ///<summary>
        /// Export the configuration state to the application's internal format.
        ///</summary>
        public void ExportConfiguration(out string configData)
        {
            // Generated from the current object model, not from Settings, so changes made since
            // import are included.
            configData = PNAgentClientConfigurationGenerator.GetPNAClientConfiguration(this);
        }
        #endregion
        #region Configuration.Type override

        ///<summary>
        /// Gets the enumeration value describing the type of the site.
        ///</summary>
        public SiteType Type
        {
            get
            {
                // Always PNA, the same value that PNAConfiguration.Type returns.
                return SiteType.PNA;
            }
        }
        #endregion
    }
}
