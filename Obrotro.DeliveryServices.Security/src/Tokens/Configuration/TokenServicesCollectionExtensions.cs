/*
 * Resolves the two pluggable parts of a token services collection: the services factory,
 * instantiated from a type name, and the claims principal factory, read from a separate
 * configuration section.
 */
using System;
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Security.Claims.Configuration;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
    public static class TokenServicesCollectionExtensions
    {
        public static ITokenServicesFactory GetTokenServicesFactory(this TokenServicesCollection tokenServicesCollection)
        {
            ITokenServicesFactory tokenServicesFactory = null;
            string typeName = tokenServicesCollection.TokenServicesFactoryTypedef;
            if (!String.IsNullOrEmpty(typeName))
            {
                // Null when the type name is empty or the object is not an ITokenServicesFactory;
                // ConfiguredTokenManager then falls back to a TokenManagerBase built with null.
                tokenServicesFactory = ObjectFactory.CreateObjectOfType(typeName) as ITokenServicesFactory;
            }

            return tokenServicesFactory;
        }

        public static IClaimsPrincipalFactory GetClaimsPrincipalFactory(this TokenServicesCollection tokenServicesCollection)
        {
            if (!String.IsNullOrEmpty(tokenServicesCollection.ClaimsFactorySectionPath))
            {
                // A missing section, or a section of another type, gives null, which
                // TokenServicesFactoryBase turns into an exception.
                var claimsFactorySection = ConfigurationUtil.GetSection(tokenServicesCollection.ClaimsFactorySectionPath) as ClaimsPrincipalFactorySection;
                if (claimsFactorySection != null)
                {
                    return claimsFactorySection.ClaimsPrincipalFactory();
                }
            }

            return null;
        }
    }
}
