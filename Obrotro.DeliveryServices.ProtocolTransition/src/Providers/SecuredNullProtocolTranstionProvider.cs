namespace Obrotro.DeliveryServices.ProtocolTransition.Providers
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// Returns IntPtr.Zero like the null provider, but callers must still be authenticated members
    /// of the ObrotroWIServiceUsers role.
    /// </summary>
    internal class SecuredNullProtocolTranstionProvider : IProtocolTransitionProvider
    {
        [PrincipalPermission(SecurityAction.Demand, Authenticated=true, Role="ObrotroWIServiceUsers")]
        public IntPtr GetAuthenticationToken(string upn, uint callerProcessId)
        {
            return IntPtr.Zero;
        }
    }
}
