using System;

namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// This class is basically an instance holder for RADE specifc client configuration.
    /// </summary>
    /// 
    public class RADEClient : Client
    {
        internal const string defaultHeartbeatURL = "auto";

        private const string m_defaultVersion = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public RADEClient(ClientDeploymentConfiguration parent)
            : base(parent)
        {
            HeartbeatURL = string.Empty;
            Version = m_defaultVersion;
        }

        /// <summary>
        /// URL to the heartbeat servlet on the XenDesktop server
        /// </summary>
        public String HeartbeatURL { get; set; }

        public String Version { get; set; }
    }
}
