/*
 * Builds a configured logger from a LoggerConfigurationSection. It creates the resource provider
 * from the localiser element, wraps it in a Localiser for the configured culture, then creates
 * each consumer element and registers it on a new LoggerImpl, in configuration order.
 */
using System;
using System.Configuration;
using Obrotro.DeliveryServices.Configuration;
using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Logging.Interfaces;
using Obrotro.DeliveryServices.Localisation.Interfaces;
using Obrotro.DeliveryServices.Localisation.Common;
using System.Globalization;

namespace Obrotro.DeliveryServices.Logging.Common
{
    public class LoggerFactory : IConfiguredObjectFactory
    {
        #region IConfiguredObjectFactory Members

        public object CreateObject(ConfigurationElement section)
        {
            LoggerConfigurationSection configSection = section as LoggerConfigurationSection;
            if (configSection == null)
            {
                // Any element that is not a LoggerConfigurationSection, including null, is
                // rejected here.
                throw new ArgumentOutOfRangeException("section");
            }

            // If the created object is not an ILocalisedResourceProvider, the as-cast yields null
            // and that null is passed to the Localiser.
            ILocalisedResourceProvider resourceProvider = (configSection.Localiser as BaseObjectElement).CreateObject() as ILocalisedResourceProvider;
            string culture = configSection.Culture;

            // The culture string must be a culture name that CultureInfo accepts; otherwise its
            // constructor throws.
            Localiser localiser = new Localiser(new CultureInfo(culture), resourceProvider);

            LoggerImpl newlogger = new LoggerImpl(localiser);

            foreach (ObjectElement consumer in configSection.LogConsumers)
            {
                // A created object that is not an ILogConsumer becomes null, and AddConsumer then
                // throws ArgumentNullException.
                ILogConsumer consum = (consumer as BaseObjectElement).CreateObject() as ILogConsumer;
                newlogger.AddConsumer(consum);
            }

            return newlogger;
        }
        #endregion
    }
}
