/*
 * Holds relying parties by id in a Dictionary with the default case-sensitive string comparer. A
 * signing certificate and default and maximum token lifetimes are stored alongside them. These
 * values are kept as given, and only derived classes can replace them.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    public class RelyingPartiesBase : Dictionary<String, IRelyingParty>, IRelyingParties
    {
        public RelyingPartiesBase(X509Certificate2 signingCertificate, TimeSpan defaultTokenLifetime, TimeSpan maxTokenLifetime)
        {
            SigningCertificate = signingCertificate;
            DefaultTokenLifetime = defaultTokenLifetime;
            MaxTokenLifetime = maxTokenLifetime;
        }

        public X509Certificate2 SigningCertificate { get; protected set; }

        public TimeSpan DefaultTokenLifetime { get; protected set; }

        public TimeSpan MaxTokenLifetime { get; protected set; }
    }
}
