using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Obrotro.DeliveryServices.Security.Cryptography
{    
    /// <summary>
    /// Basic compression routines for the GZIP algorithm. 
    /// </summary>
    /// <remarks>
    /// Depends on the <see cref="System.IO.Compression">System.IO.Compression</see> framework libraries
    /// being present in the executing environment.
    /// 
    /// This works on UTF8 strings only.
    /// </remarks>
    public static class StringCompressor
    {
        #region Public Methods

        /// <summary>
        /// Compress a supplied string using GZIP compression.
        /// </summary>
        /// <param name="toCompress">The string to compress</param>
        /// <returns>A GZIP compressed byte array representation of the supplied string</returns>
        /// <exception cref="ArgumentException">Thrown if the supplied string is blank</exception>
        public static byte[] Compress(string toCompress)
        {
            // Null and "" are both rejected, with ArgumentException rather than
            // ArgumentNullException.
            if (string.IsNullOrEmpty(toCompress))
            {
                throw new ArgumentException("A non-empty string must be supplied");
            }

            byte[] compressed = null;

            if (!string.IsNullOrEmpty(toCompress))
            {
                byte[] bytes = new UTF8Encoding().GetBytes(toCompress);

                using (MemoryStream mstream = new MemoryStream())
                {
                    // leaveOpen keeps mstream usable after the gzip stream closes.
                    using (GZipStream gzipStream = new GZipStream(mstream, CompressionMode.Compress, true))
                    {
                        gzipStream.Write(bytes, 0, bytes.Length);
                        // Closing writes the last compressed block and the gzip trailer. Reading
                        // mstream before this gives a truncated stream. Header and trailer add 18
                        // bytes, so very short strings come out larger than they went in.
                        gzipStream.Close();
                    }

                    compressed = mstream.ToArray();
                }
            }

            return compressed;
        }

        /// <summary>
        /// Decompress a GZIP compressed byte array to a UTF8 string.
        /// </summary>
        /// <param name="compressed">The compressed data byte array</param>
        /// <returns>The inflated UTF8 string</returns>
        /// <exception cref="ArgumentNullException">Thrown if the supplied byte array is null</exception>
        /// <exception cref="ArgumentException">Thrown if the supplied array is empty - 0 length</exception>
        public static string Decompress(byte[] compressed)
        {
            if (compressed == null)
            {
                throw new ArgumentNullException("compressed");
            }
            else
            {
                if (compressed.Length == 0)
                {
                    throw new ArgumentException("A non-empty compressed array must be supplied");
                }
            }

            string decompressedString = null;

            using (MemoryStream mstreamOut = new MemoryStream())
            {
                using (MemoryStream mstreamIn = new MemoryStream(compressed))
                {
                    // Data that is not gzip throws InvalidDataException during Read.
                    using (GZipStream gzipStream = new GZipStream(mstreamIn, CompressionMode.Decompress))
                    {
                        // Inflates in 4096-byte chunks until Read returns 0 at end of stream.
                        byte[] bytes = new byte[4096];
                        int numBytesRead;

                        //Expand
                        while ((numBytesRead = gzipStream.Read(bytes, 0, bytes.Length)) != 0)
                        {
                            mstreamOut.Write(bytes, 0, numBytesRead);
                        }
                    }
                }
                
                // Rewind so the reader starts at the inflated data, not at its end.
                mstreamOut.Position = 0; 
                
                // StreamReader defaults to UTF-8, matching Compress, and skips a byte order mark
                // if one is present.
                using (StreamReader sr = new StreamReader(mstreamOut))
                {
                    //Read out and return
                    decompressedString = sr.ReadToEnd();
                }
            }

            return decompressedString;
        }

        #endregion Public Methods
    }
}
