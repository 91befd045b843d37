/*
 * Exception for an expired token, carrying either a fixed default message or one supplied by the
 * caller.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Token expired exception.
    /// </summary>
    public class ExpiredException : Exception
    {
        /// <summary>
        /// Message defaults to "TokenExpired".
        /// </summary>
        public ExpiredException()
            : base("TokenExpired")
        {
        }

        public ExpiredException(string message)
            : base(message)
        {
        }
    }
}
