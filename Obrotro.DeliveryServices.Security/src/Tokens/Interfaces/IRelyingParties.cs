using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// Relying parties are keyed by string; the signing certificate and lifetimes here apply across
    /// the whole collection.
    /// </summary>
    public interface IRelyingParties : IDictionary<String, IRelyingParty>
    {
        /// <summary>
        /// Certificate used to sign tokens issued for these relying parties.
        /// </summary>
        X509Certificate2 SigningCertificate { get; }

        /// <summary>
        /// Gets the default lifetime for a token in the replying party Token service.
        /// </summary>
        TimeSpan DefaultTokenLifetime { get; }
        /// <summary>
        /// Gets the maximum lifetime for any token in the replying party Token service.
        /// </summary>
        TimeSpan MaxTokenLifetime { get; }
    }
}
