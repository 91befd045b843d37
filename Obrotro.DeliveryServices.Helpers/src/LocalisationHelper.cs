/*
 * Resolves localised strings through a single Localiser that is built lazily and shared by the
 * whole process. Both GetString overloads go through GetLocaliser. On first use it reads the
 * configuration section, builds a CultureInfo from the section's default culture, and pairs it
 * with a resx-based resource provider. The result is cached for every later call.
 */
using System;
using System.Configuration;
using System.Globalization;
using Obrotro.DeliveryServices.Localisation;
using Obrotro.DeliveryServices.Localisation.Common;
using Obrotro.DeliveryServices.Localisation.Interfaces;

namespace Obrotro.DeliveryServices.Helpers
{
    public static class LocalisationHelper
    {
        #region Private Fields

        private const string LOCALISER_PATH = "obrotro.deliveryservices/localisation";

        #endregion

        #region Private Static Fields

        private static object localiserLock = new object();
        private static Localiser localiser = null;

        #endregion

        #region Public Static Methods

        public static string GetString(string key)
        {
            return GetLocaliser().GetString(key);
        }

        public static string GetString(string key, params object[] parameters)
        {
            return GetLocaliser().GetString(key, parameters);
        }

        #endregion

        #region Private Static Methods

        private static Localiser GetLocaliser()
        {
            // The lock makes the null check and the creation atomic, so concurrent first callers
            // build only one Localiser. Every later call still takes the lock before it returns
            // the cached instance.
            lock (localiserLock)
            {
                if (localiser == null)
                {
                    // get the configuration section
                    LocalisationConfigSection configSection = (LocalisationConfigSection)ConfigurationManager.GetSection(LOCALISER_PATH);
                    // A missing section is reported as a NullReferenceException with the message
                    // configuration. Because localiser stays null, the next call tries the whole
                    // set-up again.
                    if (configSection == null)
                        throw new NullReferenceException("configuration");
                    // instantiate the localiser
                    CultureInfo cultureInfo = new CultureInfo(configSection.DefaultCulture);
                    localiser = new Localiser(cultureInfo, GetLocalisationProvider(configSection));
                }
                return localiser;
            }
        }

        private static ILocalisedResourceProvider GetLocalisationProvider(LocalisationConfigSection configSection)
        {
            // The factory receives the whole configuration section, and its result is cast to the
            // provider interface the Localiser expects.
            return (ILocalisedResourceProvider)new ResxLocalisationFactory().CreateObject(configSection);
        }

        #endregion
    }
}
