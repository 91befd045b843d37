/*
 * Exception for configuration errors, carrying either a fixed default message or one supplied by
 * the caller.
 */
using System;

namespace Obrotro.DeliveryServices.Security.Tokens.Exceptions
{
    /// <summary>
    /// Configuration Error exception.
    /// </summary>
    public class ConfigurationErrorException : Exception
    {
        /// <summary>
        /// Message defaults to the fixed text "ConfigurationError".
        /// </summary>
        public ConfigurationErrorException()
            : base("ConfigurationError")
        {
        }

        public ConfigurationErrorException(string message)
            : base(message)
        {
        }
    }
}
