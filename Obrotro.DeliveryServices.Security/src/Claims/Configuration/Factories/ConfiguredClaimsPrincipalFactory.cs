/*
 * Adapts the generic configured-object factory contract to claims principal factories:
 * CreateObject checks that it was given a ClaimsPrincipalFactorySection and then defers to that
 * section's ClaimsPrincipalFactory extension.
 */
using System;
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Security.Claims.Configuration;
using Obrotro.DeliveryServices.Security.Claims.Interfaces;

namespace Obrotro.DeliveryServices.Security.Claims.Configuration.Factories
{
    public class ConfiguredClaimsPrincipalFactory : IConfiguredObjectFactory
    {
        #region IConfiguredObjectFactory

        public virtual Object CreateObject(ConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (!(element is ClaimsPrincipalFactorySection))
            {
                throw new ArgumentException("not a ClaimsPrincipalFactorySection", "element");
            }

            var factorySection = element as ClaimsPrincipalFactorySection;
            // May return null when the section names no factory type or the created type is not an
            // IClaimsPrincipalFactory.
            return factorySection.ClaimsPrincipalFactory();
        }

        #endregion
    }
}
