/*
 * Describes in configuration how to get one object: from a type attribute alone, or from a type
 * that is an IConfiguredObjectFactory plus the path of a section it reads. CreateObject picks the
 * path by whether Section is empty. It resolves the section through ConfigurationUtil and builds
 * the object through ObjectFactory.
 */
using System;
using System.Configuration;

using Obrotro.DeliveryServices.Configuration.Helpers;

namespace Obrotro.DeliveryServices.Configuration
{
    /// <summary>
    /// Names an object by type. With a section path the type is an IConfiguredObjectFactory that
    /// builds the object from that section; without one the type itself is created.
    /// </summary>
    public class BaseObjectElement : ConfigurationElement
    {
        private const string TYPE_PROPERTY_NAME = "type";
        private const string SECTION_PROPERTY_NAME = "section";

        [ConfigurationProperty(TYPE_PROPERTY_NAME, IsRequired = true)]
        public string Type
        {
            get
            {
                return this[TYPE_PROPERTY_NAME] as string;
            }
            set
            {
                this[TYPE_PROPERTY_NAME] = value;
            }
        }

        [ConfigurationProperty(SECTION_PROPERTY_NAME, IsRequired = false)]
        public string Section
        {
            get
            {
                return this[SECTION_PROPERTY_NAME] as string;
            }
            set
            {
                this[SECTION_PROPERTY_NAME] = value;
            }
        }

        public Object CreateObject()
        {
            // A missing or empty section attribute means the type is built with its parameterless
            // constructor; a type name that does not resolve yields null, not an exception.
            if (String.IsNullOrEmpty(Section))
            {
                return ObjectFactory.CreateObjectOfType(Type);
            }

            ConfigurationSection section = ConfigurationUtil.GetSection(Section);
            // Null also covers a path whose handler returns something other than a
            // ConfigurationSection.
            if (section == null)
            {
                throw new ConfigurationErrorsException("Missing configuration section " + Section);
            }

            return ObjectFactory.CreateObjectFromFactory(Type, section);
        }
    }
}
