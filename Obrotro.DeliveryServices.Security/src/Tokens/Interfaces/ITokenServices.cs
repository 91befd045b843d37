using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// Holds information about services (ie, Token services)
    /// expected to be invoked.  These are actions instead of
    /// REST-style resources because the URI space would require
    /// too much knowledge by the client about the server's interface.
    /// </summary>
    public interface ITokenServices : IDictionary<String, ITokenService>
    {
        /// <summary>
        /// Certificates this token service knows about
        /// </summary>
        IDictionary<String, X509Certificate2> Certificates { get; }
        /// <summary>
        /// Factory shared by the services in this collection.
        /// </summary>
        IClaimsPrincipalFactory ClaimsPrincipalFactory { get; }
        /// <summary>
        /// Clock tolerance shared by the services in this collection.
        /// </summary>
        TimeSpan AllowedClockSkew { get; }

        /// <summary>
        /// Picks, from a serialized token, the service in this collection that should handle it.
        /// </summary>
        ITokenService ServiceForToken(string serializedToken);
    }
}
