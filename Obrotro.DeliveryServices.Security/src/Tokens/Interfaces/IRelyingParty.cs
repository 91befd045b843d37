using System;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// A party that relies on the token issuer.
    /// </summary>
    public interface IRelyingParty
    {
        /// <summary>
        /// The id of this relying party
        /// </summary>
        String Id { get; }

        /// <summary>
        /// Gets or sets the default lifetime for a token in the replying party Token service.
        /// </summary>
        TimeSpan DefaultTokenLifetime { get; set; }
        /// <summary>
        /// Gets or sets the maximum lifetime for any token in the replying party Token service.
        /// </summary>
        TimeSpan MaxTokenLifetime { get; set; }

        /// <summary>
        /// The cert used to encipher tokens from issuer to relying party.
        /// The encipher cert must contain the private key of the relying party.
        /// </summary>
        X509Certificate2 EncipherCertificate { get; }

        /// <summary>
        /// The cert used to sign tokens from issuer to relying party.
        /// The signing cert must contain the private key of the issuer.
        /// </summary>
        X509Certificate2 SigningCertificate { get; }
    }
}
