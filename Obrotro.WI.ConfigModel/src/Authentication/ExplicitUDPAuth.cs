using System;
using System.Collections.Generic;

namespace Obrotro.WI.ConfigModel.Authentication
{
    /// <summary>
    /// Explicit user/domain/password sign-in. It is on by default and cannot be enabled together
    /// with NDS.
    /// </summary>
    public class ExplicitUDPAuth : ExplicitAuth
    {
        internal const bool defaultDomainFieldHidden = false;
        internal const bool defaultDomainsRestricted = false;
        internal const CredentialFormat defaultCredentialFormat = CredentialFormat.ALL;
        internal const ShowPasswordExpiryWarning defaultPasswordExpiryWarning = ShowPasswordExpiryWarning.NEVER;
        internal const int defaultPwdExpiryWarningPeriod = 14;
        internal const int defaultMaxPwdExpiryWarningPeriod = 999;
        internal const int defaultMinPwdExpiryWarningPeriod = 0;

        /// <summary>
        /// Holds a number of days between the minimum and maximum below.
        /// </summary>
        private int pwdExpiryWarningPeriod;

        private List<string> domains;
        private List<string> upnSuffixes;
        private List<string> displayDomains;

        public ExplicitUDPAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            CredentialFormatPolicy = defaultCredentialFormat;
            PasswordExpiryWarning = defaultPasswordExpiryWarning;
            DomainFieldHidden = defaultDomainFieldHidden;
            DomainsRestricted = defaultDomainsRestricted;
            // The bounds have private setters, so 0 to 999 is fixed after construction.
            MinimumPasswordExpiryWarningPeriod = defaultMinPwdExpiryWarningPeriod;
            MaximumPasswordExpiryWarningPeriod = defaultMaxPwdExpiryWarningPeriod;
            DomainsRestricted = defaultDomainsRestricted;
            domains = new List<string>();
            displayDomains = new List<string>();
            upnSuffixes = new List<string>();
            pwdExpiryWarningPeriod = defaultPwdExpiryWarningPeriod;
        }

        /// <summary>
        /// Mirrors NDS: enabling UDP turns NDS off.
        /// </summary>
        protected override bool EnabledImpl
        {
            get
            {
                return base.EnabledImpl;
            }
            set
            {
                base.EnabledImpl = value;
                if (value)
                {
                    Parent.ExplicitNDS.Enabled = false;
                }
            }
        }


        
        public bool DomainFieldHidden { get; set; }


        /// <summary>
        /// Domains specified here are treated as alternate credentials and
        /// are presented as drop-down on the configuration page. If domain
        /// list is empty then no drop-down is shown
        /// This sub-node is ignored if DomainFieldHidden is YES
        /// </summary>
        public bool DomainsRestricted { get; set; }

        /// <summary>
        /// domain drop down list
        /// </summary>
        public List<string> Domains
        {
            get
            {
                return this.domains;
            }
            // Stores a copy, so later changes to the caller's list are not seen. A null value
            // throws ArgumentNullException.
            set
            {
                this.domains = new List<string>(value);
            }
        }

        /// <summary>
        /// The list of domains to be displayed in domain 
        /// drop down list.
        /// </summary>
        public List<string> DisplayDomains
        {
            get
            {
                return this.displayDomains;
            }
            // Stored as a copy, like Domains.
            set
            {
                this.displayDomains = new List<string>(value);
            }
        }


        /// <summary>
        /// List of UPN suffixes This list is an array of the UPN
        /// suffixes allowed for user logon--for example, the suffix
        /// of an email address. The credential format must be set 
        /// to UPN or ALL. The Domains element should be disabled 
        /// UPN suffix for logon
        /// </summary>
        public List<string> UPNSuffixes
        {
            get
            {
                return this.upnSuffixes;
            }

            // Stored as a copy, like Domains.
            set
            {
                this.upnSuffixes = new List<string>(value);
            }
        }

        /// <summary>
        /// Unlike NDS, this can switch UDP off. It is on only for a plain prompt without NDS.
        /// </summary>
        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;

            this.Enabled
                = clientConfig.LogonConfig.Prompt.Enabled
                && !clientConfig.LogonConfig.Prompt.SupportNDS;

            return (this.Enabled != oldValue);
        }



        


        /// <summary>
        /// Specifies the format options for user names. This can be any one of
        ///  	 	 	UPN -- User Principal Name in the form user@domain.com
        ///  	 	 	DOWNLEVEL -- Down-level name, in the form DOMAIN\user
        ///  	 	 	ALL -- Indicates both UPN and Downlevel name formats.
        /// </summary>
        public CredentialFormat CredentialFormatPolicy { get; set; }


        /// <summary>
        /// When to show a password expiration warning:
        /// NEVER, ALWAYS, ONLY_WITHIN_PERIOD
        /// </summary>
        public ShowPasswordExpiryWarning PasswordExpiryWarning { get; set; }

        public int MinimumPasswordExpiryWarningPeriod { get; private set; }
        public int MaximumPasswordExpiryWarningPeriod { get; private set; }
        public int PasswordExpiryWarningPeriod
        {
            get
            {
                return pwdExpiryWarningPeriod;
            }
            set    
            {
                // Bounds are inclusive: 0 and 999 are accepted, and 1000 or -1 throw without
                // changing the stored value.
                if ((value >= MinimumPasswordExpiryWarningPeriod) && (value <= MaximumPasswordExpiryWarningPeriod))
                {
                    pwdExpiryWarningPeriod = value;
                }
                else
                {
                    throw new ArgumentException("ExplicitUDPAuth PasswordExpiryWarningPeriod Invalid value");
                }
            }
        }
    }
}
