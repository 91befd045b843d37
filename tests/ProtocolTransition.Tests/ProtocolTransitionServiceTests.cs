using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Obrotro.DeliveryServices.Logging.Common;
using Obrotro.DeliveryServices.Logging.Interfaces;
using Obrotro.DeliveryServices.ProtocolTransition.BL;
using Obrotro.DeliveryServices.ProtocolTransition.ClientProxy;
using Obrotro.DeliveryServices.ProtocolTransition.Contract;
using Obrotro.DeliveryServices.ProtocolTransition.WCFServices;
using Xunit;

namespace ProtocolTransition.Tests
{
    public class ProtocolTransitionServiceTests
    {
        [Fact]
        public void EmptyTokenIsRefusedAndLoggedByTheService()
        {
            string log = Path.Combine(Path.GetDirectoryName(typeof(ProtocolTransitionServiceTests).Assembly.Location), "ProtocolTransition.Tests.log");
            File.Delete(log);
            // As the service's Program.Main does before it starts the host.
            Logger.LogProvider = (ILogger)new LoggerFactory().CreateObject(ConfigurationManager.GetSection("obrotro.deliveryservices/logger") as LoggerConfigurationSection);
            try
            {
                ArgumentNullException e = Assert.Throws<ArgumentNullException>(() => new ProtocolTransitionService().DoTransition("", (uint)Process.GetCurrentProcess().Id));
                Assert.Equal("tokenStr", e.ParamName);
                Assert.Contains(" 1 65 ERROR The protocol transition failed with an exception.", File.ReadAllText(log));
            }
            finally
            {
                Logger.LogProvider = null;
            }
        }

        [Fact]
        public void ClientProxyUsesTheEndpointThatTheSiteManagerWrites()
        {
            ProtocolTransitionServiceProxy proxy = new ProtocolTransitionServiceProxy();
            Assert.Equal(new ProtocolTransitionServiceController().ServiceUri, proxy.Endpoint.Address.Uri);
            Assert.Equal(typeof(IProtocolTransitionService), proxy.Endpoint.Contract.ContractType);
        }
    }
}
