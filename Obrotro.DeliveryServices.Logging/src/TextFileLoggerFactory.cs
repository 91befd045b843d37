#region Using Directives

using System;
using System.Configuration;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using Obrotro.DeliveryServices.Configuration.Interfaces;
using Obrotro.DeliveryServices.Logging.Interfaces;

#endregion

namespace Obrotro.DeliveryServices.Logging
{
     /// <summary>
    /// Factory class that constructs an TextFileLogger object based on the config
    /// information passed in.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification= "This class will be instantiated dynamically by the ObjectManager.")]
    public class TextFileLoggerFactory : IConfiguredObjectFactory
    {
        #region IConfiguredObjectFactory Implementation

        /// <summary>
        /// Creates or returns that specified object using the ConfigurationElement passed in.
        /// </summary>
        /// <param name="section">The ConfigurationElement used to construct the object.</param>
        public object CreateObject(ConfigurationElement section)
        {
            // Any other section type, including null, is rejected with ArgumentOutOfRangeException
            // rather than an invalid cast.
            TextFileLoggerConfigSection config = section as TextFileLoggerConfigSection;
            if(config == null)
            {
                throw new ArgumentOutOfRangeException("section");
            }
            
            string fileName = config.FileName;
            
            // A leading "~" makes the path relative to the configuration file's folder, e.g.
            // "~\logs\a.log" with config in C:\App becomes C:\App\logs\a.log.
            if(fileName.StartsWith("~"))
            {
                // replace with the folder of the application's configuration file
                String appConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                appConfigFile = Path.GetDirectoryName(appConfigFile);
                
                // The tilde and any following backslashes are removed, because Path.Combine would
                // otherwise treat "\logs\a.log" as rooted and drop the folder.
                fileName = fileName.Substring(1);
                fileName = fileName.TrimStart("\\".ToCharArray());

                fileName = System.IO.Path.Combine(appConfigFile, fileName);
            }

            // Construction writes an initial line immediately, so the file is created or appended
            // to as soon as the factory runs.
            TextFileLogger impl = new TextFileLogger(fileName);

            return impl;
        }

        #endregion
    }

}
