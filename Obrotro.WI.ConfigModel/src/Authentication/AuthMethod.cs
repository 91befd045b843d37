/*
 * Base for every non-two-factor logon method. It holds an on/off flag and a link to the owning
 * AuthenticationConfiguration. Changes to the flag pass through a guard, and subclasses hook into
 * the flag through EnabledImpl.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public abstract class AuthMethod
    {
        private AuthenticationConfiguration parent;
        private bool enabled;

        public AuthMethod()
        {
        }

        public AuthMethod(AuthenticationConfiguration parent)
        {
            this.parent = parent;
        }

        public bool Enabled
        {
            get
            {
                return this.EnabledImpl;
            }
            set
            {
                // The assignment is dropped silently unless there is no parent, no AuthPoint, or
                // the AuthPoint is an AuthPointWI. For example, after the AuthPoint is set to
                // AuthPointADFS, setting Enabled = true leaves the old value in place.
                if ((parent == null) || (parent.AuthPoint == null) || (parent.AuthPoint is AuthPointWI))
                {
                    this.EnabledImpl = value;
                }
            }
        }

        /// <summary>
        /// Subclasses override this to react when the flag changes. The ExplicitNDS and ExplicitUDP
        /// methods use it to switch each other off.
        /// </summary>
        protected virtual bool EnabledImpl
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        protected AuthenticationConfiguration Parent
        {
            get
            {
                return parent;
            }
        }

        public abstract bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner);
    }
}
