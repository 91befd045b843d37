/*
 * Logging contract that the static Logger forwards each call to, with severity and exception
 * already filled in.
 */
using System;
using Obrotro.DeliveryServices.Logging.Common;

namespace Obrotro.DeliveryServices.Logging.Interfaces
{
    public interface ILogger
    {
        void Log(ushort eventId, ushort categoryId, MessageType severity, Exception ex, string messageKey, params object[] parameters);
    }
}
