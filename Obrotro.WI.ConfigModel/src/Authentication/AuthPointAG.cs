/*
 * Authentication point that holds a service URL, a password-prompt flag and an authentication
 * method. The parameterless constructor assigns nothing, so every property keeps the default value
 * of its type.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthPointAG : AuthPoint
    {
        internal const bool defaultPasswordPrompt = false;
        internal const AGAuthenticationMethod defaultAuthenticationMethod = AGAuthenticationMethod.Explicit;

        public AuthPointAG()
        {
        }

        /// <summary>
        /// Chains with no password prompt and the Explicit method, which match the two internal
        /// default constants.
        /// </summary>
        public AuthPointAG(string AGServiceURL) : this(AGServiceURL, false, AGAuthenticationMethod.Explicit)
        {
        }

        public AuthPointAG(string AGServiceURL, bool passwordPrompt, AGAuthenticationMethod authenticationMethod)
        {
            this.AuthServiceURL = AGServiceURL;
            this.PromptPassword = passwordPrompt;
            this.AuthenticationMethod = authenticationMethod;
        }

        public string AuthServiceURL { get; set; }

        public bool PromptPassword { get; set; }

        public AGAuthenticationMethod AuthenticationMethod { get; set; }
    }
}
