/*
 * Creates the ITokenServices container and fills it with one token service per configured element.
 * The public CreateTokenServices reads the claims principal factory and clock skew from the
 * collection and wraps them, together with the certificate dictionary, in a TokenServicesBase.
 * Only then does it run the static helper, because each per-element factory reads those values
 * back from the container. The helper builds a factory for each element from its configured type
 * and lets that factory add the service.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Abstractions;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration.Abstractions
{
    public class TokenServicesFactoryBase : ITokenServicesFactory
    {
        #region ITokenServicesFactory

        public virtual ITokenServices CreateTokenServices(TokenServicesCollection servicesConfig, IDictionary<String, X509Certificate2> certificates)
        {
            if (servicesConfig == null)
            {
                throw new ArgumentNullException("servicesConfig");
            }

            if (certificates == null)
            {
                throw new ArgumentNullException("certificates");
            }

            IClaimsPrincipalFactory claimsPrincipalFactory = servicesConfig.GetClaimsPrincipalFactory();
            if (claimsPrincipalFactory == null)
            {
                // A missing claims principal factory is fatal here; no container is built without
                // one.
                throw new Exception("NoClaimsPrincipalFactory");
            }

            TimeSpan allowedClockSkew = servicesConfig.GetAllowedClockSkew();
            ITokenServices services = new TokenServicesBase(certificates, claimsPrincipalFactory, allowedClockSkew);

            CreateTokenServices(servicesConfig, services);
            return services;
        }
        #endregion

        protected static void CreateTokenServices(TokenServicesCollection servicesConfig, ITokenServices services)
        {
            if (servicesConfig == null)
            {
                throw new ArgumentNullException("servicesConfig");
            }

            foreach (TokenServiceElement serviceConfig in servicesConfig)
            {   // create and add service to list; services can not overwrite same ID in list
                var serviceFactory = serviceConfig.GetTokenServiceFactory();
                string serviceId = serviceConfig.Id;
                // Elements with an empty Id or no usable factory type are skipped without error.
                // The CreateTokenService result is not kept, because TokenServiceFactoryBase adds
                // the service to the container itself.
                if (!String.IsNullOrEmpty(serviceId) && serviceFactory != null)
                {
                    serviceFactory.CreateTokenService(serviceConfig, services);
                }
            }
        }
    }
}
