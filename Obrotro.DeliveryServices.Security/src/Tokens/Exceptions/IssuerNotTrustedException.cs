/*
 * Exception for a token issuer that is not trusted, carrying a fixed or caller-supplied message.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Issuer not trusted exception.
    /// </summary>
    public class IssuerNotTrustedException : Exception
    {
        /// <summary>
        /// Message defaults to "IssuerNotTrusted".
        /// </summary>
        public IssuerNotTrustedException()
            : base("IssuerNotTrusted")
        {
        }

        public IssuerNotTrustedException(string message)
            : base(message)
        {
        }
    }
}
