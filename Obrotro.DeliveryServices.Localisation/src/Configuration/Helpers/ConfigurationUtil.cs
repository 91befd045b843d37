using System;
using System.Configuration;

namespace Obrotro.DeliveryServices.Configuration.Helpers
{
    public static class ConfigurationUtil
    {
        /// <summary>
        /// Returns the section at the given path of the application configuration, for example
        /// "obrotro.deliveryservices/tokenManager", or null when the path is empty or names no
        /// configuration section.
        /// </summary>
        public static ConfigurationSection GetSection(string sectionPath)
        {
            if (String.IsNullOrEmpty(sectionPath))
            {
                return null;
            }

            return ConfigurationManager.GetSection(sectionPath) as ConfigurationSection;
        }
    }
}
