/*
 * The contract every provider meets: a serialized token and a caller process id go in, and a
 * handle comes out.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.Providers
{
    using System;

    internal interface IProtocolTransitionProvider
    {
        IntPtr GetAuthenticationToken(string token, uint callerProcessId);
    }
}
