using System;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// A issuer of tokens.  A STS is an example of a TokenIssuer.  Issuers must be known
    /// to relying parties.  Relying parties must create a TrustedIssuer that has the issuers
    /// public key.  This type is used by individual relying parties.  For relying party collections,
    /// see TrustedIssuers.
    /// </summary>
    public interface ITrustedIssuer
    {
        /// <summary>
        /// The id of this issuer
        /// </summary>
        String Id { get; }

        /// <summary>
        /// The cert used by the relying party to decipher tokens coming from the issuer (if any)
        /// </summary>
        X509Certificate2 DecipherCertificate { get; }

        /// <summary>
        /// The cert used by the relying party to verify token messages that come from the issuer
        /// </summary>
        X509Certificate2 VerifyCertificate { get; }

        /// <summary>
        /// The location of the token service
        /// </summary>
        Uri Location { get; }
    }
}
