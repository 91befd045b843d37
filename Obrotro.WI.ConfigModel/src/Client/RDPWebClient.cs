

/*
 * Remote-deployment client type that adds nothing to Client.
 */
namespace Obrotro.WI.ConfigModel.Client
{
    public class RDPWebClient : Client
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RDPWebClient(RemoteClientDeploymentConfiguration parent)
            : base(parent)
        {
        }
    }
}
