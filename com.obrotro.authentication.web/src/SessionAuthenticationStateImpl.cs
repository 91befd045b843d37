/*
 * Gives SessionAuthenticationState a sealed subclass that adds no behaviour of its own.
 */
using uk.co.bramezo.trace;
using System.Web;

namespace com.obrotro.authentication.web
{
    sealed class SessionAuthenticationStateImpl : SessionAuthenticationState
    {
        /// <summary>
        /// Passes all four settings to the base constructor unchanged and does nothing else.
        /// </summary>
        public SessionAuthenticationStateImpl(bool sslRequired, string authenticatedPage, string pageExtension, string loginPage)
            : base(sslRequired, authenticatedPage, pageExtension, loginPage) {
                
        }
    }
}
