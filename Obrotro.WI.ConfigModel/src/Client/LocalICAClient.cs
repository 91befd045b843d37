using System;

namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// An instance of this class represents the local ICA client.
    /// </summary>
    /// 
    public class LocalICAClient : Client
    {
        internal const bool defaultAutoDeployWebClient = false;

        private const string m_defaultVersion = "9,0,32891,0";

        private const string m_defaultClientVersion = null;

        public LocalICAClient(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
            Version = m_defaultVersion;
            ClientVersion = m_defaultClientVersion;
            AutoDeployWebClient = defaultAutoDeployWebClient;

        }

        /// <summary>
        /// The Version of the ica client that is specified in the server.
        /// </summary>
        public String Version { get; set; }

        public bool AutoDeployWebClient { get; set; }

        public String ClientVersion { get; set; }

        public String DefaultClientVersion { get; private set; }
    }
}
