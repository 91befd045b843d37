/*
 * A configuration collection of ObjectElement entries, each keyed by its name attribute.
 */
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Abstractions;

namespace Obrotro.DeliveryServices.Configuration
{
    [ConfigurationCollection(typeof(ObjectElement))]
    public class ObjectCollection : ConfigurationElementCollection<string, ObjectElement>
    {
    }
}
