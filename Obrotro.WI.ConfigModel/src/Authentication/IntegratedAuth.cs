/*
 * Base for the integrated logon methods; it adds nothing beyond AuthMethod.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public abstract class IntegratedAuth : AuthMethod
    {
        public IntegratedAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }
    }
}
