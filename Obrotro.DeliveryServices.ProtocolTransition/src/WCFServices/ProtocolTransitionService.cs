/*
 * Exposes the transition as a WCF operation. The call goes straight to the current provider, and
 * any exception is written to the trace and to the service log before it is rethrown to WCF.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.WCFServices
{
    using Obrotro.DeliveryServices.ProtocolTransition.BL;
    using Obrotro.DeliveryServices.ProtocolTransition.Contract;
    using Obrotro.DeliveryServices.ProtocolTransition.Providers;
    using Obrotro.DeliveryServices.Logging.Common;
    using System;
    using System.Diagnostics;

    public class ProtocolTransitionService : IProtocolTransitionService
    {
        public IntPtr DoTransition(string upn, uint callerProcessId)
        {
            try
            {
                return ProtocolTransitionProvider.DoTransition(upn, callerProcessId);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString(), "ProtocolTransitionService");
                Logger.Log(LoggerConstants.PTS_EXCEPTION_ID, LoggerConstants.PROTOCOL_TRANSITION_CATEGORY, exception, LoggerConstants.PTS_EXCEPTION_KEY, new object[0]);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
