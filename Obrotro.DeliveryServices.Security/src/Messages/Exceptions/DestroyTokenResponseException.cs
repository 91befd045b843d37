using System;

namespace Obrotro.DeliveryServices.Security.Messages.Exceptions
{
    /// <summary>
    /// Invalid DestroyTokenResponse message exception.
    /// </summary>
    public class DestroyTokenResponseException : Exception
    {
        /// <summary>
        /// The default message is the fixed code string "InvalidDestroyTokenResponse".
        /// </summary>
        public DestroyTokenResponseException()
            : base("InvalidDestroyTokenResponse")
        {
        }

        /// <summary>
        /// Replaces the fixed code string with the given message, keeping the cause.
        /// </summary>
        public DestroyTokenResponseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
