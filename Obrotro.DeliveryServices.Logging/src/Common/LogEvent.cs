/*
 * Immutable event arguments that carry one log entry (its text, severity, category id and event
 * id) from the logger to each consumer.
 */
using System;

namespace Obrotro.DeliveryServices.Logging.Common
{
    public class LogEvent : EventArgs
    {
        /// <summary>
        /// The category id comes before the event id here, the reverse of the Log methods'
        /// parameter order.
        /// </summary>
        public LogEvent(string message, MessageType type, ushort categoryId, ushort eventId)
        {
            Message = message;
            Type = type;
            Id = eventId;
            Category = categoryId;
        }

        public MessageType Type { get; private set; }
        public string Message { get; private set; }
        public ushort Id { get; private set; }
        public ushort Category { get; private set; }
    }
}
