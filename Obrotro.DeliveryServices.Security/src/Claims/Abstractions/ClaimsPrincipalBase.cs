/*
 * Holds an identity's name, authentication type and authenticated flag together with a read-only
 * list of claims, and renders them as an XML document. The constructor copies the identity's three
 * values into the IdentityBase state and rebuilds each supplied claim so that its Subject is the
 * new principal. The Xml getter writes a claimsPrincipal root in the namespace below, with one
 * identity element and a claims element holding one claim element per claim, each with an optional
 * properties child. ClaimsPrincipalFactoryBase.CreatePrincipal(string) reads that same shape back
 * through the shared element and attribute name fields, so writer and reader must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Xml;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;

namespace Obrotro.DeliveryServices.Security.Claims.Abstractions
{
    /// <summary>
    /// A generic implementation of IClaimsPrincipal. A derived implementation can support various
    /// IIdentity types.
    /// </summary>
    public class ClaimsPrincipalBase : IdentityBase, IClaimsPrincipal
    {
        #region Public Properties

        /// <summary>
        /// Fixed at construction: the ReadOnlyCollection wraps a list built only inside the
        /// constructor, so callers cannot add or remove claims through it, though a derived type
        /// can replace the whole collection.
        /// </summary>
        public ReadOnlyCollection<Claim> Claims
        {
            get;
            protected set;
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Constructor from an existing component values
        /// </summary>
        /// <param name="identity">The client identity - no claims</param>
        public ClaimsPrincipalBase(IIdentity identity, IEnumerable<Claim> claims)
            : base ((identity != null) ? identity.Name : null,
            (identity != null) ? identity.AuthenticationType : null,
            (identity != null) ? identity.IsAuthenticated : false)
        {
            // A null identity passes a null name to IdentityBase, which rejects it with
            // ArgumentNullException, so identity must be non-null with a non-empty Name and
            // AuthenticationType.
            List<Claim> lClaims = new List<Claim>();

            // A null claims sequence gives an empty Claims collection, not a null one.
            if (claims != null)
            {
                foreach (Claim claim in claims)
                {
                    // Each claim is rebuilt with this principal as Subject; the other values and
                    // the Properties dictionary reference are carried over as they are, so the new
                    // claim shares its dictionary with the source claim.
                    lClaims.Add(new Claim(this, claim.ClaimType, claim.Value, claim.ValueType, claim.Issuer, claim.OriginalIssuer, claim.Properties));
                }
            }

            Claims = new ReadOnlyCollection<Claim>(lClaims);               
        }
       
        #endregion Public Constructors

        #region Public Fields

        #region Xml Principal serialization detail information

        /// <summary>
        /// Written as the default xmlns on the root element; the factory maps its cp prefix to this
        /// same URI, so its prefixed XPath queries match the unprefixed elements produced by Xml.
        /// </summary>
        public static readonly string CLAIMS_PRICIPAL_ELEMENT_NAME = "claimsPrincipal";
        public static readonly string CLAIMS_PRICIPAL_NAMESPACE = "http://obrotro.com/delivery-services/1-0/claimsprincipal";

        /// <summary>
        /// These names are used both when writing Xml and when the factory builds its XPath
        /// queries, so renaming one changes the output format and the parser together.
        /// </summary>
        public static readonly string IDENTITY_ELEMENT_NAME = "identity";              
        public static readonly string CLAIMS_ELEMENT_NAME = "claims";
        public static readonly string CLAIM_ELEMENT_NAME = "claim";
        public static readonly string CLAIM_PROPERTIES_ELEMENT_NAME = "properties";
        public static readonly string CLAIM_PROPERTY_ELEMENT_NAME = "property";

        // Identity attributes
        public static readonly string IDENTITY_NAME_ATTRIBUTE_NAME = "name";
        public static readonly string IDENTITY_IS_AUTHENTICATED_ATTRIBUTE_NAME = "isAuthenticated";
        public static readonly string IDENTITY_AUTH_METHOD_ATTRIBUTE_NAME = "authMethod";

        // Individual claim attributes
        public static readonly string CLAIM_TYPE_ATTRIBUTE_NAME = "type";
        public static readonly string CLAIM_VALUE_ATTRIBUTE_NAME = "value";
        public static readonly string CLAIM_VALUE_TYPE_ATTRIBUTE_NAME = "valueType";
        public static readonly string CLAIM_ISSUER_ATTRIBUTE_NAME = "issuer";
        /// <summary>
        /// The original issuer goes out under this short attribute name, and GetClaims reads it
        /// back into OriginalIssuer.
        /// </summary>
        public static readonly string CLAIM_ORIGINAL_ATTRIBUTE_NAME = "original";

        // Property Name Value pair
        public static readonly string PROPERTY_NAME_ATTRIBUTE_NAME = "name";
        public static readonly string PROPERTY_VALUE_ATTRIBUTE_NAME = "value";

        #endregion

        #endregion Public Fields

        #region Public Properties

        /// <summary>
        /// An Xml representation of the IClaimsPrincipal as documented above.
        /// </summary>
        public virtual string Xml
        {
            // <claimsPrincipal xmlns="http://obrotro.com/delivery-services/1-0/claimsprincipal">
            // <identity name="Not AUTHENTICATED" isAuthenticated="false" authMethod="BASIC" />
            // <claims> 
            //     <claim type="" value="" valueType="" issuer="" original="">                    
            //        <properties>    
            //          <property name="" value="" />
            //        </properties> 
            //     </claim>
            // </claims>
            // </claimsPrincipal>

            get
            {
                // The document is built by string formatting rather than an XmlWriter, so every
                // value must pass through EscapeValue to keep the output well-formed.
                StringBuilder sb = new StringBuilder(string.Format("<?xml version =\"1.0\" encoding=\"utf-8\"?><{0} xmlns=\"{1}\">", CLAIMS_PRICIPAL_ELEMENT_NAME, CLAIMS_PRICIPAL_NAMESPACE));
                // Attribute values are single-quoted; a null Name or AuthenticationType escapes to
                // null, which string.Format renders as an empty attribute such as name=''.
                // IsAuthenticated is written as lower-case true or false, which bool.TryParse in
                // IdentityBase accepts when the factory reads it back.
                sb.Append(string.Format("<{0} {1}='{2}' {3}='{4}' {5}='{6}' /><{7}>", 
                    IDENTITY_ELEMENT_NAME, 
                    IDENTITY_NAME_ATTRIBUTE_NAME, EscapeValue(this.Name), 
                    IDENTITY_IS_AUTHENTICATED_ATTRIBUTE_NAME, (this.IsAuthenticated) ? "true" : "false",
                    IDENTITY_AUTH_METHOD_ATTRIBUTE_NAME, EscapeValue(this.AuthenticationType),
                    CLAIMS_ELEMENT_NAME));

                foreach (Claim c in this.Claims)
                {
                    sb.Append(string.Format("<{0} {1}='{2}' {3}='{4}' {5}='{6}' {7}='{8}' {9}='{10}'>",
                        CLAIM_ELEMENT_NAME,
                        CLAIM_TYPE_ATTRIBUTE_NAME, EscapeValue(c.ClaimType),
                        CLAIM_VALUE_ATTRIBUTE_NAME, EscapeValue(c.Value),
                        CLAIM_VALUE_TYPE_ATTRIBUTE_NAME, EscapeValue(c.ValueType),
                        CLAIM_ISSUER_ATTRIBUTE_NAME, EscapeValue(c.Issuer),
                        CLAIM_ORIGINAL_ATTRIBUTE_NAME, EscapeValue(c.OriginalIssuer)));

                    // The properties element is left out entirely when Properties is null, while
                    // an empty dictionary still produces an empty properties element.
                    if (c.Properties != null)
                    {
                        sb.Append(string.Format("<{0}>", CLAIM_PROPERTIES_ELEMENT_NAME));
                        // Each key/value pair becomes one self-closing property element, written
                        // in the dictionary's enumeration order.
                        foreach (string key in c.Properties.Keys)
                        {
                            sb.Append(string.Format("<{0} {1}='{2}' {3}='{4}' />", CLAIM_PROPERTY_ELEMENT_NAME, PROPERTY_NAME_ATTRIBUTE_NAME, EscapeValue(key), PROPERTY_VALUE_ATTRIBUTE_NAME, EscapeValue(c.Properties[key])));
                        }
                        sb.Append(string.Format("</{0}>", CLAIM_PROPERTIES_ELEMENT_NAME));
                    }

                    sb.Append(string.Format("</{0}>", CLAIM_ELEMENT_NAME));
                }

                sb.Append(string.Format("</{0}></{1}>", CLAIMS_ELEMENT_NAME, CLAIMS_PRICIPAL_ELEMENT_NAME));
                return sb.ToString();
            }
        }       
        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, double and single quotes with entity
        /// references; for example O'Neil becomes O&amp;apos;Neil, which matters because attributes
        /// here are single-quoted. Null passes through as null.
        /// </summary>
        private static string EscapeValue(string value)
        {
            return (value != null) ? SecurityElement.Escape(value) : null;
        }

        #endregion Private Methods
    }
}
