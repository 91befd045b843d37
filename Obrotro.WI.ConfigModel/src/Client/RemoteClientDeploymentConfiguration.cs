


/*
 * Settings for remote deployment. It creates the connection settings and the three client
 * instances, each of which points back here. DefaultClient accepts only those instances, so
 * setting a client's Default makes it the default.
 */
namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// An instance of this class represents a the set of remote deployment settings for the remote deployment mode.
    /// </summary>
    public class RemoteClientDeploymentConfiguration : ClientDeploymentConfiguration
    {
        internal const JavaFallbackMode defaultJavaFallback = JavaFallbackMode.None;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteClientDeploymentConfiguration()
        {
            JavaFallback = defaultJavaFallback;

            this.ClientConnectionConfiguration = new ClientConnectionConfiguration();
            // The clients must be created before DefaultClient is set, because the setter compares
            // against these properties.
            LocalICAClientConfig = new LocalICAClient(this);
            RDPWebClientConfig = new RDPWebClient(this);
            JavaClientConfig = new JavaClient(this);
        }


        public JavaFallbackMode JavaFallback { get; set; }


        public LocalICAClient LocalICAClientConfig { get; private set; }

        public RDPWebClient RDPWebClientConfig { get; private set; }

        internal override Client DefaultClient
        {
            get
            {
                return defaultClient;
            }
            // Any other value, including null or a client from another configuration, is ignored
            // silently and leaves the current default in place.
            set
            {
                if (value == LocalICAClientConfig
                    || value == RDPWebClientConfig
                    || value == JavaClientConfig)
                {
                    defaultClient = value;
                }
            }
        }


        public JavaClient JavaClientConfig { get; private set; }


        public virtual ClientConnectionConfiguration ClientConnectionConfiguration { get; private set; }
    }
}
