using System;
using System.Configuration;
using System.Xml;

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

        /// <summary>
        /// Mono's collection copies only the child elements when it prepares a save; the
        /// collection's own attributes are copied here.
        /// </summary>
        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            base.Unmerge(sourceElement, parentElement, saveMode);
            if (Type.GetType("Mono.Runtime") != null)
            {
                foreach (PropertyInformation property in OwnAttributes(sourceElement))
                {
                    this[property.Name] = property.Value;
                }
            }
        }

        /// <summary>
        /// Mono writes only the child elements of a collection, so its own attributes are written
        /// here first.
        /// </summary>
        protected override bool SerializeElement(XmlWriter writer, bool serializeCollectionKey)
        {
            bool written = false;
            if (Type.GetType("Mono.Runtime") != null)
            {
                foreach (PropertyInformation property in OwnAttributes(this))
                {
                    writer.WriteAttributeString(property.Name, property.Converter.ConvertToInvariantString(property.Value));
                    written = true;
                }
            }
            return base.SerializeElement(writer, serializeCollectionKey) || written;
        }

        /// <summary>
        /// The attributes of the collection element itself (not its children) that were set in the
        /// file or by code.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<PropertyInformation> OwnAttributes(ConfigurationElement element)
        {
            foreach (PropertyInformation property in element.ElementInformation.Properties)
            {
                if (!(property.Value is ConfigurationElement) && property.ValueOrigin == PropertyValueOrigin.SetHere)
                {
                    yield return property;
                }
            }
        }
    }
}
