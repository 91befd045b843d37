/*
 * Root of the authentication settings. It owns one instance of each logon method, and each of
 * those holds a reference back to this object. The ExplicitNDS and ExplicitUDP methods switch each
 * other off through their EnabledImpl overrides. At most one two-factor method is selected at a
 * time, kept in twoFactorAuth, and the two-factor instances read and write that selection and the
 * shared two-factor flags here. The AuthPoint decides whether AuthMethod.Enabled changes are
 * accepted at all.
 */
using System;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthenticationConfiguration
    {
        /// <summary>
        /// Holds the selected two-factor method, or null when none is selected. EnableTwoFactor
        /// only stores one of the four instances owned here.
        /// </summary>
        private TwoFactorAuthMethod twoFactorAuth;

        private AnonymousAuth anonymous;
        private SmartCardAuth smartCard;
        private SingleSignOnAuth singleSignOn;
        private SmartCardSingleSignOnAuth smartCardSingleSignOn;

        private ExplicitNDSAuth explicitNDS;
        private ExplicitUDPAuth explicitUDP;

        internal const int defaultTicketTimeToLive = 200;
        private int ticketTimeToLive;

        internal const AllowChangePassword defaultPasswordChangePolicy = AllowChangePassword.NEVER;
        private AllowChangePassword passwordChangePolicy;

        private RADIUSAuth radius;
        private SafeWordAuth safeWord;
        private SecurIDAuth securID;
        private CustomTwoFactorAuth customTwoFactor;

        private AuthPoint authPoint;

        internal const bool defaultTwoFactorPasswordIntegration = false;
        private bool twoFactorPasswordIntegration;

        internal const bool defaultTwoFactorUseFullyQualifiedUserNames = false;
        private bool twoFactorUseFullyQualifiedUserNames;

        private bool autoLoginDefault;
        private bool allowCustomizeAutoLogin;

        /// <summary>
        /// Order matters here: explicitNDS must exist before ExplicitUDP is enabled below, because
        /// that setter sets Parent.ExplicitNDS.Enabled = false.
        /// </summary>
        public AuthenticationConfiguration()
        {
            this.anonymous = new AnonymousAuth(this);
            this.smartCard = new SmartCardAuth(this);
            this.singleSignOn = new SingleSignOnAuth(this);
            this.smartCardSingleSignOn = new SmartCardSingleSignOnAuth(this);
            this.explicitNDS = new ExplicitNDSAuth(this);
            this.explicitUDP = new ExplicitUDPAuth(this);
            // This runs while authPoint is still null, so the AuthMethod guard lets the change
            // through. This makes explicit UDP the only explicit method enabled by default.
            this.explicitUDP.Enabled = true;
            this.ticketTimeToLive = defaultTicketTimeToLive;
            this.passwordChangePolicy = defaultPasswordChangePolicy;
            this.twoFactorAuth = null;
            this.radius = new RADIUSAuth(this);
            this.safeWord = new SafeWordAuth(this);
            this.securID = new SecurIDAuth(this);
            this.customTwoFactor = new CustomTwoFactorAuth(this);
            // AuthPointWI keeps later AuthMethod.Enabled changes effective until a different point
            // is assigned.
            this.authPoint = new AuthPointWI();
            this.autoLoginDefault = true;
            this.allowCustomizeAutoLogin = true;
        }

        public RADIUSAuth RADIUS
        {
            get
            {
                return radius;
            }
        }

        public SafeWordAuth SafeWord
        {
            get
            {
                return safeWord;
            }
        }

        public SecurIDAuth SecurID
        {
            get
            {
                return securID;
            }
        }
        
        public CustomTwoFactorAuth CustomTwoFactor
        {
            get
            {
                return customTwoFactor;
            }
        }

        /// <summary>
        /// Clears the selection and also resets both shared two-factor flags to false.
        /// </summary>
        public void DisableTwoFactor()
        {
            this.twoFactorAuth = null;
            this.TwoFactorPasswordIntegration = false;
            this.TwoFactorUseFullyQualifiedUserNames = false;
        }

        public TwoFactorAuthMethod TwoFactor
        {
            get
            {
                return twoFactorAuth;
            }
        }

        /// <summary>
        /// Returns true when a is the selected method. A null argument asks whether no method is
        /// selected: with nothing selected, TwoFactorEnabled(null) returns true and
        /// TwoFactorEnabled(RADIUS) returns false.
        /// </summary>
        public bool TwoFactorEnabled(TwoFactorAuthMethod a)
        {
            if (a != null)
            {
                return (a.Equals(twoFactorAuth));
            }
            else
            {
                return (twoFactorAuth == null);
            }
        }

        /// <summary>
        /// Enabling selects a only if it equals one of the four instances owned here, and that
        /// replaces any earlier choice. Disabling, or enabling a foreign instance, clears the
        /// selection only when a is the current one. A null argument does nothing.
        /// </summary>
        public void EnableTwoFactor(TwoFactorAuthMethod a, bool enable)
        {
            if (a != null)
            {
                if (enable
                    && (a.Equals(radius)
                    || a.Equals(safeWord)
                    || a.Equals(securID)
                    || a.Equals(customTwoFactor))
                    )
                {
                    twoFactorAuth = a;
                }
                else
                {
                    // Disabling RADIUS while SecurID is selected leaves SecurID selected.
                    if (a.Equals(twoFactorAuth))
                    {
                        twoFactorAuth = null;
                    }
                }
            }
        }

        public bool TwoFactorPasswordIntegration
        {
            get
            {
                return twoFactorPasswordIntegration;
            }
            set
            {
                twoFactorPasswordIntegration = value;
            }
        }

        public bool TwoFactorUseFullyQualifiedUserNames
        {
            get
            {
                return twoFactorUseFullyQualifiedUserNames;
            }
            set
            {
                twoFactorUseFullyQualifiedUserNames = value;
            }
        }

        public AnonymousAuth Anonymous
        {
            get
            {
                return anonymous;
            }
        }

        public SmartCardAuth SmartCard
        {
            get
            {
                return smartCard;
            }
        }

        public SingleSignOnAuth SingleSignOn
        {
            get
            {
                return singleSignOn;
            }
        }

        public SmartCardSingleSignOnAuth SmartCardSingleSignOn
        {
            get
            {
                return smartCardSingleSignOn;
            }
        }

        public ExplicitNDSAuth ExplicitNDS
        {
            get
            {
                return explicitNDS;
            }
        }

        public virtual ExplicitUDPAuth ExplicitUDP
        {
            get
            {
                return explicitUDP;
            }
        }

        /// <summary>
        /// Assigning anything other than an AuthPointWI, other than null, makes every
        /// AuthMethod.Enabled setter ignore later changes. Two-factor selection is not affected.
        /// </summary>
        public AuthPoint AuthPoint
        {
            get
            {
                return authPoint;
            }
            set
            {
                this.authPoint = value;
            }
        }

        public int TicketTimeToLive
        {
            get
            {
                return ticketTimeToLive;
            }
            set
            {
                // Negative values are clamped to zero. For example, -5 is stored as 0 and 30 is
                // stored as 30.
                ticketTimeToLive = value < 0 ? 0 : value;
            }
        }

        public AllowChangePassword PasswordChangePolicy
        {
            get
            {
                return this.passwordChangePolicy;
            }
            set
            {
                this.passwordChangePolicy = value;
            }
        }

        public Boolean AutoLogin
        {
            get
            {
                return this.autoLoginDefault;
            }
            set
            {
                this.autoLoginDefault = value;
            }
        }

        public Boolean AllowCustomizeAutoLogin
        {
            get
            {
                return this.allowCustomizeAutoLogin;
            }
            set
            {
                this.allowCustomizeAutoLogin = value;
            }
        }
    }
}
