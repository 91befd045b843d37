/*
 * Receiver contract that LoggerImpl calls with each built log event.
 */
using Obrotro.DeliveryServices.Logging.Common;

namespace Obrotro.DeliveryServices.Logging.Interfaces
{
    public interface ILogConsumer
    {
        void LogMessageReceived(object sender, LogEvent ev);
    }
}
