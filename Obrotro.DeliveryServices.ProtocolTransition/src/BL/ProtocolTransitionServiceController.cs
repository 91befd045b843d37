/*
 * Hosts ProtocolTransitionService over a named pipe on the local machine, with transport security
 * on the binding. The base class gets the URI, the binding and the startup step through these
 * overrides.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.BL
{
    using Obrotro.DeliveryServices.Helpers;
    using Obrotro.DeliveryServices.ProtocolTransition.Contract;
    using Obrotro.DeliveryServices.ProtocolTransition.WCFServices;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Security.Principal;

    public class ProtocolTransitionServiceController : ServiceControllerBase<ProtocolTransitionService, IProtocolTransitionService>
    {
        private const string DEFAULT_SERVICE_URI = "net.pipe://localhost/Obrotro/ProtocolTransitionService";

        public override Uri ServiceUri
        {
            get
            {
                return new Uri("net.pipe://localhost/Obrotro/ProtocolTransitionService");
            }
        }

        public override Binding GetServiceBinding()
        {
            return new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
        }

        public override void InitializeService()
        {
            // This is set before the base initialization so that a thread with no explicit
            // principal gets a WindowsPrincipal. The PrincipalPermission role demand in the
            // default provider reads that principal.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            base.InitializeService();
        }
    }
}
