using System;
using System.Configuration;

namespace Obrotro.DeliveryServices.Configuration.Interfaces
{
    /// <summary>
    /// A factory named by type in configuration; it builds its object from the configuration
    /// element handed to it.
    /// </summary>
    public interface IConfiguredObjectFactory
    {
        Object CreateObject(ConfigurationElement element);
    }
}
