using System;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Obrotro.DeliveryServices.Security.Cryptography
{
    /// <summary>
    /// Signs or verifies Xml documents
    /// </summary>
    public static class Signature
    {
        #region Public Methods

        /// <summary>
        /// Sign an XML document
        /// </summary>
        /// <param name="toBeSigned">The document to be signed</param>
        /// <param name="signingCert">The certificate containing the private key to be used to sign</param>
        /// <exception cref="Exception">Thowns if the specified signing certificate does not exist or invalid.</exception>
        public static void SignXml(XmlDocument toBeSigned, X509Certificate2 signingCert)
        {
            if (toBeSigned == null)
            {
                throw new ArgumentNullException("toBeSigned");
            }
            else
            {
                // Signing needs a root element to append the Signature element to.
                if ((toBeSigned.DocumentElement == null) || !toBeSigned.HasChildNodes) 
                {
                    throw new ArgumentException("Xml document must have a document element and child nodes");
                }
            }

            if ((signingCert == null) || !signingCert.HasPrivateKey)
            {
                throw new Exception("The signing certificate is invalid [No private key].");
            }

            // sign the document starting with the root element.

            SignedXml signedAssertion = new SignedXml(toBeSigned) { SigningKey = signingCert.PrivateKey };
            // An empty Uri references the whole document.
            Reference reference = new Reference { Uri = "" };
            // The enveloped transform drops the Signature element from the digest. Without it,
            // appending the signature inside the signed document would invalidate it.
            XmlDsigEnvelopedSignatureTransform envelope = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(envelope);
            signedAssertion.AddReference(reference);

            // create the enveloped signature
            signedAssertion.ComputeSignature();

            // extract, create a node and append to the document element
            XmlElement signature = signedAssertion.GetXml();
            // GetXml returns a node owned by another document, so it must be imported before
            // appending. It becomes the root's last child, after the signature has been computed.
            toBeSigned.DocumentElement.AppendChild(toBeSigned.ImportNode(signature, true));

            // remove the <?xml declaration - we only want one per document
            if (toBeSigned.FirstChild is XmlDeclaration)
            {
                // Canonicalization leaves the declaration out of the digest, so removing it
                // afterwards does not break verification.
                toBeSigned.RemoveChild(toBeSigned.FirstChild);
            }
        }

        /// <summary>
        /// Verifies a signed Xml document
        /// </summary>
        /// <param name="signedDoc">The signed document</param>
        /// <param name="verifying">The certificate containing the public key</param>
        /// <returns>True if signature is valid false otherwise</returns>
        /// <exception cref="Exception">Thrown if the Xml specified is invalid or certificate is null</exception>
        public static bool VerifySignedXml(XmlDocument signedDoc, X509Certificate2 verifying)
        {
            if (signedDoc == null)
            {
                throw new ArgumentNullException("signedDoc");
            }
            else
            {
                if (!signedDoc.HasChildNodes)
                {
                    throw new ArgumentException("Xml document must have child nodes");
                }
            }

            if (verifying == null)
            {
                throw new ArgumentNullException("verifying");
            }

            bool signatureOk = false; // default not validated

            SignedXml signedXml = new SignedXml(signedDoc);
            // Matching is by qualified name: an unprefixed "Signature" matches, a prefixed
            // "ds:Signature" does not. Only the first match is checked.
            XmlNodeList nodeList = signedDoc.GetElementsByTagName("Signature");

            if (nodeList.Count > 0)
            {
                if (nodeList[0] is XmlElement)
                {
                    signedXml.LoadXml((XmlElement)nodeList[0]);
                    // true checks the signature against the certificate's key only. The
                    // certificate itself is not chain-validated.
                    signatureOk = signedXml.CheckSignature(verifying, true);
                }
            }

            // False when the document holds no Signature element.
            return signatureOk;
        }

        #endregion Public Methods
    }
}
