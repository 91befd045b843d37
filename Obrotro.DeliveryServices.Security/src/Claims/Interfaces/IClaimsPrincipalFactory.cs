using System.Collections.Generic;
using System.Security.Principal;

namespace Obrotro.DeliveryServices.Security.Claims.Interfaces
{
    /// <summary>
    /// Principals can be built from an identity and claims, or rebuilt from the XML that
    /// IClaimsPrincipal.Xml exposes.
    /// </summary>
    public interface IClaimsPrincipalFactory
    {
        /// <summary>
        /// Create a principal from some claims.
        /// </summary>
        /// <param name="identity">Initial identity</param>
        /// <param name="claims">Initial claims</param>
        IClaimsPrincipal CreatePrincipal(IIdentity identity, IEnumerable<Claim> claims);

        /// <summary>
        /// Create a principal from some serialized XML
        /// </summary>
        IClaimsPrincipal CreatePrincipal(string xml);

        /// <summary>
        /// Bind a collection of claims to a principal.  The implementer can decide what the principal (subject) is.
        /// </summary>
        IClaimsPrincipal BindToPrincipal(IClaimsPrincipal principal, IEnumerable<Claim> claims);
    }
}
