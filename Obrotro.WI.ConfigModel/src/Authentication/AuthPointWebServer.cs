/*
 * Marker authentication point with no settings; IsWebServer tests for this type.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthPointWebServer : AuthPoint
    {
        public AuthPointWebServer()
        {
        }
    }
}
