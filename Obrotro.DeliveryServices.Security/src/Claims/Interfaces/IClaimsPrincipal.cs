using System.Collections.ObjectModel;
using System.Security.Principal;

namespace Obrotro.DeliveryServices.Security.Claims.Interfaces
{
    /// <summary>
    /// The principal is itself an IIdentity, so it can be passed wherever an identity is expected.
    /// </summary>
    public interface IClaimsPrincipal :  IIdentity
    {
        /// <summary>
        /// Returns an immutable collection of the claims present in the security token
        /// </summary>
        ReadOnlyCollection<Claim> Claims { get; }

        /// <summary>
        /// Returns the Xml for the claims principal.
        /// </summary>
        string Xml { get; }
    }
}
