using System;
using System.Collections.Generic;
using System.Linq;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;

namespace Obrotro.DeliveryServices.Security.Claims
{
    /// <summary>
    /// A claim made about a subject.
    /// </summary>
    public class Claim
    {
        #region Public Properties

        /// <summary>
        /// Contains a value of the Claim type. Eg. http://schemas.microsoft.com/ws/2008/06/identity/claims/sid
        /// </summary>
        public string ClaimType
        {
            get;
            protected set;
        }

        /// <summary>
        /// The claim value
        /// </summary>
        public string Value
        {
            get;
            protected set;
        }

        /// <summary>
        /// The XML schema type that defines the claim value - eg. http://www.w3.org/2001/XmlSchema#string
        /// </summary>
        public string ValueType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Issuer of the claim 
        /// </summary>
        public string Issuer
        {
            get;
            protected set;
        }

        /// <summary>
        /// Original issuer of the claim
        /// </summary>
        public string OriginalIssuer
        {
            get;
            protected set;
        }

        /// <summary>
        /// The subject who carries this claim
        /// </summary>
        public IClaimsPrincipal Subject
        {
            get;
            protected set;
        }

        /// <summary>
        /// Some props - indexed set ..
        /// </summary>
        public IDictionary<string, string> Properties
        {
            get;
            protected set;
        }
        #endregion
        
        #region Public Constructors & Destructors

        /// <summary>
        /// Values are stored as given with no checks. props is kept by reference, not copied.
        /// </summary>
        public Claim(IClaimsPrincipal subject, string type, string value, string valueType, string issuer, string original, IDictionary<string, string> props)
        {           
            ClaimType = type;
            Value = value;
            ValueType = valueType;
            Issuer = issuer;
            OriginalIssuer = original;
            Properties = props;
            Subject = subject;
        }

        /// <summary>
        /// Issuer and OriginalIssuer both take original. For example, Claim(s, t, v, vt, "X", p)
        /// gives Issuer = OriginalIssuer = "X".
        /// </summary>
        public Claim(IClaimsPrincipal subject, string type, string value, string valueType, string original, IDictionary<string, string> props)
            : this(subject, type, value, valueType, original, original, props)
        {
        }
       
        #endregion Public Constructors & Destructors

        #region Public Methods

        /// <summary>
        /// Matching uses string ==, which is ordinal and case-sensitive. A null claimType matches
        /// claims with a null ClaimType. A null collection returns null rather than an empty list.
        /// </summary>
        public static List<Claim> FindClaims(ICollection<Claim> claims, string claimType)
        {
            // filter out claims which match the type specificed
            if (claims != null)
            {
                return new List<Claim>(claims.Where(claim => claim.ClaimType == claimType));
            }
            return null;
        }

        #endregion Public Methods
    }
}
