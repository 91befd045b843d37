using System;

namespace Obrotro.DeliveryServices.Security.Messages.Exceptions
{
    /// <summary>
    /// Invalid RequestToken message exception.
    /// </summary>
    public class RequestTokenException : Exception
    {
        /// <summary>
        /// The default message is the fixed code string "InvalidRequestToken".
        /// </summary>
        public RequestTokenException()
            : base("InvalidRequestToken")
        {
        }
    }
}
