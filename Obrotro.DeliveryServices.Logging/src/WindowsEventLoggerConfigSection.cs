#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Configuration;

#endregion

namespace Obrotro.DeliveryServices.Logging
{
    /// <summary>
    /// Represents the configuration element for a Windows event log listener, defining the event source which
    /// the log messages will be written to.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "This class will be instantiated dynamically by the ConfigurationManager.")]
    public class WindowsEventLoggerConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Configuration Item for the SourceName Property.
        /// </summary>
        public const string SOURCE_NAME = "sourceName";

        /// <summary>
        /// SourceName which is to be used by the WindowsEventLogger.
        /// </summary>
        [ConfigurationProperty(SOURCE_NAME, IsRequired = true, IsKey = true)]
        public string SourceName
        {
            // The "as" cast yields null for a non-string value; IsRequired makes the configuration
            // system reject a section without the attribute, and the logger rejects an empty
            // value.
            get { return this[SOURCE_NAME] as string; }
            set { this[SOURCE_NAME] = value; }
        }
    }
}
