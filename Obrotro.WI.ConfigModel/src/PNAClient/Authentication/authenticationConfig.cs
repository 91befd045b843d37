/*
 * Enumerations for authentication settings, split across two namespaces: smartcard removal
 * handling, password change method, gateway authentication method, credential format, password
 * change and expiry warning policy, and single sign-on credential type.
 */
using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.ConfigModel.PNAClient.Authentication
{
    public enum SmartcardRemovalOptions
    {
        DISCONNECT,   // Disconnect session(s) on smartcard removal
        LOGOFF,        // Log off session(s) on smartcard removal
    }
    public enum ChangePasswordMethod
    {
        /// <summary>
        /// Values start at 1, so a default-initialized ChangePasswordMethod holds 0, which matches
        /// no named member.
        /// </summary>
        DIRECT_ONLY = 1,
        PROXY = 2,
        DIRECT_WITH_FALLBACK=3
    }
}

namespace Obrotro.WI.ConfigModel.Authentication
{ 
    #region AcctMgmt property enums
    public enum AGAuthenticationMethod
    {
        Explicit,
        SmartCard,
        SmartCardKerberos
    }
    #endregion

    #region Credentials property enums
    public enum CredentialFormat
    {
        UNDEFINED=0, 
        ALL, 
        UPN,
        DOMAIN_USERNAME
    }
    #endregion

    #region Password Expiry property enums
    public enum AllowChangePassword
    {
        ALWAYS, 
        NEVER, 
        EXPIRED_ONLY,
    }

    public enum ShowPasswordExpiryWarning 
    {
        UNDEFINED =0,
        NEVER,
        WINDOWS,
        CUSTOM, 

    }
    #endregion
}

namespace Obrotro.WI.ConfigModel.PNAClient.Authentication
{
    public enum SSOnCredentialType
    {
        UNDEFINED, 
        /// <summary>
        /// UNDEFINED takes 0 implicitly, so NT, following DEFAULT, is 2.
        /// </summary>
        DEFAULT=1,     // NT or Novell
        NT,
    }
}
