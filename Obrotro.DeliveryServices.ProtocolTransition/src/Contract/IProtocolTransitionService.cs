namespace Obrotro.DeliveryServices.ProtocolTransition.Contract
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Service contract of the protocol transition service, shared by the WCF service and its
    /// client proxy.
    /// </summary>
    [ServiceContract]
    public interface IProtocolTransitionService
    {
        /// <summary>
        /// Turns a serialized token into a logon token handle that is valid in the caller's process.
        /// </summary>
        [OperationContract]
        IntPtr DoTransition(string tokenStr, uint callerProcessId);
    }
}
