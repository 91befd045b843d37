/*
 * Exception for a relying party that cannot be found, carrying a fixed or caller-supplied message.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Relying party not found exception.
    /// </summary>
    public class RelyingPartyNotFoundException : Exception
    {
        /// <summary>
        /// Message defaults to "RelyingPartyNotFound".
        /// </summary>
        public RelyingPartyNotFoundException()
            : base("RelyingPartyNotFound")
        {
        }

        public RelyingPartyNotFoundException(string message)
            : base(message)
        {
        }
    }
}
