using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// Holds a collection of trusted token issuers for a releying party.  A relying party may
    /// want to know which issuers it trusts.
    /// </summary>
    public interface ITrustedIssuers : IDictionary<String, ITrustedIssuer>
    {
        /// <summary>
        /// The relying party's decipher certificate.
        /// </summary>
        X509Certificate2 DecipherCertificate { get; }
    }
}
