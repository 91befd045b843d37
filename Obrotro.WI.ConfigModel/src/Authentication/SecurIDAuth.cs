/*
 * Two-factor method with no settings of its own; the parent handles its selection.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class SecurIDAuth : TwoFactorAuthMethod
    {
        public SecurIDAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }
    }
}
