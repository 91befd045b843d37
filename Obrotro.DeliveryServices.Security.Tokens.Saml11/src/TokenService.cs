/*
 * Issues, refreshes and reads Saml11 tokens for configured relying parties. TokenForService builds
 * a token whose lifetime is limited by the relying party, and TokenRequest serializes it into a
 * response. RefreshTokenRequest parses an incoming token through Deserialize, which calls
 * Assertion.ParseSerializedToken with this service supplying trusted issuers, allowed hosts, clock
 * skew and the claims factory. TokenRefresh then reissues that token's claims under this service's
 * Id, with an expiry capped by the relying party's maximum lifetime.
 */
using System;
using System.Security.Principal;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Cryptography;
using Obrotro.DeliveryServices.Security.Claims;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Messages;
using Obrotro.DeliveryServices.Security.Messages.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
    public class TokenService : TokenServiceBase
    {

        public TokenService(string id, string displayName, IRelyingParties relyingParties, ITrustedIssuers trustedIssuers, ICollection<string> alternateHosts, IClaimsPrincipalFactory claimsFactory, TimeSpan allowedClockSkew)
            : base(id, displayName, relyingParties, trustedIssuers, alternateHosts, claimsFactory, allowedClockSkew)
        {
        }
 
        #region interface overloads

        /// <summary>
        /// Creates a token for the given principal and token request.
        /// </summary>
        /// <param name="principal">The principal to create the token for.</param>
        /// <param name="tokenRequest">The request describing the service the token will be presented to.</param>
        /// <returns>A <see cref="IToken"/> suitable for transimssion to the service</returns>
        public override IToken TokenForService(IClaimsPrincipal principal, RequestToken tokenRequest)
        {
            if (principal == null)
                throw new ArgumentNullException("principal");
            if (tokenRequest == null)
                throw new ArgumentNullException("serviceUrl");
            if (!tokenRequest.IsValid)
                throw new RequestTokenException();

            IToken returnValue = null;
            // An unknown service id, or no relying parties at all, throws
            // RelyingPartyNotFoundException rather than returning null.
            if (RelyingParties != null && RelyingParties.ContainsKey(tokenRequest.ServiceId))
            {
                IRelyingParty relyingParty = RelyingParties[tokenRequest.ServiceId];
                // An empty requested lifetime falls back to the relying party default. Otherwise
                // it is parsed as a TimeSpan, so "01:30:00" gives 90 minutes and malformed text
                // throws FormatException.
                TimeSpan expiry = (string.IsNullOrEmpty(tokenRequest.RequestedLifetime)) ? relyingParty.DefaultTokenLifetime : TimeSpan.Parse(tokenRequest.RequestedLifetime);

                // limit the expiry to that which is allowed by the relying party
                expiry = TokenServiceBase.LimitExpiry(relyingParty, expiry);

                // Locally issued tokens carry no trusted issuer (null). The expiry is an absolute
                // UTC time computed from the limited lifetime.
                returnValue = new Token(Id, principal, DateTime.UtcNow + expiry, tokenRequest.ServiceUrl, tokenRequest.RequestTokenTemplate, relyingParty, null);
            }
            else
                throw new RelyingPartyNotFoundException();

            return returnValue;
        }

        public override RequestTokenResponse TokenRequest(IClaimsPrincipal principal, RequestToken tokenRequest)
        {
            IToken token = TokenForService(principal, tokenRequest);
            if (token != null)
            {
                // serialise the token and serviceURLs
                RequestTokenResponse response = new RequestTokenResponse();
                // The "o" round-trip format keeps the UTC designator, so clients can parse the
                // exact instant.
                response.Expiry = token.Expiry.ToUniversalTime().ToString("o");
                response.ServiceId = token.RelyingParty.Id;
                response.ServiceUrl = token.ServiceUrl;
                // Serialize can return null when assertion creation produced no document.
                response.Token = token.Serialize();
                response.TokenTemplate = token.RequiredTokenTemplate;

                return response;
            }
            return null;
        }

        public override IToken TokenRefresh(IToken token, TimeSpan lifetime)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (token.Principal == null)
                throw new ArgumentException("token has no principal");
            if (!token.IsValid())
                throw new ArgumentException("token is invalid");

            IToken newToken = null;
            if (token.RelyingParty != null && ClaimsPrincipalFactory != null && token.Principal != null)
            {
                // A zero lifetime means no lifetime was requested and selects the relying party
                // default.
                lifetime = (lifetime == default(TimeSpan)) ? token.RelyingParty.DefaultTokenLifetime : lifetime;
                DateTime startTime = token.Start;
                // The cap is measured from the token's start. For a parsed token that start
                // already has the clock skew subtracted. With a start of 10:00 and a maximum
                // lifetime of 8 hours, a refresh at 17:30 asking for 1 hour gets 18:00, not 18:30.
                DateTime maxExpiry = startTime + token.RelyingParty.MaxTokenLifetime;
                DateTime expiry = DateTime.UtcNow + lifetime;
                DateTime cappedExpiry = (expiry > maxExpiry) ? maxExpiry : expiry;

                List<Claim> claims = null;
                if (token.Principal.Claims != null && token.Principal.Claims.Count > 0)
                {
                    claims = new List<Claim>(token.Principal.Claims.Count);
                    foreach (var c in token.Principal.Claims)
                        claims.Add(new Claim(null, c.ClaimType, c.Value, c.ValueType, Id, c.OriginalIssuer, c.Properties));
                }
                IClaimsPrincipal newPrincipal = ClaimsPrincipalFactory.CreatePrincipal(token.Principal, claims);
                // The original start is kept, so repeated refreshes can never extend the expiry
                // past start plus the maximum lifetime.
                newToken = new Token(Id, newPrincipal, startTime, cappedExpiry, token.ServiceUrl, token.RequiredTokenTemplate, token.RelyingParty, null);
            }

            return newToken;
        }

        public override RequestTokenResponse RefreshTokenRequest(RefreshToken refreshRequest)
        {
            if (refreshRequest == null)
                throw new ArgumentNullException("refreshRequest");
            if (!refreshRequest.IsValid)
                throw new RefreshTokenException();

            // Deserialize throws on failed signature, audience, time or issuer checks, and returns
            // null when the conditions or encrypted data are missing.
            IToken token = Deserialize(refreshRequest.Token);
            if (token != null)
            {
                // An empty requested lifetime becomes a zero TimeSpan, which TokenRefresh replaces
                // with the relying party default.
                IToken newToken = TokenRefresh(token, (!string.IsNullOrEmpty(refreshRequest.RequestedLifetime)) ? TimeSpan.Parse(refreshRequest.RequestedLifetime) : new TimeSpan());
                if (newToken != null)
                {
                    RequestTokenResponse response = new RequestTokenResponse();
                    response.Expiry = newToken.Expiry.ToUniversalTime().ToString("o");
                    response.ServiceId = newToken.RelyingParty.Id;
                    response.ServiceUrl = newToken.ServiceUrl;
                    response.Token = newToken.Serialize();
                    response.TokenTemplate = newToken.RequiredTokenTemplate;
                    return response;
                }
                return null;
            }
            return null;
        }

        public override IToken Deserialize(string tokenString)
        {
            // Passing this service supplies the trusted issuers, allowed hosts, clock skew,
            // relying parties and claims factory that the parser checks against.
            return Assertion.ParseSerializedToken(tokenString, this);
        }
        #endregion
    }
}
