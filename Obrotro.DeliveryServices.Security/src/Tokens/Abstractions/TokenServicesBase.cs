using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    /// <summary>
    /// The token services of a token manager, keyed by service ID, with the certificates, claims
    /// factory and clock skew they share. Routing a serialized token belongs to its token format.
    /// </summary>
    public class TokenServicesBase : Dictionary<String, ITokenService>, ITokenServices
    {
        public TokenServicesBase(IDictionary<String, X509Certificate2> certificates, IClaimsPrincipalFactory claimsPrincipalFactory, TimeSpan allowedClockSkew)
        {
            Certificates = certificates;
            ClaimsPrincipalFactory = claimsPrincipalFactory;
            AllowedClockSkew = allowedClockSkew;
        }

        public IDictionary<String, X509Certificate2> Certificates { get; protected set; }

        public IClaimsPrincipalFactory ClaimsPrincipalFactory { get; protected set; }

        public TimeSpan AllowedClockSkew { get; protected set; }

        public virtual ITokenService ServiceForToken(string serializedToken)
        {
            throw new NotSupportedException("TokenFormat");
        }
    }
}
