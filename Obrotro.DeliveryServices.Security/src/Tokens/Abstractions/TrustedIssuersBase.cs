/*
 * Keeps trusted issuers in a dictionary keyed by string, together with one DecipherCertificate for
 * the whole collection; construction adds no issuers.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Abstractions
{
    public class TrustedIssuersBase : Dictionary<String, ITrustedIssuer>, ITrustedIssuers
    {
        public TrustedIssuersBase(X509Certificate2 decipherCertificate)
        {
            DecipherCertificate = decipherCertificate;
        }

        public X509Certificate2 DecipherCertificate { get; protected set; }
    }
}
