using System;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Cryptography;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Abstractions;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
    /// <summary>
    /// A token that is serialized as a signed Saml11 assertion.
    /// </summary>
    public class Token : TokenBase 
    {
        public Token(string owner, IClaimsPrincipal principal, DateTime expiry, string serviceUrl, string reqTokenTemplate, IRelyingParty relyingParty, ITrustedIssuer issuer)
            : base(owner, principal, expiry, serviceUrl, reqTokenTemplate, relyingParty, issuer)
        {
        }

        public Token(string owner, IClaimsPrincipal principal, DateTime start, DateTime expiry, string serviceUrl, string reqTokenTemplate, IRelyingParty relyingParty, ITrustedIssuer issuer)
            : base(owner, principal, start, expiry, serviceUrl, reqTokenTemplate, relyingParty, issuer)
        {
        }

        #region interface overloads

        /// <summary>
        /// Gets a bool indicating the token has a principal and is within its validity period.
        /// </summary>
        public override bool IsValid()
        {
            // Read the clock once so both bounds are checked against the same instant.
            DateTime now = DateTime.UtcNow;
            // Start is inclusive and Expiry exclusive, so a token is no longer valid at exactly
            // its expiry time.
            return (Principal != null && now < Expiry && now >= Start);
        }

        /// <summary>
        /// Gets a serialised string containing the token data. This is the string that will 
        /// be transmitted between parties. The string is a Base64 encoded representation of
        /// a GZIP compressed buffer.
        /// </summary>
        public override string Serialize()
        {
            // A null or empty assertion gives a null result rather than an empty Base64 string.
            string messageIdentifier = Assertion.CreateAssertion(this);
            if (string.IsNullOrEmpty(messageIdentifier))
                return null;

            // Compressed first, then Base64-encoded for text transport, so readers must
            // Base64-decode before decompressing.
            return Convert.ToBase64String(StringCompressor.Compress(messageIdentifier));
        }
        #endregion
    }
}
