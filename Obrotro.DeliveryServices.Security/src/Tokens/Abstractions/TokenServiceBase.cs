/*
 * Stores the settings every token service shares and answers ITokenService with virtual operations
 * that throw NotSupportedException until a format-specific subclass overrides them. TokenForSelf
 * forwards to TokenForService, so one override serves both. The static LimitExpiry caps a
 * requested lifetime at a relying party's MaxTokenLifetime.
 */
using System;
using System.Collections.Generic;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Messages;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    /// <summary>
    /// A token service built from configuration. It holds what every token format needs; issuing,
    /// refreshing and reading tokens belong to a token format, such as the Saml11 token service.
    /// </summary>
    public class TokenServiceBase : ITokenService
    {
        public TokenServiceBase(string id, string displayName, IRelyingParties relyingParties, ITrustedIssuers trustedIssuers, ICollection<string> allowedHosts, IClaimsPrincipalFactory claimsFactory, TimeSpan allowedClockSkew)
        {
            // Only the ID is validated, and an empty ID also raises ArgumentNullException. Every
            // other argument is stored as given, null included.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            Id = id;
            DisplayName = displayName;
            RelyingParties = relyingParties;
            TrustedIssuers = trustedIssuers;
            AllowedHosts = allowedHosts;
            ClaimsPrincipalFactory = claimsFactory;
            AllowedClockSkew = allowedClockSkew;
        }

        #region ITokenService Members

        /// <summary>
        /// The setters are protected, so a subclass may replace any of these values after
        /// construction.
        /// </summary>
        public string Id { get; protected set; }

        public string DisplayName { get; protected set; }

        public IRelyingParties RelyingParties { get; protected set; }

        public ITrustedIssuers TrustedIssuers { get; protected set; }

        public ICollection<string> AllowedHosts { get; protected set; }

        public IClaimsPrincipalFactory ClaimsPrincipalFactory { get; protected set; }

        public TimeSpan AllowedClockSkew { get; protected set; }

        public virtual IToken TokenForSelf(IClaimsPrincipal principal, RequestToken tokenRequest)
        {
            return TokenForService(principal, tokenRequest);
        }

        /// <summary>
        /// This and each later operation throw with the message TokenFormat, so the base class
        /// issues, refreshes and parses nothing on its own.
        /// </summary>
        public virtual IToken TokenForService(IClaimsPrincipal principal, RequestToken tokenRequest)
        {
            throw new NotSupportedException("TokenFormat");
        }

        public virtual RequestTokenResponse TokenRequest(IClaimsPrincipal principal, RequestToken tokenRequest)
        {
            throw new NotSupportedException("TokenFormat");
        }

        public virtual IToken TokenRefresh(IToken token, TimeSpan lifetime)
        {
            throw new NotSupportedException("TokenFormat");
        }

        public virtual RequestTokenResponse RefreshTokenRequest(RefreshToken refreshRequest)
        {
            throw new NotSupportedException("TokenFormat");
        }

        public virtual IToken Deserialize(String tokenString)
        {
            throw new NotSupportedException("TokenFormat");
        }

        #endregion

        /// <summary>
        /// Limits a requested lifetime to the relying party's maximum token lifetime.
        /// </summary>
        public static TimeSpan LimitExpiry(IRelyingParty relyingParty, TimeSpan expiry)
        {
            if (relyingParty == null)
            {
                throw new ArgumentNullException("relyingParty");
            }

            // The lesser of the two wins: asking for 8 hours against a 1-hour maximum gives 1
            // hour, and asking for 30 minutes gives 30 minutes. Only the upper bound is applied,
            // so zero or negative values pass through unchanged.
            return (expiry > relyingParty.MaxTokenLifetime) ? relyingParty.MaxTokenLifetime : expiry;
        }
    }
}
