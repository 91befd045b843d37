using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Messages;
using System;
using System.Collections.Generic;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// A collection of methods that a STS will implement for issuing Tokens to requestors.  For an 
    /// Identity Authority, its clients are delegated IAs or access gateways.  For a delegated IA,
    /// the clients are access gateways.  
    /// </summary>
    public interface ITokenService
    {
        /// <summary>
        /// Identifier of this token service.
        /// </summary>
        string Id { get; }
        string DisplayName { get; }
        /// <summary>
        /// Parties this service can issue tokens for.
        /// </summary>
        IRelyingParties RelyingParties { get; }
        /// <summary>
        /// Issuers whose tokens this service accepts.
        /// </summary>
        ITrustedIssuers TrustedIssuers { get; }
        /// <summary>
        /// Host names this service allows.
        /// </summary>
        ICollection<string> AllowedHosts { get; }
        IClaimsPrincipalFactory ClaimsPrincipalFactory { get; }
        /// <summary>
        /// Tolerance allowed between clocks when checking token start and expiry times.
        /// </summary>
        TimeSpan AllowedClockSkew { get; }

        /// <summary>
        /// Issues a token for the requesting principal itself.
        /// </summary>
        IToken TokenForSelf(IClaimsPrincipal principal, RequestToken tokenRequest);

        /// <summary>
        /// Issues a token meant for another service.
        /// </summary>
        IToken TokenForService(IClaimsPrincipal principal, RequestToken tokenRequest);

        /// <summary>
        /// Handles a request message and returns the response message rather than a bare token.
        /// </summary>
        RequestTokenResponse TokenRequest(IClaimsPrincipal principal, RequestToken tokenRequest);
        /// <summary>
        /// Issues a new token from an existing one with the given lifetime.
        /// </summary>
        IToken TokenRefresh(IToken token, TimeSpan lifetime);

        /// <summary>
        /// Handles a refresh request message.
        /// </summary>
        RequestTokenResponse RefreshTokenRequest(RefreshToken refreshRequest);

        /// <summary>
        /// Rebuilds a token from the form produced by IToken.Serialize.
        /// </summary>
        IToken Deserialize(String tokenString);

    }
}
