




namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// An instance of this class represents a an set of streaming deployment settings for the 
    /// streaming deployment mode.
    /// </summary>
    public class StreamingClientDeploymentConfiguration : ClientDeploymentConfiguration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StreamingClientDeploymentConfiguration()
        {
            this.RADEClientConfig = new RADEClient(this);
        }

        public RADEClient RADEClientConfig { get; private set; }

        internal override Client DefaultClient
        {
            get
            {
                return defaultClient;
            }
            set
            {
                // Any client other than this instance's RADE client is ignored.
                if (value == this.RADEClientConfig)
                {
                    defaultClient = value;
                }
            }
        }
    }
}
