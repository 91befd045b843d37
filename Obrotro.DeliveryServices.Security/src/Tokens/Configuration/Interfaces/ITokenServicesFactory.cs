/*
 * Contract for building the complete token services container from the services collection and a
 * certificate dictionary keyed by ID.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces
{
    public interface ITokenServicesFactory
    {
        ITokenServices CreateTokenServices(TokenServicesCollection servicesConfig, IDictionary<string, X509Certificate2> certificates);
    }
}
