/*
 * Marker authentication point with no settings; AuthPoint.IsFederated counts it as federated.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthPoint3rdParty : AuthPoint
    {
        public AuthPoint3rdParty()
        {
        }
    }

}
