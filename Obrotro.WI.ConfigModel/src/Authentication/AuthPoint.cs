/*
 * Base type for the point where authentication takes place. Its static helpers classify an
 * instance by its runtime type, and all of them return false for null.
 */
using System;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public abstract class AuthPoint
    {
        public static Boolean IsADFS(AuthPoint authPoint)
        {
            return authPoint is AuthPointADFS;
        }
        public static Boolean IsFederated(AuthPoint authPoint)
        {
            // True for AuthPointADFS or AuthPoint3rdParty; false for every other type.
            return (IsADFS(authPoint) || authPoint is AuthPoint3rdParty);
        }
        public static Boolean IsWebServer(AuthPoint authPoint)
        {
            return authPoint is AuthPointWebServer;
        }
    }
}
