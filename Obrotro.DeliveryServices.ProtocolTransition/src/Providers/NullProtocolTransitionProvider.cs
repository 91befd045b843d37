/*
 * A provider that ignores its input and always returns IntPtr.Zero, without any role demand.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.Providers
{
    using System;

    internal class NullProtocolTransitionProvider : IProtocolTransitionProvider
    {
        public IntPtr GetAuthenticationToken(string upn, uint callerProcessId)
        {
            return IntPtr.Zero;
        }
    }
}
