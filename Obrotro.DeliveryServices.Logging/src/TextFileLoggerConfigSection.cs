#region Using Directives

using System.Configuration;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Obrotro.DeliveryServices.Logging
{
    /// <summary>
    /// Represents the configuration element for a file listener, defining the file name which the log messages 
    /// will be written to.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "This class will be instantiated dynamically by the ConfigurationManager.")]
    public class TextFileLoggerConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Configuration Item for the FileName Property.
        /// </summary>
        public const string FILE_NAME = "fileName";

        /// <summary>
        /// Filename which is to be used by the file listener.
        /// </summary>
        [ConfigurationProperty(FILE_NAME, IsRequired = true, IsKey = true)]
        public string FileName
        {
            // The "as" cast yields null rather than throwing if the stored value is not a string;
            // IsRequired makes the configuration system reject a section without this attribute.
            get { return this[FILE_NAME] as string; }
            set { this[FILE_NAME] = value; }
        }
    }

}
