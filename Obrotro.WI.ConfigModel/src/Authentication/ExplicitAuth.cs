/*
 * Common base for the explicit logon methods. It adds no state of its own: its two-factor
 * accessors and password-change policy read and write the parent configuration. A change made
 * through one explicit method is therefore seen by the other explicit method and by the parent.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public abstract class ExplicitAuth : AuthMethod
    {
        public ExplicitAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }

        public RADIUSAuth RADIUS
        {
            get
            {
                return Parent.RADIUS;
            }
        }

        public SafeWordAuth SafeWord
        {
            get
            {
                return Parent.SafeWord;
            }
        }

        public SecurIDAuth SecurID
        {
            get
            {
                return Parent.SecurID;
            }
        }

        public CustomTwoFactorAuth CustomTwoFactor
        {
            get
            {
                return Parent.CustomTwoFactor;
            }
        }

        public void DisableTwoFactor()
        {
            Parent.DisableTwoFactor();
        }


        public AllowChangePassword PasswordChangePolicy
        {
            get
            {
                return this.Parent.PasswordChangePolicy;
            }
            set
            {
                // Writes the parent's single policy value, so ExplicitNDS and ExplicitUDP always
                // report the same policy.
                this.Parent.PasswordChangePolicy = value;
            }
        }
    }
}
