/*
 * Builds a token manager from a TokenManagerSection. CreateObject fetches the certificate
 * dictionary from the certificate manager section named by CertificatePath, and creates the
 * services factory from the type named in the collection. That factory builds the ITokenServices
 * container, which is then wrapped in a TokenManagerBase. When the services collection, the
 * certificates, the factory or the container is missing, it does not throw but still returns a
 * TokenManagerBase, built with null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Security.Certificates.Configuration;
using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration.Factories
{
    public class ConfiguredTokenManager : IConfiguredObjectFactory
    {
        public virtual object CreateObject(ConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (!(element is TokenManagerSection))
            {
                throw new ArgumentException("not a TokenManagerSection", "element");
            }

            var managerSection = element as TokenManagerSection;

            TokenServicesCollection servicesCollection = managerSection.ServicesCollection;
            if (servicesCollection != null)
            {
                IDictionary<String, X509Certificate2> certificates = GetCertificates(servicesCollection);
                ITokenServicesFactory servicesFactory = servicesCollection.GetTokenServicesFactory();
                // Exceptions from CreateTokenServices, such as the configuration errors raised
                // while parsing services, are not caught and reach the caller.
                if (certificates != null && servicesFactory != null)
                {
                    ITokenServices services = servicesFactory.CreateTokenServices(servicesCollection, certificates);
                    if (services != null)
                    {   // create mgr and return
                        return new TokenManagerBase(services);
                    }
                }
            }

            return new TokenManagerBase(null);
        }

        /// <summary>
        /// Returns null when CertificatePath is empty or the section at that path is missing or is
        /// not a CertificateManagerSection; otherwise returns that section's CertificateDictionary.
        /// </summary>
        protected static IDictionary<String, X509Certificate2> GetCertificates(TokenServicesCollection tokenServicesCollection)
        {
            if (tokenServicesCollection == null)
            {
                throw new ArgumentNullException("tokenServicesCollection");
            }

            string certificatePath = tokenServicesCollection.CertificatePath;
            if (!String.IsNullOrEmpty(certificatePath))
            {
                var certificateMgrSection = ConfigurationUtil.GetSection(certificatePath) as CertificateManagerSection;
                if (certificateMgrSection != null)
                {
                    return certificateMgrSection.CertificateDictionary;
                }
            } 

            return null;
        }
    }
}
