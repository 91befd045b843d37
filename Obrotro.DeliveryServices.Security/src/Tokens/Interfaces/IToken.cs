using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    ///  A Bearer token that contains Claims for a user.
    /// </summary>
    public interface IToken
    {
        /// <summary>
        /// Get the owner of the token in string form.
        /// </summary>
        String Owner { get; }
        /// <summary>
        /// Get the relying party of the token.
        /// </summary>
        IRelyingParty RelyingParty { get; }
        /// <summary>
        /// Get the issuer of the token.
        /// </summary>
        ITrustedIssuer Issuer { get; }
        /// <summary>
        /// Get the expiry date time of the token.
        /// </summary>
        DateTime Expiry { get; }
        /// <summary>
        /// Together with Expiry this bounds the validity window that IsValid checks.
        /// </summary>
        DateTime Start { get; }
        /// <summary>
        /// Check if the keys associated with the token are valid.  Validity includes
        /// - Not expired
        /// - Start time is less that end time.
        /// </summary>
        bool IsValid();
        /// <summary>
        /// Serialize the token for transmition.
        /// </summary>
        String Serialize();
        /// <summary>
        /// Get the principal of the token.
        /// </summary>
        IClaimsPrincipal Principal { get; }
        /// <summary>
        /// Service address carried with the token.
        /// </summary>
        string ServiceUrl { get; }
        /// <summary>
        /// Token template the token requires.
        /// </summary>
        string RequiredTokenTemplate { get; }
    }
}
