using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    /// <summary>
    /// A token manager holding the token services built from configuration; they may be null.
    /// </summary>
    public class TokenManagerBase : ITokenManager
    {
        public TokenManagerBase(ITokenServices services)
        {
            Services = services;
        }

        public ITokenServices Services { get; protected set; }
    }
}
