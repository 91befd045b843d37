/*
 * Creates the per-service factory named by the Factory type name of a TokenServiceElement.
 */
using System;

using Obrotro.DeliveryServices.Configuration.Helpers;
using Obrotro.DeliveryServices.Security.Tokens.Configuration.Interfaces;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
    public static class TokenServiceElementExtensions
    {
        public static ITokenServiceFactory GetTokenServiceFactory(this TokenServiceElement tokenServiceElement)
        {
            ITokenServiceFactory tokenServiceFactory = null;
            string typeName = tokenServiceElement.Factory;
            if (!String.IsNullOrEmpty(typeName))
            {
                // Yields null when Factory is empty or the created object is not an
                // ITokenServiceFactory; TokenServicesFactoryBase then skips the element.
                tokenServiceFactory = ObjectFactory.CreateObjectOfType(typeName) as ITokenServiceFactory;
            }

            return tokenServiceFactory;
        }
    }
}
