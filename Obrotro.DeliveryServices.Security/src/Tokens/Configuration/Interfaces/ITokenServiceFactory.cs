/*
 * Contract for building one token service from its configuration element and registering it in the
 * given container.
 */
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces
{
    public interface ITokenServiceFactory
    {
        ITokenService CreateTokenService(TokenServiceElement serviceConfig, ITokenServices container);
    }
}
