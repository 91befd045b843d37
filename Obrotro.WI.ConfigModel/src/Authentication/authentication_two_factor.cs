/*
 * Base for the two-factor methods, plus the custom variant. These keep no enabled flag of their
 * own. Enabled asks the parent whether this instance is the selected one, and the two flags are
 * shared values stored on the parent. Enabling one method therefore disables any other.
 */
using System;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public abstract class TwoFactorAuthMethod
    {
        private AuthenticationConfiguration parent;

        public TwoFactorAuthMethod(AuthenticationConfiguration parent)
        {
            this.parent = parent;
        }

        public bool Enabled
        {
            get
            {
                return parent.TwoFactorEnabled(this);
            }
            set
            {
                parent.EnableTwoFactor(this, value);
            }
        }

        /// <summary>
        /// Shared by all two-factor methods, so setting it on RADIUS also changes what SecurID
        /// reports.
        /// </summary>
        public bool PasswordIntegration
        {
            get
            {
                return parent.TwoFactorPasswordIntegration;
            }
            set
            {
                parent.TwoFactorPasswordIntegration = value;
            }
        }

        public bool UseFullyQualifiedUserNames
        {
            get
            {
                return parent.TwoFactorUseFullyQualifiedUserNames;
            }
            set
            {
                parent.TwoFactorUseFullyQualifiedUserNames = value;
            }
        }
    }

    public class CustomTwoFactorAuth : TwoFactorAuthMethod
    {
        private string name;

        public CustomTwoFactorAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // A null or blank name clears the name and drops this method from the selection if
                // it is the selected one. Otherwise the name is trimmed, so "  Token " is stored
                // as "Token".
                if (value == null || value.Trim().Length == 0)
                {
                    base.Enabled = false;
                    name = null;
                }
                else
                {
                    name = value.Trim();
                }
            }
        }
        /// <summary>
        /// This hides the base property with new. A call made through a TwoFactorAuthMethod
        /// reference uses the base setter and skips the name check.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // With no name, changes are ignored, so a nameless custom method cannot be
                // selected through this property.
                if (name != null)
                {
                    base.Enabled = value;
                }
            }
        }

    }

}
