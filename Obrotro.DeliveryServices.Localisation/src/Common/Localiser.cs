/*
 * Looks up localised strings through a resource provider for one fixed culture, and falls back to
 * returning the key when lookup or formatting throws. The constructor rejects null arguments, and
 * the formatting overload builds on the plain lookup.
 */
using System;
using System.Globalization;
using Obrotro.DeliveryServices.Localisation.Interfaces;

namespace Obrotro.DeliveryServices.Localisation.Common
{
    public class Localiser
    {
        public CultureInfo CultureInfo { get; private set; }
        public ILocalisedResourceProvider Provider { get; private set; }

        public Localiser(CultureInfo culture, ILocalisedResourceProvider provider)
        {
            if (culture == null) { throw new ArgumentNullException("culture"); }
            this.CultureInfo = culture;

            if (provider == null) { throw new ArgumentNullException("provider"); }
            this.Provider = provider;
        }

        public string GetString(string key)
        {
            try
            {
                return this.Provider.GetString(this.CultureInfo, key);
            }
            catch
            {
                // If there are any problems reading the string, just return the key
                return key;
            }
        }

        public string GetString(string key, params object[] parameters)
        {
            // With no parameters the text skips string.Format, so literal braces such as "{0}"
            // come back unchanged instead of throwing.
            if (parameters == null || parameters.Length == 0)
            {
                return this.GetString(key);
            }

            try
            {
                // If the text holds "{1}" but only one parameter is given, the FormatException is
                // caught and the raw key is returned, not the localised text.
                return string.Format(this.GetString(key), parameters);
            }
            catch
            {
                // If there are any problems reading the string, just return the key
                return key;
            }
        }
    }
}
