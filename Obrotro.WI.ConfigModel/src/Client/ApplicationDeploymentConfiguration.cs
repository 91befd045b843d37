
/*
 * Top-level client-deployment settings: remote and streaming switches, wizard auto mode and
 * upgrade-at-login. InitBlock applies the defaults for those four flags and is shared by both
 * constructors. The remote, streaming and install-caption sub-configurations are created only by
 * the parameterless constructor.
 */
namespace Obrotro.WI.ConfigModel.Client
{
    public class ApplicationDeploymentConfiguration
    {
        internal const bool defaultRemoteEnabled = true;
        internal const bool defaultStreamingEnabled = false;
        internal const bool defaultEnableWizardAutoMode = true;
        internal const bool defaultUpgradeClientsAtLogin = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ApplicationDeploymentConfiguration()
        {
            InitBlock();

            this.RemoteClientDeploymentConfiguration = new RemoteClientDeploymentConfiguration();
            this.StreamingClientDeploymentConfiguration = new StreamingClientDeploymentConfiguration();
            this.InstallCaptionConfig = new InstallCaptionConfiguration();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ApplicationDeploymentConfiguration(PNAConfiguration parentConfig)
        {
            // Only the four flag defaults are applied here. The sub-configuration properties are
            // not assigned.
            InitBlock();
        }

        /// <summary>
        /// Initializes defaults.
        /// </summary>
        private void InitBlock()
        {
            RemoteEnabled = defaultRemoteEnabled;
            StreamingEnabled = defaultStreamingEnabled;
            EnableWizardAutoMode = defaultEnableWizardAutoMode;
            UpgradeClientsAtLogin = defaultUpgradeClientsAtLogin;
        }     
                
        
        public bool RemoteEnabled { get; set; }

        public bool StreamingEnabled { get; set; }

        public bool EnableWizardAutoMode { get; set; }        

        public bool UpgradeClientsAtLogin { get; set; }

        public StreamingClientDeploymentConfiguration StreamingClientDeploymentConfiguration { get; private set; }
        
        public RemoteClientDeploymentConfiguration RemoteClientDeploymentConfiguration { get; private set; }

        public InstallCaptionConfiguration InstallCaptionConfig { get; private set; }
    }
}
