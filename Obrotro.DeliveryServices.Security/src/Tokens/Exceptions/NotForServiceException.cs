/*
 * Exception for a token not meant for this service, carrying a fixed or caller-supplied message.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Token not for service exception.
    /// </summary>
    public class NotForServiceException : Exception
    {
        /// <summary>
        /// Message defaults to "NotForService".
        /// </summary>
        public NotForServiceException()
            : base("NotForService")
        {
        }

        public NotForServiceException(string message)
            : base(message)
        {
        }
    }
}
