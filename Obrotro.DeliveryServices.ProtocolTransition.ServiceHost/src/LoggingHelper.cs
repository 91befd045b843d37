namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using Obrotro.DeliveryServices.Logging;
    using Obrotro.DeliveryServices.Logging.Common;
    using Obrotro.DeliveryServices.Logging.Interfaces;

    /// <summary>
    /// Logging helper.
    /// </summary>
    internal static class LoggingHelper
    {
        /// <summary>
        /// Configuration section paths read through ConfigurationManager; they must match the app
        /// config.
        /// </summary>
        private const string LOGGER_PATH = "obrotro.deliveryservices/logger";
        private const string WINDOWS_LOGGER_PATH = "obrotro.deliveryservices/windowsEventLogger";

        /// <summary>
        /// Gets the windows log name.
        /// </summary>
        /// <value>The name of the windows.</value>
        public static string LogName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the windows source name.
        /// </summary>
        public static string SourceName
        {
            get;
            private set;
        }

        /// <summary>
        /// Method for  Logger Initialization
        /// </summary>
        public static void InitializeLogger()
        {
            // Trace output is used because the logger is not yet configured at this point.
            Trace.WriteLine("InitializeLogger");

            // A missing or differently typed section yields null here, and both names fall back to
            // empty strings.
            var windowsEventLoggerConfigSection = ConfigurationManager.GetSection(WINDOWS_LOGGER_PATH) as WindowsEventLoggerConfigSection;

            if (windowsEventLoggerConfigSection != null)
            {
                // The logger is created only to read the resolved log and source names, then
                // disposed at once.
                using (var eventLogger = new WindowsEventLogger(windowsEventLoggerConfigSection.SourceName)) 
                {
                    LogName = eventLogger.LogName;
                    SourceName = eventLogger.SourceName;
                }
            }
            else
            {
                LogName = String.Empty;
                SourceName = String.Empty;
            }

            // The logger section is not null-checked here, so a missing section passes null to the
            // factory.
            var config = ConfigurationManager.GetSection(LOGGER_PATH) as LoggerConfigurationSection;
            // Must run before any LogInfo, LogWarning or LogError call, since those all go through
            // Logger.
            Logger.LogProvider = (ILogger)new LoggerFactory().CreateObject(config);
        }

        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <param name="messageKey">The message key.</param>
        public static void LogInfo(short eventId, string messageKey)
        {
            Logger.Log(eventId, LoggerConstants.SERVICE_HOST_CATEGORY, MessageType.INFORMATION, messageKey);
        }

        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <param name="messageKey">The message key.</param>
        /// <param name="parameters">The parameters.</param>
        public static void LogInfo(short eventId, string messageKey, params object[] parameters)
        {
            Logger.Log(eventId, LoggerConstants.SERVICE_HOST_CATEGORY, MessageType.INFORMATION, messageKey, parameters);
        }

        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <param name="messageKey">The message key.</param>
        public static void LogWarning(short eventId, string messageKey)
        {
            Logger.Log(eventId, LoggerConstants.SERVICE_HOST_CATEGORY, MessageType.WARNING, messageKey);
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <param name="messageKey">The message key.</param>
        /// <param name="exception">The exception.</param>
        public static void LogError(short eventId, Exception exception, string messageKey)
        {
            Logger.Log(eventId, LoggerConstants.SERVICE_HOST_CATEGORY, MessageType.ERROR, exception, messageKey);
        }
    }
}
