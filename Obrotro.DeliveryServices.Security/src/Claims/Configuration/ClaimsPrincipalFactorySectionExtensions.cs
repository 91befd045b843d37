/*
 * Turns a ClaimsPrincipalFactorySection into an IClaimsPrincipalFactory by instantiating the
 * configured factory type, either directly or through a further configuration section found at
 * FactoryPath.
 */
using System;
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;

namespace Obrotro.DeliveryServices.Security.Claims.Configuration
{
    public static class ClaimsPrincipalFactorySectionExtensions
    {
        public static IClaimsPrincipalFactory ClaimsPrincipalFactory(this ClaimsPrincipalFactorySection claimsPrincipleFactorySection)
        {
            if (!String.IsNullOrEmpty(claimsPrincipleFactorySection.FactoryType))
            {
                var factorySection = ConfigurationUtil.GetSection(claimsPrincipleFactorySection.FactoryPath);

                // Whether a section exists at FactoryPath picks the creation route: without one
                // the type is instantiated bare, and with one the section goes to ObjectFactory
                // along with the type name.
                if (factorySection == null)
                {
                    //create factory directly
                    return ObjectFactory.CreateObjectOfType(claimsPrincipleFactorySection.FactoryType) as IClaimsPrincipalFactory;
                }
                else
                {
                    //create factory
                    return ObjectFactory.CreateObjectFromFactory(claimsPrincipleFactorySection.FactoryType, factorySection) as IClaimsPrincipalFactory;
                }
            }

            // Reached only when FactoryType is null or empty; the as casts above also give null if
            // the created object is not an IClaimsPrincipalFactory.
            return null;
        }
    }
}
