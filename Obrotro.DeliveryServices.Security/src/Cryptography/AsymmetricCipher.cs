/*
 * Wraps RSA encryption of UTF-8 text into Base64 strings and back, holding one provider for
 * encrypting and one for decrypting. The providers come from a newly generated key pair, from the
 * caller, or from a certificate's public and private keys; Encrypt needs the first and Decrypt the
 * second, and each throws when its provider is null.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Obrotro.DeliveryServices.Security.Cryptography
{
    /// <summary>
    /// An abstraction / generalization of the RSA asymmetric cipher.
    /// </summary>
    public class AsymmetricCipher
    {
        #region Protected Fields

        protected RSACryptoServiceProvider encipherSP;
        protected RSACryptoServiceProvider decipherSP;

        #endregion Protected Fields

        #region Public Constructors

        public AsymmetricCipher()
        {
            // Both fields share one provider with a newly generated key pair, so this instance can
            // decrypt whatever it encrypts.
            encipherSP = decipherSP = new RSACryptoServiceProvider();
        }

        public AsymmetricCipher(RSACryptoServiceProvider rsa_encipherSP, RSACryptoServiceProvider rsa_decipherSP)
        {
            encipherSP = (rsa_encipherSP != null) ? rsa_encipherSP : null;
            decipherSP = (rsa_decipherSP != null) ? rsa_decipherSP : null;
        }

        public AsymmetricCipher(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            try
            {
                // Reading PrivateKey can throw when the key cannot be accessed; that case, a
                // missing private key and a non-RSA key all leave decipherSP null, so Decrypt then
                // throws.
                decipherSP = ((certificate.HasPrivateKey) && (certificate.PrivateKey != null)) ? certificate.PrivateKey as RSACryptoServiceProvider : null;
            }
            catch
            {
                decipherSP = null;
            }

            // A public key that is not an RSACryptoServiceProvider leaves encipherSP null, and
            // Encrypt then throws.
            encipherSP = (certificate.PublicKey != null) ? certificate.PublicKey.Key as RSACryptoServiceProvider : null;
        }

        #endregion Public Constructors

        #region Public Methods

        public string Encrypt(string toEncrypt)
        {
            if (string.IsNullOrEmpty(toEncrypt))
            {
                throw new ArgumentNullException("toEncrypt");
            }

            if (encipherSP == null)
            {
                throw new Exception("No RSA crypto service found.");
            }

            string encrypted = null;
            // false selects PKCS#1 v1.5 padding rather than OAEP; the UTF-8 bytes must fit in one
            // block, for example at most 256 - 11 = 245 bytes with a 2048-bit key, or the provider
            // throws.
            byte[] bytesEncrypted = encipherSP.Encrypt(new UTF8Encoding().GetBytes(toEncrypt), false);
            if ((bytesEncrypted != null) && (bytesEncrypted.Length > 0))
            {
                encrypted = Convert.ToBase64String(bytesEncrypted);
            }

            return encrypted;
        }

        public string Decrypt(string toDecrypt)
        {
            if (string.IsNullOrEmpty(toDecrypt))
            {
                throw new ArgumentNullException("toDecrypt");
            }

            if (decipherSP == null)
            {
                throw new Exception("No RSA crypto service found.");
            }

            string decrypted = null;
            // Text that is not valid Base64 throws FormatException here, before any decryption is
            // attempted.
            byte[] bytesDecrypted = Convert.FromBase64String(toDecrypt);
            if ((bytesDecrypted != null) && (bytesDecrypted.Length > 0))
            {
                byte[] bytesDecryptedBack = decipherSP.Decrypt(bytesDecrypted, false);
                if ((bytesDecryptedBack != null) && (bytesDecryptedBack.Length > 0))
                {
                    decrypted = new UTF8Encoding().GetString(bytesDecryptedBack);
                }
            }

            return decrypted;
        }

        #endregion Public Methods
    }
}
