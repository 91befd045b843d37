/*
 * The four severity levels; Logger uses ERROR when a call gives none.
 */
namespace Obrotro.DeliveryServices.Logging.Common
{
    public enum MessageType
    {
        SUCCESS,
        INFORMATION,
        WARNING,
        ERROR
    }
}
