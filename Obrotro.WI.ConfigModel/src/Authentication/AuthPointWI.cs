/*
 * Marker authentication point. Besides having no parent or point, it is the only case where
 * AuthMethod.Enabled accepts changes.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthPointWI : AuthPoint
    {
        public AuthPointWI()
        {
        }
    }
}
