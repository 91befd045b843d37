/*
 * Hosts a WCF service with logged start-up and shutdown, and defines the event ids and resource
 * keys those log entries use. LoggerConstants pairs each event id with a message key under a
 * shared prefix. LoggingHelper writes entries in one category at information, warning or error
 * level. ServiceControllerBase opens a ServiceHost at the subclass's ServiceUri, by default with
 * one endpoint built from the subclass's binding. TerminateService closes the host within
 * CloseTimeOut and aborts it on timeout, and subclasses hook in through BeforeTerminate,
 * AfterTerminate and overridable timeouts.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Obrotro.DeliveryServices.Logging.Attributes;
using Obrotro.DeliveryServices.Logging.Common;

namespace Obrotro.DeliveryServices.Helpers
{
    [LoggingConstantsClass()]
    public static class LoggerConstants
    {
        #region Private Fields
        /// <summary>
        /// This prefix is prepended to every message key; for example, INITIALIZING_SERVICE_KEY
        /// becomes WcfHelpers:InitializingService.
        /// </summary>
        private const string RESOURCE_PREFIX = "WcfHelpers:";
        #endregion Private Fields

        #region Service Helpers Category

        /// <summary>
        /// Every entry written through LoggingHelper carries this category, whatever event id it
        /// uses.
        /// </summary>
        [LoggingCategory("WCF Helpers")]
        public static readonly short WCF_HELPERS_CATEGORY = 64;

        public static readonly short INITIALIZING_SERVICE_ID = 1;
        public static readonly string INITIALIZING_SERVICE_KEY = RESOURCE_PREFIX + "InitializingService";

        public static readonly short SERVICE_OPENED_ID = 2;
        public static readonly string SERVICE_OPENED_KEY = RESOURCE_PREFIX + "ServiceOpened";

        public static readonly short TERMINATING_SERVICE_ID = 3;
        public static readonly string TERMINATING_SERVICE_KEY = RESOURCE_PREFIX + "TerminatingService";

        public static readonly short TERMINATE_TIMEOUT_ID = 4;
        public static readonly string TERMINATE_TIMEOUT_KEY = RESOURCE_PREFIX + "TerminateTimeout";

        public static readonly short TERMINATE_EXCEPTION_ID = 5;
        public static readonly string TERMINATE_EXCEPTION_KEY = RESOURCE_PREFIX + "TerminateException";

        public static readonly short SERVICE_CLOSING_ID = 6;
        public static readonly string SERVICE_CLOSING_KEY = RESOURCE_PREFIX + "ServiceClosing";

        public static readonly short SERVICE_FAULTED_ID = 7;
        public static readonly string SERVICE_FAULTED_KEY = RESOURCE_PREFIX + "ServiceFaulted";

        #endregion
    }

    internal static class LoggingHelper
    {
        #region Internal Methods

        internal static void LogInfo(short eventId, string messageKey)
        {
            Logger.Log(eventId, LoggerConstants.WCF_HELPERS_CATEGORY, MessageType.INFORMATION, messageKey);
        }

        internal static void LogInfo(short eventId, string messageKey, params object[] parameters)
        {
            Logger.Log(eventId, LoggerConstants.WCF_HELPERS_CATEGORY, MessageType.INFORMATION, messageKey, parameters);
        }

        internal static void LogWarning(short eventId, string messageKey)
        {
            Logger.Log(eventId, LoggerConstants.WCF_HELPERS_CATEGORY, MessageType.WARNING, messageKey);
        }

        /// <summary>
        /// The exception is passed to Logger.Log ahead of the message key, the reverse of this
        /// method's own parameter order.
        /// </summary>
        internal static void LogError(short eventId, string messageKey, Exception exception)
        {
            Logger.Log(eventId, LoggerConstants.WCF_HELPERS_CATEGORY, MessageType.ERROR, exception, messageKey);
        }

        #endregion Internal Methods
    }

    /// <summary>
    /// This class provides logic for hosting WCF services that abide by the Delivery Services standard model of service hosting.
    /// </summary>
    /// <typeparam name="TServiceType">The type of the service being hosted</typeparam>
    /// <typeparam name="TServiceContract">The type of the contract interface that the service type implements</typeparam>
    public abstract class ServiceControllerBase<TServiceType, TServiceContract>
    {
        #region Private Constants

        private const int CLOSE_TIMEOUT_SECONDS = 5;
        private const int OPEN_TIMEOUT_SECONDS = 10;

        #endregion

        #region Public Properties

        public abstract Uri ServiceUri { get; }

        public virtual TimeSpan OpenTimeOut { get { return new TimeSpan(0, 0, OPEN_TIMEOUT_SECONDS); } }

        public virtual ServiceHost Host { get; set; }

        /// <summary>
        /// The default is five seconds. TerminateService passes this value to Host.Close, and
        /// exceeding it leads to an abort.
        /// </summary>
        public virtual TimeSpan CloseTimeOut { get { return new TimeSpan(0, 0, CLOSE_TIMEOUT_SECONDS); } }

        #endregion

        #region Public Methods

        public virtual void InitializeService()
        {
            // ServiceUri is read here, again for the host, and again for the default endpoint, so
            // every read should yield the same address.
            LoggingHelper.LogInfo(LoggerConstants.INITIALIZING_SERVICE_ID,
                LoggerConstants.INITIALIZING_SERVICE_KEY, ServiceUri);
            Host = new ServiceHost(typeof (TServiceType), ServiceUri);
            // The handlers are attached before Open so that a fault while opening is logged;
            // HostClosing later detaches both of them.
            Host.Faulted += HostFaulted;
            Host.Closing += HostClosing;
            // Endpoints must be added here, before Open, because a ServiceHost does not accept new
            // endpoints once it is opened.
            ConfigureService();
            Host.Open();
            LoggingHelper.LogInfo(LoggerConstants.SERVICE_OPENED_ID,
                LoggerConstants.SERVICE_OPENED_KEY, ServiceUri);
        }
        
        public abstract Binding GetServiceBinding();

        public virtual void TerminateService()
        {
            try
            {
                LoggingHelper.LogInfo(LoggerConstants.TERMINATING_SERVICE_ID,
                    LoggerConstants.TERMINATING_SERVICE_KEY);
                // BeforeTerminate runs inside the try, so any exception it throws is logged and
                // rethrown, and AfterTerminate still runs.
                BeforeTerminate();
                if (Host != null)
                {
                    // Only an opened host is closed. A host in any other state, such as Faulted,
                    // is dropped without a Close or Abort call.
                    if (Host.State == CommunicationState.Opened)
                        Host.Close(CloseTimeOut);
                    Host = null;
                }
            }
            catch (TimeoutException exception)
            {
                LoggingHelper.LogError(LoggerConstants.TERMINATE_TIMEOUT_ID,
                    LoggerConstants.TERMINATE_TIMEOUT_KEY, exception);
                // Host is still set at this point, because the timeout came from Close before the
                // null assignment. The timeout is logged and swallowed rather than rethrown.
                if (Host != null)
                    Host.Abort();
            }
            catch (Exception exception)
            {
                LoggingHelper.LogError(LoggerConstants.TERMINATE_EXCEPTION_ID,
                    LoggerConstants.TERMINATE_EXCEPTION_KEY, exception);
                // Any other failure is logged and then propagates to the caller, while the finally
                // block still runs AfterTerminate.
                throw;
            }
            finally
            {
                AfterTerminate();
            }
        }
        #endregion

        #region Protected Methods

        protected virtual void ConfigureService()
        {
            // Registers a single endpoint for the contract at ServiceUri, using the binding
            // returned by GetServiceBinding.
            Host.AddServiceEndpoint(typeof(TServiceContract), GetServiceBinding(), ServiceUri);
        }

        protected virtual void BeforeTerminate()
        {
        }

        protected virtual void AfterTerminate()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both handlers are detached as soon as closing starts, so later state changes of this
        /// host are not logged.
        /// </summary>
        private void HostClosing(object sender, EventArgs e)
        {
            LoggingHelper.LogInfo(LoggerConstants.SERVICE_CLOSING_ID,
                LoggerConstants.SERVICE_CLOSING_KEY);
            Host.Faulted -= HostFaulted;
            Host.Closing -= HostClosing;
        }

        /// <summary>
        /// This handler only logs a warning; it neither aborts nor replaces the faulted host.
        /// </summary>
        private void HostFaulted(object sender, EventArgs e)
        {
            LoggingHelper.LogWarning(LoggerConstants.SERVICE_FAULTED_ID,
                LoggerConstants.SERVICE_FAULTED_KEY);
        }

        #endregion
    }
}
