/*
 * Builds one token service from a TokenServiceElement and registers it in the shared
 * ITokenServices container. CreateTokenService checks that the container already holds
 * certificates and a claims principal factory, then TryParse reads the element and resolves its
 * relying-party and trusted-issuer sections through GetRelyingParties and GetTrustedIssuers. Those
 * two look up each certificate ID in the container's certificate dictionary and throw
 * ConfigurationErrorException when an ID is missing. The resulting TokenServiceBase is stored in
 * the container under its own ID. Each helper is virtual, so a subclass can replace one parsing
 * step.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration.Abstractions
{
    public class TokenServiceFactoryBase : ITokenServiceFactory
    {
        #region ITokenServiceFactory Members

        /// <summary>
        /// Returns the new service, or null when TryParse rejects the element, in which case
        /// nothing is added to the container. TokenServicesFactoryBase ignores this return value
        /// and relies on the service having been added to the container.
        /// </summary>
        public virtual ITokenService CreateTokenService(TokenServiceElement serviceConfig, ITokenServices container)
        {
            if (serviceConfig == null)
            {
                throw new ArgumentNullException("serviceConfig");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // The container must be fully set up before any service is built, because its
            // certificates resolve every certificate ID and its claims factory and clock skew are
            // copied into each service.
            if (container.Certificates == null)
            {
                throw new ArgumentException("ITokenService.Certificates");
            }

            if (container.ClaimsPrincipalFactory == null)
            {
                throw new ArgumentException("ITokenService.ClaimsPrincipalFactory");
            }

            string id;
            string displayName;
            IRelyingParties relyingParties;
            ITrustedIssuers trustedIssuers;
            ICollection<string> allowedHosts;
            ITokenService Service = null;
            if (TryParse(serviceConfig, container.Certificates, out id, out displayName, out relyingParties, out trustedIssuers, out allowedHosts))
            {
                // IDs are unique within the container: a second element with the same ID throws
                // instead of replacing the first.
                if (!container.ContainsKey(id))
                {   // create and add to container under own ID
                    // The claims principal factory and AllowedClockSkew come from the container,
                    // so every service built into one container shares them.
                    Service = new TokenServiceBase(id, displayName, relyingParties, trustedIssuers, allowedHosts, container.ClaimsPrincipalFactory, container.AllowedClockSkew);
                    container.Add(id, Service);
                }
                else
                {
                    throw new ArgumentException("DuplicateTokenServiceKey");
                }
            }

            return Service;
        }

        #endregion

        /// <summary>
        /// Succeeds only when the element has a non-empty Id and at least one of the relying-party,
        /// trusted-issuer or allowed-hosts collections is present; otherwise every out value stays
        /// null and false is returned. Configuration errors inside the collections throw rather
        /// than making this return false.
        /// </summary>
        protected virtual Boolean TryParse(TokenServiceElement serviceConfig, IDictionary<String, X509Certificate2> certificates, out String id, out String displayName, out IRelyingParties relyingParties, out ITrustedIssuers trustedIssuers, out ICollection<String> allowedHosts)
        {
            if (serviceConfig == null)
            {
                throw new ArgumentNullException("serviceConfig");
            }

            if (certificates == null)
            {
                throw new ArgumentNullException("certificates");
            }

            Boolean isParsed = false;
            id = null;
            displayName = null;
            relyingParties = null;
            trustedIssuers = null;
            allowedHosts = null;
            string serviceId = serviceConfig.Id;
            if (!String.IsNullOrEmpty(serviceId))
            {
                if (serviceConfig.RelyingPartyCollection != null || serviceConfig.TrustedIssuersCollection != null || serviceConfig.AllowedHostsCollection != null)
                {
                    relyingParties = this.GetRelyingParties(serviceConfig.RelyingPartyCollection, certificates);
                    // Trusted issuers are optional; without the collection trustedIssuers stays
                    // null.
                    if (serviceConfig.TrustedIssuersCollection != null)
                    {
                        trustedIssuers = this.GetTrustedIssuers(serviceConfig.TrustedIssuersCollection, certificates);
                    }

                    id = serviceId;
                    displayName = serviceConfig.DisplayName;
                    allowedHosts = serviceConfig.AllowedHostsCollection.AllowedHosts();
                    isParsed = true;
                }
            }

            return isParsed;
        }

        /// <summary>
        /// Builds the relying-party set signed with one shared certificate. An empty collection
        /// returns null. A non-empty one needs a signingId that exists in the dictionary, and each
        /// party needs a non-empty Id and an encipherId that exists in the dictionary. Any failure
        /// throws ConfigurationErrorException, so a single bad entry aborts the whole set.
        /// </summary>
        protected virtual IRelyingParties GetRelyingParties(RelyingPartyCollection relyingPartiesConfig, IDictionary<String, X509Certificate2> certificates)
        {
            if (relyingPartiesConfig == null)
            {
                throw new ArgumentNullException("relyingPartiesConfig");
            }

            if (certificates == null)
            {
                throw new ArgumentNullException("certificates");
            }

            IRelyingParties relyingParties = null;
            if (relyingPartiesConfig.Count > 0)
            {
                string signerID = relyingPartiesConfig.SigningId;
                if (!String.IsNullOrEmpty(signerID))
                {
                    if (certificates.ContainsKey(signerID))
                    {
                        X509Certificate2 signer = certificates[signerID];
                        // A key that is present but maps to a null certificate is not treated as
                        // an error: the method falls through and returns null.
                        if (signer != null)
                        {
                            // The collection-level lifetimes are the defaults every party starts
                            // with.
                            TimeSpan defaultLifetime = relyingPartiesConfig.DefaultLifetime;
                            TimeSpan maxLifetime = relyingPartiesConfig.MaxLifetime;
                            relyingParties = new RelyingPartiesBase(signer, defaultLifetime, maxLifetime);
                            foreach (RelyingPartyElement relyingPartyConfig in relyingPartiesConfig)
                            {   // create relyingParty and add; may overwrite default from container
                                string relyingPartyID = relyingPartyConfig.Id;
                                if (!String.IsNullOrEmpty(relyingPartyID))
                                {
                                    string encipherCertificateID = relyingPartyConfig.EncipherId;
                                    if (!String.IsNullOrEmpty(encipherCertificateID) && certificates.ContainsKey(encipherCertificateID))
                                    {
                                        X509Certificate2 encipher = certificates[encipherCertificateID];

                                        // Each party may override either lifetime with its own
                                        // string, but only when the string parses as a TimeSpan:
                                        // "00:30:00" gives 30 minutes, while an empty or
                                        // unparseable value such as "abc" keeps the collection
                                        // value. The lifetime variable is shared by both parses
                                        // and is read only after a successful one.
                                        TimeSpan relyingDefaultLifetime = defaultLifetime;
                                        TimeSpan relyingMaxLifetime = maxLifetime;
                                        TimeSpan lifetime = TimeSpan.Zero;
                                        String lifetimeDef = relyingPartyConfig.DefaultLifetimeDef;
                                        if (!String.IsNullOrEmpty(lifetimeDef) && TimeSpan.TryParse(lifetimeDef, out lifetime))
                                        {
                                            relyingDefaultLifetime = lifetime;
                                        }

                                        lifetimeDef = relyingPartyConfig.MaxLifetimeDef;
                                        if (!String.IsNullOrEmpty(lifetimeDef) && TimeSpan.TryParse(lifetimeDef, out lifetime))
                                        {
                                            relyingMaxLifetime = lifetime;
                                        }

                                        relyingParties.Add(relyingPartyID,
                                            new RelyingPartyBase(relyingPartyID, encipher, signer, relyingDefaultLifetime, relyingMaxLifetime));
                                    }
                                    else
                                    {
                                        throw new ConfigurationErrorException(String.Format("BadCertificateID {0} in RelyingParty: {1}",
                                            relyingPartyConfig.EncipherId, relyingPartyConfig.Id));
                                    }
                                }
                                else
                                {
                                    throw new ConfigurationErrorException("Missing RelyingParty ID");
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new ConfigurationErrorException(String.Format("BadCertificateID {0} for signingId for Relying Parties", signerID));
                    }
                }
                else
                {
                    throw new ConfigurationErrorException("Missing or empty signingId for Relying Parties");
                }
            }

            return relyingParties;
        }

        /// <summary>
        /// Mirrors GetRelyingParties for issuers: an empty collection returns null, a non-empty one
        /// needs a decipherId found in the dictionary, and every issuer needs a non-empty Id and a
        /// verifyId found in the dictionary, otherwise ConfigurationErrorException is thrown. The
        /// single decipher certificate is shared by the set and by every issuer in it.
        /// </summary>
        protected virtual ITrustedIssuers GetTrustedIssuers(TrustedIssuersCollection trustedIssuersConfig, IDictionary<String, X509Certificate2> certificates)
        {
            if (trustedIssuersConfig == null)
            {
                throw new ArgumentNullException("trustedIssuersConfig");
            }

            if (certificates == null)
            {
                throw new ArgumentNullException("certificates");
            }

            ITrustedIssuers issuers = null;
            if (trustedIssuersConfig.Count > 0)
            {
                string decipherCertificateID = trustedIssuersConfig.DecipherId;
                if (!String.IsNullOrEmpty(decipherCertificateID))
                {
                    if (certificates.ContainsKey(decipherCertificateID))
                    {
                        X509Certificate2 decipher = certificates[decipherCertificateID];
                        // As with the signer, a key that maps to a null certificate leaves issuers
                        // null without an error.
                        if (decipher != null)
                        {
                            issuers = new TrustedIssuersBase(decipher);
                            foreach (TrustedIssuerElement trustedIssuerConfig in trustedIssuersConfig)
                            {   // create Issuer and add
                                string issuerID = trustedIssuerConfig.Id;
                                if (!String.IsNullOrEmpty(issuerID))
                                {
                                    string verifyCertificateID = trustedIssuerConfig.VerifyId;
                                    if (!String.IsNullOrEmpty(verifyCertificateID) && certificates.ContainsKey(verifyCertificateID))
                                    {
                                        X509Certificate2 verify = certificates[verifyCertificateID];

                                        // Location is optional and lenient: a string that
                                        // Uri.TryCreate accepts as neither an absolute nor a
                                        // relative URI leaves location null rather than throwing.
                                        Uri location = null;
                                        if (!String.IsNullOrEmpty(trustedIssuerConfig.Location))
                                        {
                                            Uri loc;
                                            if (Uri.TryCreate(trustedIssuerConfig.Location, UriKind.RelativeOrAbsolute, out loc))
                                            {
                                                location = loc;
                                            }
                                        }

                                        // An issuer whose verifyId maps to a null certificate is
                                        // left out of the set without raising an error.
                                        if (!String.IsNullOrEmpty(issuerID) && verify != null)
                                        {
                                            issuers.Add(issuerID, new TrustedIssuerBase(issuerID, decipher, verify, location));
                                        }
                                    }
                                    else
                                    {
                                        throw new ConfigurationErrorException(String.Format("BadCertificateID {0} for Trusted Issuer: {1}",
                                            trustedIssuerConfig.VerifyId, trustedIssuerConfig.Id));
                                    }
                                }
                                else
                                {
                                    throw new ConfigurationErrorException("Missing Trusted Issuer ID");
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new ConfigurationErrorException(String.Format("BadCertificateID {0} for decipherId for Trusted Issuers", decipherCertificateID));
                    }
                }
                else
                {
                    throw new ConfigurationErrorException("Missing or empty decipherId for Trusted Issuers");
                }
            }

            return issuers;
        } 
    }
}
