using System;
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Interfaces;

namespace Obrotro.DeliveryServices.Configuration.Helpers
{
    public static class ObjectFactory
    {
        /// <summary>
        /// Creates an object of the named type with its parameterless constructor. Returns null
        /// when the type name does not resolve.
        /// </summary>
        public static Object CreateObjectOfType(string typeName)
        {
            if (String.IsNullOrEmpty(typeName))
            {
                throw new ArgumentNullException("typeName");
            }

            Type type = Type.GetType(typeName, false);
            return (type != null) ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Creates the named IConfiguredObjectFactory and lets it build its object from the given
        /// element. Returns null when the type does not resolve or is not such a factory.
        /// </summary>
        public static Object CreateObjectFromFactory(string factoryTypeName, ConfigurationElement element)
        {
            IConfiguredObjectFactory factory = CreateObjectOfType(factoryTypeName) as IConfiguredObjectFactory;
            return (factory != null) ? factory.CreateObject(element) : null;
        }
    }
}
