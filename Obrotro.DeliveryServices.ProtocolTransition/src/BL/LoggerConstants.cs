/*
 * Holds the log category, the event ids and the message keys that the service passes to
 * Logger.Log. Each id is paired with the key of the same event, so the two must change together.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.BL
{
    using Obrotro.DeliveryServices.Logging.Attributes;

    [LoggingConstantsClass]
    public static class LoggerConstants
    {
        [LoggingCategory("ProtocolTransitionService")]
        public static readonly short PROTOCOL_TRANSITION_CATEGORY = 0x41;
        public static readonly short PTS_EXCEPTION_ID = 1;
        public static readonly string PTS_EXCEPTION_KEY = "ProtocolTransitionService:ExceptionThown";
        private const string RESOURCE_PREFIX = "ProtocolTransitionService:";
        public static readonly short FAILED_ACCESS_CHECK_ID = 2;
        public static readonly string FAILED_ACCESS_CHECK_KEY = "ProtocolTransitionService:FailedAccessCheck";
    }
}
