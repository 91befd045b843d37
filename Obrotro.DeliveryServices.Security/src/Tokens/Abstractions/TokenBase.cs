/*
 * Holds the data every token carries: its owner, the claims principal, its validity window, target
 * address, required template, relying party and issuer. These are set once through a constructor
 * and can be changed afterwards only by derived classes. Derived tokens supply IsValid and
 * Serialize, so the validity checks and the serialized form live there.
 */
using System;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    /// <summary>
    /// The parts of a token common to every token format; a derived token decides its validity
    /// and its serialized form.
    /// </summary>
    public abstract class TokenBase : IToken
    {
        /// <summary>
        /// A token that starts now.
        /// </summary>
        protected TokenBase(string owner, IClaimsPrincipal principal, DateTime expiry, string serviceUrl, string reqTokenTemplate, IRelyingParty relyingParty, ITrustedIssuer issuer)
            : this(owner, principal, DateTime.UtcNow, expiry, serviceUrl, reqTokenTemplate, relyingParty, issuer)
        {
        }

        /// <summary>
        /// Values are stored as given, with no check that start precedes expiry. The shorter
        /// constructor passes DateTime.UtcNow, so an expiry compared with that start should also be
        /// UTC.
        /// </summary>
        protected TokenBase(string owner, IClaimsPrincipal principal, DateTime start, DateTime expiry, string serviceUrl, string reqTokenTemplate, IRelyingParty relyingParty, ITrustedIssuer issuer)
        {
            Owner = owner;
            Principal = principal;
            Start = start;
            Expiry = expiry;
            ServiceUrl = serviceUrl;
            RequiredTokenTemplate = reqTokenTemplate;
            RelyingParty = relyingParty;
            Issuer = issuer;
        }

        public String Owner { get; protected set; }

        public IRelyingParty RelyingParty { get; protected set; }

        public ITrustedIssuer Issuer { get; protected set; }

        public DateTime Expiry { get; protected set; }

        public DateTime Start { get; protected set; }

        public IClaimsPrincipal Principal { get; protected set; }

        public string ServiceUrl { get; protected set; }

        public string RequiredTokenTemplate { get; protected set; }

        public abstract bool IsValid();

        public abstract String Serialize();
    }
}
