/*
 * Holds one relying party's id, its encipher and signing certificates, and its default and maximum
 * token lifetimes, all set by the constructor.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    public class RelyingPartyBase : IRelyingParty
    {
        public RelyingPartyBase(string id, X509Certificate2 encipherCertificate, X509Certificate2 signingCertificate, TimeSpan defaultTokenLifetime, TimeSpan maxTokenLifetime)
        {
            // An empty id is refused as well as null, both with ArgumentNullException;
            // certificates and lifetimes are not checked.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            Id = id;
            EncipherCertificate = encipherCertificate;
            SigningCertificate = signingCertificate;
            DefaultTokenLifetime = defaultTokenLifetime;
            MaxTokenLifetime = maxTokenLifetime;
        }

        public String Id { get; protected set; }

        /// <summary>
        /// The lifetimes have public setters and can change after construction, unlike the id and
        /// the certificates.
        /// </summary>
        public TimeSpan DefaultTokenLifetime { get; set; }

        public TimeSpan MaxTokenLifetime { get; set; }

        public X509Certificate2 EncipherCertificate { get; protected set; }

        public X509Certificate2 SigningCertificate { get; protected set; }
    }
}
