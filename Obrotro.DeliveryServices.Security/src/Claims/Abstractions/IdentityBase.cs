/*
 * Stores a name, an authentication type and an authenticated flag for IIdentity, with one
 * constructor taking the flag as a bool and one parsing it from text such as an XML attribute
 * value.
 */
using System;
using System.Security.Principal;

namespace Obrotro.DeliveryServices.Security.Claims.Abstractions
{
    /// <summary>
    /// A minimal implementation of the IIdentity interface.
    /// </summary>
    public class IdentityBase : IIdentity
    {
        #region Public Properties

        public string Name { get; protected set; }

        public string AuthenticationType { get; protected set; }

        public bool IsAuthenticated { get; protected set; }

        #endregion Public Properties

        #region Public Constructors

        public IdentityBase(string name, string authType, bool isAuthenticated)
        {
            // Both name and authType must be non-empty; an empty string is rejected the same way
            // as null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(authType))
            {
                throw new ArgumentNullException("authType");
            }

            Name = name;
            AuthenticationType = authType;
            IsAuthenticated = isAuthenticated;
        }

        /// <summary>
        /// The factory calls this overload with raw attribute text, so a missing attribute arrives
        /// as an empty string and throws here before any parsing.
        /// </summary>
        public IdentityBase(string name, string authType, string isAuthenticated)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(authType))
            {
                throw new ArgumentNullException("authType");
            }

            if (string.IsNullOrEmpty(isAuthenticated))
            {
                throw new ArgumentNullException("isAuthenticated");
            }

            Name = name;
            AuthenticationType = authType;

            bool isAuth;
            // bool.TryParse ignores case and surrounding whitespace, so "true", "True" and " FALSE
            // " all parse, while "1" or "yes" fall through to the ArgumentException.
            if (bool.TryParse(isAuthenticated, out isAuth))
            {
                IsAuthenticated = isAuth;
            }
            else
            {
                throw new ArgumentException("isAuthenticated is not True or False");
            }
        }

        #endregion Public Constructors
    }
}
