/*
 * Holds one trusted issuer as four values set once by the constructor: an ID, the certificates
 * stored as DecipherCertificate and VerifyCertificate, and a location URI.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    public class TrustedIssuerBase : ITrustedIssuer
    {
        public TrustedIssuerBase(string id, X509Certificate2 decipherCertificate, X509Certificate2 verifyCertificate, Uri location)
        {
            // Only the ID is checked, and an empty ID counts as missing. Null certificates or a
            // null location are accepted.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            Id = id;
            DecipherCertificate = decipherCertificate;
            VerifyCertificate = verifyCertificate;
            Location = location;
        }

        public String Id { get; protected set; }

        public X509Certificate2 DecipherCertificate { get; protected set; }

        public X509Certificate2 VerifyCertificate { get; protected set; }

        public Uri Location { get; protected set; }
    }
}
