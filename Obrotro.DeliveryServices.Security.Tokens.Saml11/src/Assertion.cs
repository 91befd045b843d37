/*
 * Builds, signs, parses and verifies SAML 1.1 assertions that carry a token's claims in encrypted
 * form. CreateAssertion puts the relying party id, the token template, a wrapped symmetric key and
 * the encrypted principal XML into one attribute statement. It adds the service URL as an audience
 * condition, serializes the assertion with SamlSerializer and signs the XML. ParseSerializedToken
 * reverses this: XmlFromToken decodes the string, GetConditions finds the trusted issuer, times
 * and audience, and then signature, audience host, validity window and relying party id are
 * checked before Decrypt rebuilds the principal. The attribute names and XPath constants below are
 * the contract that both directions share.
 */
using System;
using System.IdentityModel;
using System.IdentityModel.Tokens;
using System.IdentityModel.Selectors;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Obrotro.DeliveryServices.Security.Claims.Interfaces;
using Obrotro.DeliveryServices.Security.Cryptography;
using Obrotro.DeliveryServices.Security.Messages;
using Obrotro.DeliveryServices.Security.Messages.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Exceptions;
using Obrotro.DeliveryServices.Security.Tokens.Interfaces;
using Obrotro.DeliveryServices.Security.Tokens.Saml11.PerformanceCounters;
using Obrotro.DeliveryServices.PerformanceCounters;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11
{
    /// <summary>
    /// A class that manages the creation of SamlAssertions for tokens
    /// </summary>
    public static class Assertion
    {
        // constants
        private const int N_ASSERTIONS = 3;


        /// <summary>
        /// An absolute path, so the document root must be the saml:Assertion element. It expands to
        /// "/saml:Assertion/saml:Conditions", and the saml prefix only resolves through a namespace
        /// manager that maps it to SAML_NAMESPACE.
        /// </summary>
        private static readonly string CONDITIONS_PATH = string.Format("/{0}:Assertion/{0}:Conditions", SAML_PREFIX);
        /// <summary>
        /// Relative to the Conditions element. It selects the first Audience of the first
        /// AudienceRestrictionCondition; any further audiences are ignored.
        /// </summary>
        private static readonly string AUDIENCE_RESTRICTION_PATH = string.Format("./{0}:AudienceRestrictionCondition/{0}:Audience", SAML_PREFIX);
        private static readonly string ASSERTION_PATH = string.Format("/{0}:Assertion", SAML_PREFIX);
        private static readonly string ATTRIBUTE_PATH = string.Format("/{0}:Assertion/{0}:AttributeStatement/{0}:Attribute", SAML_PREFIX);
        private static readonly string SPECIFIC_ATTRIBUTE_PATH_FORMAT = ATTRIBUTE_PATH + "[@AttributeName='{0}']";
        private static readonly string ATTRIBUTE_VALUE_PATH = string.Format("./{0}:AttributeValue", SAML_PREFIX);

        // token attributes
        private const string KEY_ATTRIBUTE_NAME = "private-key";
        /// <summary>
        /// These names are written by CreateAssertion and looked up by GetAttributeValue in
        /// ParseSerializedToken. Renaming one makes tokens carrying the old name yield null for
        /// that value.
        /// </summary>
        private const string DATA_ATTRIBUTE_NAME = "private-data";
        private const string RELYING_PARTY_ATTRIBUTE_NAME = "relying-party";
        private const string REQ_TOKEN_TEMPLATE_ATTRIBUTE_NAME = "token-template";

        // Service attributes
        private const string NAMESPACE = "urn:obrotro:delivery-services";

        // saml properties
        private const string SAML_PREFIX = "saml";
        /// <summary>
        /// Every XPath lookup binds the saml prefix to this namespace, so elements in any other
        /// namespace are never matched.
        /// </summary>
        private const string SAML_NAMESPACE = "urn:oasis:names:tc:SAML:1.0:assertion";
        /// <summary>
        /// These are attribute names on the Conditions and Assertion elements, read by
        /// GetConditions.
        /// </summary>
        private const string VALID_START = "NotBefore";
        private const string VALID_END = "NotOnOrAfter";
        private const string ISSUER = "Issuer";

        /// <summary>
        /// Create an Assertion for a given Token
        /// </summary>
        /// <param name="token">An IToken instance</param>
        /// <returns>A string containing the signed assertion xml for the token</returns>
        public static string CreateAssertion(IToken token)
        {
            // The whole method, including the argument checks that throw, runs inside the
            // stopwatch scope for the serialization counter.
            using (var assertionTimer = new CounterStopwatch<SerializePerformanceCounter>())
            {
                string returnValue = null;
                if (token == null)
                    throw new ArgumentNullException("token");
                // The principal supplies the subject name and the claims XML, and the relying
                // party supplies the id and both certificates. The service URL becomes the
                // audience, so each of them is required.
                if (token.Principal == null)
                    throw new ArgumentException("Token does not have a principal");
                if (token.RelyingParty == null)
                    throw new ConfigurationErrorException("Token does not have a relying party");
                if (string.IsNullOrEmpty(token.ServiceUrl))
                    throw new ArgumentException("Token does not have a service url");

                // subject
                SamlSubject subject = new SamlSubject(SamlConstants.UserNameNamespace, SamlConstants.UserName, token.Principal.Name);

                // attributes
                List<SamlAttribute> attributes = new List<SamlAttribute>(N_ASSERTIONS);
                // One array is reused for all four attributes. Its single slot is set to the next
                // value just before each SamlAttribute constructor call.
                string[] _attvalues = new string[1];
                _attvalues[0] = token.RelyingParty.Id;
                attributes.Add(new SamlAttribute(NAMESPACE, RELYING_PARTY_ATTRIBUTE_NAME, _attvalues));
                _attvalues[0] = token.RequiredTokenTemplate;
                attributes.Add(new SamlAttribute(NAMESPACE, REQ_TOKEN_TEMPLATE_ATTRIBUTE_NAME, _attvalues));

                // claims
                string encrypted;
                string keyData;
                // encrypted and keyData stay null unless both the claims and the key encrypt to
                // non-empty strings.
                EncryptClaims(token, out encrypted, out keyData);
                _attvalues[0] = keyData;
                attributes.Add(new SamlAttribute(NAMESPACE, KEY_ATTRIBUTE_NAME, _attvalues));
                _attvalues[0] = encrypted;
                attributes.Add(new SamlAttribute(NAMESPACE, DATA_ATTRIBUTE_NAME, _attvalues));

                // subject statement
                SamlAttributeStatement attstmt = new SamlAttributeStatement(subject, attributes);
                List<SamlStatement> statements = new List<SamlStatement> { attstmt };

                //audience condition
                List<SamlCondition> conditions = new List<SamlCondition>();
                // new Uri throws UriFormatException for a relative or malformed service URL. On
                // parsing, VerifyAudience compares only this URL's host.
                conditions.Add(new SamlAudienceRestrictionCondition(new List<Uri> { new Uri(token.ServiceUrl) }));

                // build assertion
                SamlConditions samlConditions = new SamlConditions(token.Start, token.Expiry, conditions);
                // XML IDs must begin with a letter or an underscore, and a Guid's text can begin
                // with a digit, hence the "_" prefix.
                string assertionId = "_" + Guid.NewGuid();
                // token.Owner becomes the Issuer attribute, which ParseSerializedToken looks up in
                // the service's TrustedIssuers. The issue instant is the current UTC time.
                SamlAssertion assertion = new SamlAssertion(assertionId, token.Owner, DateTime.UtcNow, samlConditions, new SamlAdvice(), statements);

                // serialise to a string and sign
                using (MemoryStream ms = new MemoryStream())
                {
                    // The false argument means the writer does not own the stream, so disposing
                    // the writer leaves ms open to be read back below.
                    using (XmlDictionaryWriter w = XmlDictionaryWriter.CreateTextWriter(ms, Encoding.UTF8, false))
                    {
                        assertion.WriteXml(w, new SamlSerializer(), null);
                        // Flushing before the writer is disposed makes sure every buffered byte
                        // reaches ms.
                        w.Flush();
                    }
                    // Rewinds to the start; without this the reader would begin at the end and
                    // read nothing.
                    ms.Position = 0;
                    using (StreamReader r = new StreamReader(ms))
                    {
                        string xml = r.ReadToEnd();
                        XmlDocument doc = new XmlDocument();
                        // The assertion is loaded into a DOM because Signature.SignXml works on an
                        // XmlDocument, not on the text.
                        doc.LoadXml(xml);
                        // If the document has no nodes, null is returned, and Token.Serialize then
                        // also returns null.
                        if (doc.HasChildNodes)
                        {
                            Signature.SignXml(doc, token.RelyingParty.SigningCertificate);
                            // The InnerXml is taken after signing, so the returned markup includes
                            // whatever SignXml added.
                            returnValue = doc.InnerXml;
                        }
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Parse a token produced by the Serialize function and
        /// verify its contents against the token service.
        /// </summary>
        /// <param name="serializedToken">A Base64 encoded string containing GZIP data that is an XML Saml11 token</param>
        /// <param name="tokenService">The token service attempting to deserialise the token.</param>
        /// <returns>An IToken instance.</returns>
        public static IToken ParseSerializedToken(string serializedToken, ITokenService tokenService)
        {
            using (var deserializeTimer = new CounterStopwatch<DeserializePerformanceCounter>())
            {
                if (tokenService == null)
                    throw new ArgumentNullException("tokenService");
                if (tokenService.TrustedIssuers == null)
                    throw new ConfigurationErrorException("The Token Service has no trusted issuers.");
                if (tokenService.ClaimsPrincipalFactory == null)
                    throw new ConfigurationErrorException("The Token Service has no claims principal factory.");

                // The token stays null when GetConditions returns false (no Conditions element, or
                // a missing or unparseable NotBefore or NotOnOrAfter). In that case the method
                // returns null without throwing.
                IToken token = null;
                // Throws on an empty string, invalid Base64, empty decompressed text or malformed
                // XML before any check runs.
                XmlDocument doc = XmlFromToken(serializedToken);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace(SAML_PREFIX, SAML_NAMESPACE);

                ITrustedIssuer issuer;
                DateTime start, expiry;
                string audience;

                // Checks run in a fixed order: conditions and trusted issuer, then signature,
                // audience host, time window and relying party id. Each failure throws its own
                // exception type.
                if (GetConditions(tokenService, doc, nsmgr, out issuer, out start, out expiry, out audience))
                {
                    // apply the clock skew to the times
                    start -= tokenService.AllowedClockSkew;
                    expiry += tokenService.AllowedClockSkew;

                    // The signature is checked with the certificate of the issuer named in the
                    // document. GetConditions only returns true after setting that issuer.
                    if (Signature.VerifySignedXml(doc, issuer.VerifyCertificate))
                    {
                        // VerifyAudience throws ArgumentNullException, not NotForServiceException,
                        // when the document has no audience.
                        if (VerifyAudience(audience, tokenService.AllowedHosts))
                        {
                            var now = DateTime.UtcNow;
                            // Both comparisons are strict, so the exact instants of the widened
                            // start and expiry are rejected.
                            if (now > start && now < expiry)
                            {
                                if (issuer != null)
                                {
                                    string relyingPartyId = GetAttributeValue(doc, nsmgr, RELYING_PARTY_ATTRIBUTE_NAME);
                                    // The token must have been issued for this service: the
                                    // relying-party attribute must equal tokenService.Id under a
                                    // case-sensitive comparison. A missing attribute (null) fails
                                    // unless Id is null too.
                                    if (string.Compare(tokenService.Id, relyingPartyId) == 0)
                                    {
                                        //get the data value
                                        string downLevelKeyData = GetAttributeValue(doc, nsmgr, KEY_ATTRIBUTE_NAME);
                                        string downLevelData = GetAttributeValue(doc, nsmgr, DATA_ATTRIBUTE_NAME);
                                        string reqTokenTemplate = GetAttributeValue(doc, nsmgr, REQ_TOKEN_TEMPLATE_ATTRIBUTE_NAME);
                                        // If the key or data attribute is missing or empty, the
                                        // method returns null instead of throwing.
                                        if (!string.IsNullOrEmpty(downLevelKeyData) && !string.IsNullOrEmpty(downLevelData))
                                        {
                                            // The issuer's decipher certificate unwraps the
                                            // symmetric key, and the service's claims factory
                                            // turns the decrypted XML into a principal.
                                            IClaimsPrincipal principal = Decrypt(downLevelData, downLevelKeyData, tokenService, issuer.DecipherCertificate);
                                            if (principal != null)
                                            {
                                                // The relying party is null when the service has no
                                                // collection configured. Token receives the
                                                // skew-widened start and expiry, not the times
                                                // written in the document.
                                                IRelyingParty relyingParty = (tokenService.RelyingParties != null) ? tokenService.RelyingParties[relyingPartyId] : null;
                                                token = new Token(tokenService.Id, principal, start, expiry, audience, reqTokenTemplate, relyingParty, issuer);
                                            }
                                        }
                                    }
                                    else
                                        throw new NotForServiceException();
                                }
                                else
                                    throw new IssuerNotTrustedException();
                            }
                            else
                                throw new ExpiredException();
                        }
                        else
                            throw new NotForServiceException();
                    }
                    else
                        throw new SignatureNotVerifiedException();
                }
                return token;
            }
        }

        /// <summary>
        /// Obtains an XML document containing the Saml11 token represented by the given string
        /// </summary>
        /// <param name="serializedToken">A Base64 encoded string containing GZIP data that is an XML Saml11 token</param>
        /// <returns>An XML document that is a Saml11 token.</returns>
        public static XmlDocument XmlFromToken(string serializedToken)
        {
            if (string.IsNullOrEmpty(serializedToken))
                throw new ArgumentNullException("serializedToken");
            // Reverses Token.Serialize: Base64 text becomes bytes, which
            // StringCompressor.Decompress turns back into the XML string. Invalid Base64 throws
            // FormatException.
            string xml = StringCompressor.Decompress(Convert.FromBase64String(serializedToken));
            if (string.IsNullOrEmpty(xml))
                throw new InvalidDataException("SerializedTokenInvalid");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Prohibit makes loading throw XmlException when a DTD is present, and the null
            // resolvers stop any external resource from being fetched during the load.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                doc.Load(reader);
            // A document that loads but has no child nodes is rejected with InvalidDataException.
            if (!doc.HasChildNodes)
                throw new InvalidDataException("SerializedTokenNotXml");
            return doc;
        }

        /// <summary>
        /// Gets the relying party Id from the given token document
        /// </summary>
        /// <param name="doc">The token document</param>
        /// <returns>A string containing the relying party Id</returns>
        public static string GetRelyingPartyId(XmlDocument doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace(SAML_PREFIX, SAML_NAMESPACE);
            // Reads the relying-party attribute with none of the signature, time or issuer checks
            // that ParseSerializedToken performs. It returns null when the attribute is absent.
            return GetAttributeValue(doc, nsmgr, RELYING_PARTY_ATTRIBUTE_NAME);
        }

        /// <summary>
        /// Encrypts the claims for placement in the token.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="encrypted"></param>
        /// <param name="keyData"></param>
        private static void EncryptClaims(IToken token, out string encrypted, out string keyData)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (token.Principal == null)
                throw new ArgumentException("Token has no associated claims");
            if (token.RelyingParty == null)
                throw new ArgumentException("The token has no associated relying party");
            if (token.RelyingParty.EncipherCertificate == null)
                throw new ConfigurationErrorException("The token has no associated certificate.");
            // The outputs start as null and are only overwritten when both encryption steps
            // produce text.
            encrypted = null;
            keyData = null;

            // A new provider is created on each call, so each token gets its own symmetric key.
            // KeyData is read back after encrypting so the key that was actually used can be
            // wrapped.
            SymmetricCipher symCipher = new SymmetricCipher(new System.Security.Cryptography.TripleDESCryptoServiceProvider());
            // The key is wrapped with the relying party's encipher certificate, so only the holder
            // of the matching private key can unwrap it in Decrypt.
            AsymmetricCipher asymCipher = new AsymmetricCipher(token.RelyingParty.EncipherCertificate);

            // The principal's XML is the plaintext. Decrypt later feeds the recovered text to
            // ClaimsPrincipalFactory.CreatePrincipal.
            string encryptedData = symCipher.Encrypt(token.Principal.Xml, true);
            string originalKey = symCipher.KeyData;
            string encryptedKey = asymCipher.Encrypt(originalKey);

            if (!string.IsNullOrEmpty(encryptedData) && !string.IsNullOrEmpty(encryptedKey))
            {
                encrypted = encryptedData;
                keyData = encryptedKey;
            }
        }

        /// <summary>
        /// Decrypts the encrypted token into a claims principal.
        /// </summary>
        /// <param name="encrypted"></param>
        /// <param name="encryptedKeyData"></param>
        public static IClaimsPrincipal Decrypt(string encrypted, string encryptedKeyData, ITokenService service, X509Certificate2 decryptCert)
        {

            if (string.IsNullOrEmpty(encrypted))
                throw new ArgumentNullException("encrypted");
            if (string.IsNullOrEmpty(encryptedKeyData))
                throw new ArgumentNullException("encryptedKeyData");
            if (decryptCert == null)
                throw new ArgumentNullException("decryptCert");
            if (service == null)
                throw new ArgumentNullException("service");
            if (service.ClaimsPrincipalFactory == null)
                throw new ConfigurationErrorException("service has no associated claims principle factory");

            IClaimsPrincipal principal = null;

            SymmetricCipher symCipher = new SymmetricCipher(new System.Security.Cryptography.TripleDESCryptoServiceProvider());
            AsymmetricCipher asymCipher = new AsymmetricCipher(decryptCert);

            // The order matters: the wrapped key is unwrapped first and assigned to KeyData, and
            // only then can the symmetric cipher decrypt the data with the same key that
            // EncryptClaims used.
            string keyData = asymCipher.Decrypt(encryptedKeyData);
            symCipher.KeyData = keyData;
            string data = symCipher.Decrypt(encrypted);

            // Empty plaintext yields a null principal, which ParseSerializedToken treats as no
            // token.
            if (!string.IsNullOrEmpty(data))
                principal = service.ClaimsPrincipalFactory.CreatePrincipal(data);
            return principal;
        }

        /// <summary>
        /// Reads the issuer, validity period and audience from the conditions of the xml document.
        /// </summary>
        /// <param name="doc">The xml document to obtain the conditions from</param>
        /// <returns>True if a trusted issuer was found</returns>
        private static bool GetConditions(ITokenService service, XmlNode doc, XmlNamespaceManager nsmgr, out ITrustedIssuer issuer, out DateTime start, out DateTime end, out string serviceUrl)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            if (doc == null)
                throw new ArgumentNullException("doc");

            bool issuerSet = false;
            issuer = null;
            start = default(DateTime);
            end = default(DateTime);
            serviceUrl = null;

            // If there is no Conditions element under the root assertion, the method returns false
            // with every output left at its default.
            XmlElement conditions = doc.SelectSingleNode(CONDITIONS_PATH, nsmgr) as XmlElement;
            if (conditions != null)
            {
                DateTime tempDTM;
                bool gotStart = false;
                bool gotEnd = false;
                // A value with a UTC designator is parsed into local time, and ToUniversalTime
                // converts it back. This keeps start and end comparable with DateTime.UtcNow.
                if (DateTime.TryParse(conditions.GetAttribute(VALID_START), out tempDTM))
                {
                    start = tempDTM.ToUniversalTime();
                    gotStart = true;
                }
                if (DateTime.TryParse(conditions.GetAttribute(VALID_END), out tempDTM))
                {
                    end = tempDTM.ToUniversalTime();
                    gotEnd = true;
                }

                // The issuer is only looked up when both times parsed. Otherwise the method
                // returns false, and no issuer check or exception happens.
                if (gotStart)
                {
                    if (gotEnd)
                    {
                        XmlElement assertion = doc.SelectSingleNode(ASSERTION_PATH, nsmgr) as XmlElement;
                        if (assertion != null)
                        {
                            string issuerName = assertion.GetAttribute(ISSUER);
                            // A missing Issuer attribute, a missing TrustedIssuers collection or
                            // an unknown issuer name all throw IssuerNotTrustedException here,
                            // before any signature check.
                            if (!string.IsNullOrEmpty(issuerName) && service.TrustedIssuers != null && service.TrustedIssuers.ContainsKey(issuerName))
                            {
                                issuer = service.TrustedIssuers[issuerName];
                                issuerSet = true;
                            }
                            else
                                throw new IssuerNotTrustedException();
                        }
                    }
                }

                // The audience is read even when the times or the issuer were not found. Only the
                // text of the first Audience element is kept.
                XmlElement audienceRestriction = conditions.SelectSingleNode(AUDIENCE_RESTRICTION_PATH, nsmgr) as XmlElement;
                if (audienceRestriction != null)
                    serviceUrl = audienceRestriction.InnerText;
            }
            return issuerSet;
        }

        /// <summary>
        /// Verifies the audience of a service
        /// </summary>
        /// <param name="serviceUrl">The Url of the Service</param>
        /// <param name="allowedHosts">A collection of hosts that the service is normally available under</param>
        /// <returns>A boolean indicating whether the service is one of the allowed hosts</returns>
        private static bool VerifyAudience(string serviceUrl, ICollection<string> allowedHosts)
        {
            if (string.IsNullOrEmpty(serviceUrl))
                throw new ArgumentNullException("serviceUrl");
            if (allowedHosts == null)
                throw new ArgumentNullException("allowedHosts");
            if (allowedHosts.Count == 0)
                throw new ArgumentException("allowedHosts must contain entries");
            // new Uri throws UriFormatException when the audience is not an absolute URI.
            Uri serviceUri = new Uri(serviceUrl);
            foreach (string host in allowedHosts)
            {
                // Only the host is compared, case-insensitively; scheme, port and path are
                // ignored. An audience whose host is "Orders" therefore matches an allowed host
                // "orders" regardless of port.
                if (string.Compare(serviceUri.Host, host, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the value for the attribute
        /// </summary>
        /// <param name="doc">The document containing the attribute</param>
        /// <param name="attributeName">The name of the attribute</param>
        /// <returns>The elements inner text or null.</returns>
        private static string GetAttributeValue(XmlNode doc, XmlNamespaceManager nsmgr, string attributeName)
        {
            string attributeValue = null;
            if (doc == null)
                throw new ArgumentNullException("doc");
            if (nsmgr == null)
                throw new ArgumentNullException("nsmgr");
            if (string.IsNullOrEmpty(attributeName))
                throw new ArgumentNullException("attributeName");

            // attributeName is placed inside a single-quoted XPath literal, so it must not contain
            // an apostrophe; the constants passed here contain none. When attributes repeat, the
            // first matching one and its first AttributeValue win.
            XmlElement att = doc.SelectSingleNode(string.Format(SPECIFIC_ATTRIBUTE_PATH_FORMAT, attributeName), nsmgr) as XmlElement;
            if (att != null)
            {
                XmlElement attValue = att.SelectSingleNode(ATTRIBUTE_VALUE_PATH, nsmgr) as XmlElement;
                if (attValue != null)
                    attributeValue = attValue.InnerText;
            }
            return attributeValue;
        }
    }
}
