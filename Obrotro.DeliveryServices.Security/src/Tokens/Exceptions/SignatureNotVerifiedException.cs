/*
 * Exception for a token signature that failed verification, carrying a fixed or caller-supplied
 * message.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Signature not verified exception.
    /// </summary>
    public class SignatureNotVerifiedException : Exception
    {
        /// <summary>
        /// Message defaults to "SignatureNotVerified".
        /// </summary>
        public SignatureNotVerifiedException() : base("SignatureNotVerified")
        { }

        public SignatureNotVerifiedException(string message)
            : base(message)
        { }
    }
}
