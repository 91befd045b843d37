using System;

namespace Obrotro.DeliveryServices.Security.Messages.Exceptions
{
    /// <summary>
    /// Invalid DestroyToken message exception.
    /// </summary>
    public class DestroyTokenException : Exception
    {
        /// <summary>
        /// The default message is the fixed code string "InvalidDestroyToken".
        /// </summary>
        public DestroyTokenException()
            : base("InvalidDestroyToken")
        {
        }

        /// <summary>
        /// Replaces the fixed code string with the given message, keeping the cause.
        /// </summary>
        public DestroyTokenException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
