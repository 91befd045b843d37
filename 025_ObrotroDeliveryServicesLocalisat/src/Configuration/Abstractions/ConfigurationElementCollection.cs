using System;
using System.Configuration;

namespace Obrotro.DeliveryServices.Configuration.Abstractions
{
    /// <summary>
    /// A configuration collection of TElement, keyed by the element's configuration property that
    /// is marked IsKey.
    /// </summary>
    public class ConfigurationElementCollection<TKey, TElement> : System.Configuration.ConfigurationElementCollection
        where TElement : ConfigurationElement, new()
    {
        public TElement this[int index]
        {
            get
            {
                return (TElement)BaseGet(index);
            }
        }

        public void Add(TElement element)
        {
            BaseAdd(element);
        }

        public void Remove(TKey key)
        {
            BaseRemove(key);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new TElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            foreach (PropertyInformation property in element.ElementInformation.Properties)
            {
                if (property.IsKey)
                {
                    return property.Value;
                }
            }

            throw new ConfigurationErrorsException(typeof(TElement).Name + " has no key property");
        }
    }
}
