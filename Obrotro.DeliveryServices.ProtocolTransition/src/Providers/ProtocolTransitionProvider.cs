/*
 * Holds the one provider that every transition goes through, starting with the default provider.
 * Setting Provider swaps it for all later calls, and setting it to null makes DoTransition throw.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.Providers
{
    using System;

    internal static class ProtocolTransitionProvider
    {
        private static IProtocolTransitionProvider provider = new DefaultProtocolTransitionProvider();

        internal static IProtocolTransitionProvider Provider
        {
            get
            {
                return provider;
            }
            set
            {
                provider = value;
            }
        }

        internal static IntPtr DoTransition(string upn, uint callerProcessId)
        {
            return provider.GetAuthenticationToken(upn, callerProcessId);
        }
    }
}
