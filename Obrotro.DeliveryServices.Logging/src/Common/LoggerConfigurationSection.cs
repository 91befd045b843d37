/*
 * Configuration section for the logger that holds three required settings: the log consumer
 * collection, the localiser element and the culture name. LoggerFactory reads it to build the
 * logger.
 */
using System;
using Obrotro.DeliveryServices.Configuration;
using System.Configuration;

namespace Obrotro.DeliveryServices.Logging.Common
{
    public class LoggerConfigurationSection : ConfigurationSection
    {
        private const string CONSUMERS_COLLECTION_NAME = "logConsumers";
        /// <summary>
        /// This is the default collection, so consumer elements can appear directly inside the
        /// section without a wrapping element.
        /// </summary>
        [ConfigurationProperty(CONSUMERS_COLLECTION_NAME, IsDefaultCollection = true, IsRequired = true)]
        public ObjectCollection LogConsumers
        {
            get
            {
                // Returns null if the stored value is not an ObjectCollection.
                ObjectCollection consumers = base[CONSUMERS_COLLECTION_NAME] as ObjectCollection;
                return consumers;
            }
        }

        private const string LOCALISER = "localiser";
        [ConfigurationProperty(LOCALISER, IsRequired = true)] 
        public ObjectElement Localiser
        {
            get
            {
                return base[LOCALISER] as ObjectElement;
            }
            set
            {
                base[LOCALISER] = value;
            }
        }

        private const string CULTURE = "culture";
        [ConfigurationProperty(CULTURE, IsRequired = true, IsKey = true)] 
        public String Culture
        {
            get
            {
                return base[CULTURE] as String;
            }
            set
            {
                base[CULTURE] = value;
            }
        }

        /// <summary>
        /// Returning false lets the property setters change values at runtime; a read-only element
        /// would reject them.
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }
    }
}
