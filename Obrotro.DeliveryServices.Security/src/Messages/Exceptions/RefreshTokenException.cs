using System;

namespace Obrotro.DeliveryServices.Security.Messages.Exceptions
{
    /// <summary>
    /// Invalid RefreshToken message exception.
    /// </summary>
    public class RefreshTokenException : Exception
    {
        /// <summary>
        /// The default message is the fixed code string "InvalidRefreshToken".
        /// </summary>
        public RefreshTokenException()
            : base("InvalidRefreshToken")
        {
        }
    }
}
