/*
 * WCF client proxy that sends a token string and this process's id to the service, then wraps the
 * returned token handle in a WindowsIdentity.
 */
using System;
using System.ServiceModel;
using System.Security.Principal;
using Obrotro.Services.Win32;
using Obrotro.DeliveryServices.ProtocolTransition.Contract;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.ProtocolTransition.ClientProxy
{
    /// <summary>
    /// provide proxy class for ProtocolTransitionService clients.
    /// </summary>
    public class ProtocolTransitionServiceProxy : ClientBase<IProtocolTransitionService>
    {
        public IntPtr DoTransition(string tokenStr, uint callerProcessId)
        {
            return Channel.DoTransition(tokenStr, callerProcessId);
        }

        public WindowsIdentity GetIdentity(string tokenStr)
        {
            uint callerProcessId = (uint)Process.GetCurrentProcess().Id;

            IntPtr retHandle = this.DoTransition(tokenStr, callerProcessId);

            // The WindowsIdentity(IntPtr) constructor duplicates the token, so the identity
            // remains usable after this wrapper is disposed at the end of the block.
            using (SafeToken stoken = new SafeToken(retHandle, true))
            {
                if (!stoken.IsInvalid)
                {
                    return new WindowsIdentity(stoken.DangerousGetHandle());
                }
            }

            // Callers get null, rather than an exception, when the service returns an invalid
            // handle.
            return null;
        }
    }
}
