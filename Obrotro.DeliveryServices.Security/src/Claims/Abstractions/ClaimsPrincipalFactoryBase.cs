using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Xml;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;

namespace Obrotro.DeliveryServices.Security.Claims.Abstractions
{
    /// <summary>
    /// Factory to create instances of claims principal i.e instance of IClaimsPrincipal.
    /// </summary>
    public class ClaimsPrincipalFactoryBase : IClaimsPrincipalFactory
    {
        #region Private Constants
        // Used in conjuntion with the known xml representation of IClaimsPrincipal
        // See Claims Principal class
        private static readonly string CP_PREFIX = "cp";

        #endregion

        #region Public methods

        /// <summary>
        /// Create a IClaimsPrincipal instance which represent the user executing a system.
        /// </summary>
        /// <param name="identity">The client identity - no claims</param>
        /// <param name="claims">A collection of claims to describe the client</param>
        /// <returns>
        /// A instance of IClaimsPrincpal with the its "Subject" property set to identity and the claims bound to the 
        /// principal.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when identity is null</exception>
        public virtual IClaimsPrincipal CreatePrincipal(IIdentity identity, IEnumerable<Claim> claims)
        {
            // An IdentityBase built from the identity throws ArgumentNullException when identity
            // is null or its Name or AuthenticationType is empty.
            return new ClaimsPrincipalBase(identity, claims);
        }

        /// <summary>
        /// Given an XML representation of IClaimsPrinciapl, create an instance of the same.
        /// </summary>
        /// <param name="xml">The XML representation</param>
        /// <returns>
        /// IClaimsPrincipal with the its subject set and all claims bound to it.
        /// 
        /// A sample xml of the document is shown below. Before constructing the return object, the method will
        /// use the GetIdentity and GetClaims methods (which in turn uses the prefix syntax shown below.
        /// </returns>
        /// <example>
        /// <code>
        /// <![CDATA[
        /// <?xml version="1.0" ?>
        /// <cp:claimsPrincipal xmlns:cp="http://obrotro.com/delivery-services/1-0/claimsprincipal">
        /// <cp:identity name="A NAME" isAuthenticated="false" authMethod="NONE" />
        /// <cp:claims>
        ///	<cp:claim type="A_CLAIM_TYPE" value="A_VALUE" valueType="NATURAL_STRING" issuer="" original="">
        ///	    <cp:properties>
        ///		<cp:property name="PropName" value="PropValue" />
        ///	    </cp:properties>
        ///	</cp:claim>
        /// </cp:claims>
        /// </cp:claimsPrincipal>
        /// ]]>    
        /// </code>
        /// </example>
        public virtual IClaimsPrincipal CreatePrincipal(string xml)
        {
            // Both null and "" are reported as ArgumentNullException.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            XmlDocument config = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // input.
            config.XmlResolver = null;
            // Malformed input throws XmlException here, before any check below.
            config.LoadXml(xml);
            if (!config.HasChildNodes)
            {
                throw new ArgumentException("xml parameter is not valid Xml");
            }

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(config.NameTable);
            // Queries use the "cp" prefix whatever prefix the input used, because matching is by
            // namespace URI.
            nsmgr.AddNamespace(CP_PREFIX, ClaimsPrincipalBase.CLAIMS_PRICIPAL_NAMESPACE);

            // Null when there is no identity element. CreatePrincipal then throws
            // ArgumentNullException via IdentityBase.
            IIdentity id = GetIdentity(config, nsmgr);

            List<Claim> claims = GetClaims(config, nsmgr);
            return CreatePrincipal(id, claims);
        }

        /// <summary>
        /// Creates a new principal carrying the claims of the supplied principal plus the supplied claims.
        /// </summary>
        public virtual IClaimsPrincipal BindToPrincipal(IClaimsPrincipal principal, IEnumerable<Claim> claims)
        {
            if (principal == null)
            {
                throw new ArgumentNullException("principal");
            }

            if (claims == null)
            {
                throw new ArgumentNullException("claims");
            }

            // The supplied principal is left unchanged. A new principal is returned holding its
            // claims followed by the new ones, all rebound to the new Subject.
            List<Claim> cl = new List<Claim>(principal.Claims);
            cl.AddRange(claims);

            // The explicit cast throws InvalidCastException for an IClaimsPrincipal that is not
            // also an IIdentity.
            IIdentity copy = (IIdentity)principal;
            return CreatePrincipal(copy, cl);
        }

