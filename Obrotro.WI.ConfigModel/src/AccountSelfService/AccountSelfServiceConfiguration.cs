using System;

namespace Obrotro.WI.ConfigModel.AccountSelfService
{
    /// <summary>
    /// This class is used to hold adequate parameters to enable or disable the AccountSelfService features for the 
    /// site.
    /// </summary>
    public class AccountSelfServiceConfiguration
    {
        /// <summary>
        /// An empty URL, not null, is the starting value; both self-service features start off.
        /// </summary>
        internal const string defaultAccountSelfServiceUrl = "";
        internal const bool defaultAllowAccountUnlock = false;
        internal const bool defaultAllowPasswordReset = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public AccountSelfServiceConfiguration()
        {
            this.AccountSelfServiceUrl = defaultAccountSelfServiceUrl;
            this.AllowUserAccountUnlock = defaultAllowAccountUnlock;
            this.AllowUserPasswordReset = defaultAllowPasswordReset;
        }

        public String AccountSelfServiceUrl { get; set; }
        public Boolean AllowUserAccountUnlock { get; set; }
        public Boolean AllowUserPasswordReset { get; set; }
    }
}
