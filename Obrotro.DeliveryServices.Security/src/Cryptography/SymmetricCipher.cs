/*
 * Encrypts and decrypts UTF-8 text with a symmetric algorithm, optionally gzip-compressing it
 * first through StringCompressor. The key and IV live in the key and iv fields and are serialised
 * together as keyData, a four-digit key length followed by Base64 of the key then the IV;
 * GenerateNewKeyData creates them and CanonicaliseKeyData parses them back. Encrypt output is a
 * one-character compression flag followed by Base64 ciphertext, and Decrypt reads that flag to
 * decide whether to decompress. Two instances interoperate only when they share the same algorithm
 * type, settings and keyData.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Obrotro.DeliveryServices.Security.Cryptography
{
    /// <summary>
    /// Symmetric encryptor/decryptor
    /// </summary>
    public class SymmetricCipher
    {
        #region Protected Fields

        /// <summary>
        /// The algorithm supplies cipher mode and padding; its own Key and IV are not used for the
        /// transforms, which are built from the key and iv fields.
        /// </summary>
        protected SymmetricAlgorithm algorithm;
        protected string keyData;
        protected Byte[] key;
        protected Byte[] iv;

        #endregion Protected Fields

        #region Public Constructors

        /// <summary>
        /// TripleDES by default, which gives a 24-byte key and an 8-byte IV from
        /// GenerateNewKeyData.
        /// </summary>
        public SymmetricCipher() : this(new TripleDESCryptoServiceProvider())
        {
        }

        public SymmetricCipher(SymmetricAlgorithm alg)
        {
            if (alg == null)
            {
                throw new ArgumentNullException("alg");
            }

            algorithm = alg;
            GenerateNewKeyData();
        }

        public SymmetricCipher(string key_data, SymmetricAlgorithm Algorithm)
        {
            if (string.IsNullOrEmpty(key_data))
            {
                throw new ArgumentNullException("key_data");
            }

            if (Algorithm == null)
            {
                throw new ArgumentNullException("Algorithm");
            }

            // A length prefix that is not a positive number no larger than the decoded material
            // leaves key, iv and keyData unset without throwing.
            CanonicaliseKeyData(key_data);
            algorithm = Algorithm;
        }

        #endregion Public Constructors

        #region Public Properties

        public string KeyData
        {
            get
            {
                return keyData;
            }
            set
            {
                CanonicaliseKeyData(value);
            }
        }

        public SymmetricAlgorithm Algorithm
        {
            get
            {
                return algorithm;
            }
            // Replacing the algorithm keeps the existing key and iv, so they must suit the new
            // algorithm's key and block sizes.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                algorithm = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void GenerateNewKeyData()
        {
            if (algorithm != null)
            {
                algorithm.GenerateKey();
                algorithm.GenerateIV();
                key = algorithm.Key;
                iv = algorithm.IV;

                // Worked example for TripleDES: 24 key bytes plus 8 IV bytes give 32 bytes, Base64
                // turns them into 44 characters, and keyData is "0024" followed by those 44, 48
                // characters in all.
                byte[] key_material = new byte[key.Length + iv.Length];
                Array.Copy(key, 0, key_material, 0, key.Length);
                Array.Copy(iv, 0, key_material, key.Length, iv.Length);

                // {0:0000} pads the key length to exactly KEY_LENGTH_STRING_LENGTH digits, which
                // CanonicaliseKeyData relies on when it splits the string.
                keyData = string.Format("{0:0000}{1}", key.Length, Convert.ToBase64String(key_material));
            }
            else
            {
                throw new Exception("There is no algorithm specified.");
            }
        }

        public string Encrypt(string toEncrypt, bool compressFirst)
        {
            if (string.IsNullOrEmpty(toEncrypt))
            {
                throw new ArgumentNullException("toEncrypt");
            }

            if (algorithm == null)
            {
                throw new Exception("No algorithm specified.");
            }

            string encrypted = null;
            // With compression the buffer holds gzip output, otherwise plain UTF-8 bytes;
            // StringCompressor throws on empty input, which the check above already excludes.
            byte[] buffer = (compressFirst) ? StringCompressor.Compress(toEncrypt) : new UTF8Encoding().GetBytes(toEncrypt);

            if ((buffer != null) && (buffer.Length > 0))
            {
                using (ICryptoTransform encryptor = algorithm.CreateEncryptor(key, iv))
                {
                    using (MemoryStream mstreamOut = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(mstreamOut, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(buffer, 0, buffer.Length);
                            // Close flushes the final padded block into mstreamOut, so reading the
                            // array before it would lose that block; MemoryStream.ToArray still
                            // works after the stream is closed.
                            cryptoStream.Close();

                            // For example "hello" without compression is 5 bytes, padded to one
                            // 8-byte TripleDES block, which Base64 turns into 12 characters, so
                            // the result is "0" followed by those 12.
                            encrypted = string.Format("{0}{1}", (compressFirst) ? "1" : "0", Convert.ToBase64String(mstreamOut.ToArray()));
                        }
                    }
                }
            }

            return encrypted;
        }

        public string Decrypt(string toDecrypt)
        {
            if (string.IsNullOrEmpty(toDecrypt))
            {
                throw new ArgumentNullException("toDecrypt");
            }

            if (algorithm == null)
            {
                throw new Exception("No algorithm specified.");
            }

            string decrypted = null;

            // first character is whether we compress before encrypting
            string first_character = toDecrypt.Substring(0, 1);
            string thing_to_decrypt = toDecrypt.Substring(1);

            // Any first character other than "1" is treated as uncompressed.
            bool expandAfter = (string.Compare("1", first_character) == 0) ? true : false;
            byte[] encrypted_bytes = Convert.FromBase64String(thing_to_decrypt);
            // Padded ciphertext is never shorter than the plaintext it came from, so a buffer of
            // the ciphertext length always holds the result.
            byte[] plain_text = new byte[encrypted_bytes.Length];

            using (ICryptoTransform decryptor = algorithm.CreateDecryptor(key, iv))
            {
                using (MemoryStream mstreamIn = new MemoryStream(encrypted_bytes))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(mstreamIn, decryptor, CryptoStreamMode.Read))
                    {
                        int decr_len = 0;
                        int read_len;
                        // CryptoStream can return fewer bytes than requested, so reading repeats
                        // until it returns 0, with decr_len keeping the running total.
                        while ((read_len = cryptoStream.Read(plain_text, decr_len, plain_text.Length - decr_len)) > 0)
                        {
                            decr_len += read_len;
                        }
                        // Trims the buffer to the bytes actually decrypted, so Decompress and the
                        // UTF-8 decoder see no trailing zeros.
                        Array.Resize(ref plain_text, decr_len);
                        decrypted = (expandAfter) ? StringCompressor.Decompress(plain_text) : new UTF8Encoding().GetString(plain_text, 0, decr_len);
                    }
                }
            }

            return decrypted;
        }

        #endregion Public Methods

        #region Protected Methods

        protected void CanonicaliseKeyData(string newKeyData)
        {
            if (string.IsNullOrEmpty(newKeyData))
            {
                throw new ArgumentNullException("newKeyData");
            }

            // The string must hold more than the four length digits, so at least one character of
            // Base64 material follows them.
            if (newKeyData.Length <= KEY_LENGTH_STRING_LENGTH)
            {
                throw new ArgumentException("newKeyData is too short");
            }

            string len = newKeyData.Substring(0, KEY_LENGTH_STRING_LENGTH);
            string kd = newKeyData.Substring(KEY_LENGTH_STRING_LENGTH);

            if (!(string.IsNullOrEmpty(len) || string.IsNullOrEmpty(kd)))
            {
                // Material that is not valid Base64 throws FormatException here.
                byte[] key_material = Convert.FromBase64String(kd);
                int keyLength;

                if (int.TryParse(len, out keyLength))
                {
                    // The key length must be positive and fit within the material; whatever bytes
                    // follow the key become the IV, which may be empty. Otherwise the method
                    // returns without changing any field.
                    if ((keyLength > 0) && (key_material.Length >= keyLength))
                    {
                        byte[] k = new byte[keyLength];
                        byte[] v = new byte[key_material.Length - keyLength];

                        Array.Copy(key_material, 0, k, 0, keyLength);
                        Array.Copy(key_material, keyLength, v, 0, key_material.Length - keyLength);

                        key = k;
                        iv = v;
                        keyData = newKeyData;
                    }
                }
            }
        }

        #endregion Protected Methods

        #region Protected Static Fields

        // number of bytes used to encode the value of the key byte array length in keydata
        // as a string.
        protected static readonly int KEY_LENGTH_STRING_LENGTH = 4;  // 0000 - 9999

        #endregion Protected Static Fields
    }
}
