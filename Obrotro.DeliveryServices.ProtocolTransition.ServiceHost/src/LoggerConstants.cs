/*
 * Holds the logging category number and resource key prefix shared by the service host's logging.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost
{
    using Obrotro.DeliveryServices.Logging.Attributes;

    /// <summary>
    ///  Define all the Default Logging tags.
    /// </summary>
    [LoggingConstantsClass]
    public static class LoggerConstants
    {
        /// <summary>
        /// LoggingHelper passes this as the category of every entry it writes.
        /// </summary>
        [LoggingCategory("Protocol Transition Service Host")]
        public static readonly short SERVICE_HOST_CATEGORY = 70;

        public static readonly string RESOURCE_PREFIX = "ProtocolTransitionService:";
    }
}