        #endregion

        #region Protected methods

        // claims:identity
        protected static IIdentity GetIdentity(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            IIdentity id = null;
            // Resolves to "/cp:claimsPrincipal/cp:identity". Only the first match is used.
            string xpath = string.Format("/{0}:{1}/{0}:{2}", CP_PREFIX, ClaimsPrincipalBase.CLAIMS_PRICIPAL_ELEMENT_NAME, ClaimsPrincipalBase.IDENTITY_ELEMENT_NAME);
            XmlElement xelm = doc.SelectSingleNode(xpath, nsmgr) as XmlElement;
            if (xelm != null)
            {
                // GetAttribute returns "" for a missing attribute. IdentityBase then throws for a
                // missing name, authMethod or isAuthenticated.
                string name = xelm.GetAttribute(ClaimsPrincipalBase.IDENTITY_NAME_ATTRIBUTE_NAME);
                string authMethod = xelm.GetAttribute(ClaimsPrincipalBase.IDENTITY_AUTH_METHOD_ATTRIBUTE_NAME);
                string isAuth = xelm.GetAttribute(ClaimsPrincipalBase.IDENTITY_IS_AUTHENTICATED_ATTRIBUTE_NAME);
          
                id = new IdentityBase(name, authMethod, isAuth);
            }

            return id;
        }

        // claims:claims - claims
        protected static List<Claim> GetClaims(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            List<Claim> claims = null;
            // Resolves to "/cp:claimsPrincipal/cp:claims/cp:claim". No claim elements give an
            // empty list.
            string xpath = string.Format("/{0}:{1}/{0}:{2}/{0}:{3}", CP_PREFIX, ClaimsPrincipalBase.CLAIMS_PRICIPAL_ELEMENT_NAME, ClaimsPrincipalBase.CLAIMS_ELEMENT_NAME, ClaimsPrincipalBase.CLAIM_ELEMENT_NAME);
            XmlNodeList xelms = doc.SelectNodes(xpath, nsmgr);
            if (xelms != null)
            {
                claims = new List<Claim>(xelms.Count);
                // For each element create a claim
                foreach (XmlElement elm in xelms)
                {
                    string type = elm.GetAttribute(ClaimsPrincipalBase.CLAIM_TYPE_ATTRIBUTE_NAME);
                    string value = elm.GetAttribute(ClaimsPrincipalBase.CLAIM_VALUE_ATTRIBUTE_NAME);
                    string valueType = elm.GetAttribute(ClaimsPrincipalBase.CLAIM_VALUE_TYPE_ATTRIBUTE_NAME);
                    string issuer = elm.GetAttribute(ClaimsPrincipalBase.CLAIM_ISSUER_ATTRIBUTE_NAME);
                    string original = elm.GetAttribute(ClaimsPrincipalBase.CLAIM_ORIGINAL_ATTRIBUTE_NAME);

                    // Now the propeties - these are bound to the Claim instance
                    string propXspath = string.Format("./{0}:{1}/{0}:{2}", CP_PREFIX, ClaimsPrincipalBase.CLAIM_PROPERTIES_ELEMENT_NAME, ClaimsPrincipalBase.CLAIM_PROPERTY_ELEMENT_NAME);

                    XmlNodeList xelmsProp = elm.SelectNodes(propXspath, nsmgr);

                    Dictionary<string, string> props = null;

                    if (xelmsProp != null)
                    {
                        // Never null, even with no property elements.
                        props = new Dictionary<string, string>(xelmsProp.Count);
                        foreach (XmlElement elmProp in xelmsProp)
                        {
                            string name = elmProp.GetAttribute(ClaimsPrincipalBase.PROPERTY_NAME_ATTRIBUTE_NAME);
                            string val = elmProp.GetAttribute(ClaimsPrincipalBase.PROPERTY_VALUE_ATTRIBUTE_NAME);

                            // A repeated property name throws ArgumentException from
                            // Dictionary.Add.
                            props.Add(name, val);
                        }
                    }

                    // Subject is null here. ClaimsPrincipalBase rebuilds each claim with itself as
                    // Subject.
                    claims.Add(new Claim(null, type, value, valueType, issuer, original, props));
                }
            }

            return claims;
        }

        #endregion
    }
}
