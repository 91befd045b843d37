#region Using Directives

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Logging.Interfaces;

#endregion

namespace Obrotro.DeliveryServices.Logging
{
    /// <summary>
    /// Factory class that constructs a WindowsEventLogger object based on the config
    /// information passed in.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "This class will be instantiated dynamically by the ObjectManager.")]
    public class WindowsEventLoggerFactory : IConfiguredObjectFactory
    {

        #region IConfiguredObjectFactory Implementation

        /// <summary>
        /// Creates or returns that specified object using the ConfigurationElement passed in.
        /// </summary>
        /// <param name="section">The ConfigurationElement used to construct the object.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This method consists of independent logic that is easy to follow.")]
        public object CreateObject(ConfigurationElement section)
        {
            // The section must be exactly this configuration type; anything else, including null,
            // is rejected below.
            WindowsEventLoggerConfigSection config = section as WindowsEventLoggerConfigSection;

            if (config == null)
            {
                // ArgumentOutOfRangeException is used for a wrong section type, matching the text
                // file factory.
                throw new ArgumentOutOfRangeException("section");
            }

            // This throws InvalidOperationException when the configured source is not registered,
            // so a missing source fails at creation rather than on the first event.
            return new WindowsEventLogger(config.SourceName);
        }

        #endregion
    }

}
