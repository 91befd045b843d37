/*
 * Defines two XML messages, a request naming a token to destroy and a response carrying a status,
 * each read from and written to a stream with XmlSerializer. Each class is an XML root in its own
 * namespace with one required string element whose setter refuses null or empty values. Read
 * deserialises, then checks the required value and turns a missing value or any XmlSerializer
 * failure into the class's own exception type; Write refuses to serialise while the value is still
 * empty.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Obrotro.DeliveryServices.Security.Messages.Exceptions;


namespace Obrotro.DeliveryServices.Security.Messages
{
    /// <summary>
    /// Abstraction around Xml messages defining the destroy token API.
    /// </summary>
    [XmlRoot(ElementName = ROOT_ELEMENT, Namespace = NAMESPACE)]
    public class DestroyToken
    {
        #region Public Constants & Readonly Fields

        /// <summary>
        /// These names fix the wire format through the XmlRoot and XmlElement attributes, so
        /// changing any of them stops messages written with the old names from being read.
        /// </summary>
        public const string NAMESPACE = "http://obrotro.com/delivery-services/1-0/auth/destroytoken";
        public const string ROOT_ELEMENT = "destroytoken";
        public const string TOKEN_ELEMENT = "token";

        /// <summary>
        /// Vendor-specific +xml media type string for this message; the class itself does not use
        /// it.
        /// </summary>
        public const string MIME_TYPE = "application/vnd.obrotro.destroytoken+xml";

        /// <summary>
        /// Public and mutable, so changing it alters the encoding used by every later Write.
        /// </summary>
        public static Encoding Encoding = System.Text.Encoding.UTF8;

        #endregion Public Constants & Readonly Fields

        #region Private Fields

        /// <summary>
        /// Starts empty rather than null, so a message whose XML has no token element deserialises
        /// with an empty token that Read then rejects.
        /// </summary>
        private string token = string.Empty;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The token which needs terminated
        /// </summary>
        [XmlElement(ElementName = TOKEN_ELEMENT, IsNullable = false)]
        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                // XmlSerializer calls this setter during Deserialize, so an empty token element
                // throws here; the serializer wraps that in InvalidOperationException, which Read
                // turns into DestroyTokenException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", TOKEN_ELEMENT);
                }

                token = value;
            }
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public DestroyToken()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Reads a destroy token message.
        /// </summary>
        /// <param name="stream">Source stream for the read operation</param>
        /// <returns>The DestroyToken</returns>
        public static DestroyToken Read(Stream stream)
        {
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(DestroyToken), NAMESPACE);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // A null resolver stops the reader from fetching external DTDs or entities
                // referenced by the input.
                reader.XmlResolver = null;

                DestroyToken t = s.Deserialize(reader) as DestroyToken;
                // Catches a root that deserialised without any token element, leaving the initial
                // empty string.
                if ((t == null) || string.IsNullOrEmpty(t.Token))
                {
                    throw new DestroyTokenException();
                }

                return t;
            }
            catch (System.InvalidOperationException Ex)
            {
                // Only InvalidOperationException is translated, which is how XmlSerializer reports
                // malformed XML, an unexpected root or namespace and exceptions thrown by setters;
                // other exceptions propagate unchanged.
                throw new DestroyTokenException("XmlReadError", Ex);
            }
        }

        /// <summary>
        /// Writes this destroy token message.
        /// </summary>
        /// <param name="stream">Destination stream for the write operation</param>
        public void Write(Stream stream)
        {
            // Stops a new instance whose Token was never set from being serialised as an empty
            // message.
            if (string.IsNullOrEmpty(token))
            {
                throw new DestroyTokenException();
            }

            XmlSerializer s = new XmlSerializer(typeof(DestroyToken), NAMESPACE);
            // The shared static Encoding decides the bytes written to the stream.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding);
            s.Serialize(writer, this);
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Provide a way to read and write destroy token response messages.
    /// </summary>
    [XmlRoot(ElementName = ROOT_ELEMENT, Namespace = NAMESPACE)]
    public class DestroyTokenResponse
    {
        #region Public Constants & Readonly Fields

        /// <summary>
        /// Same pattern as DestroyToken with its own namespace and a status element; the example at
        /// the end of the file shows a typical response.
        /// </summary>
        public const string NAMESPACE = "http://obrotro.com/delivery-services/1-0/auth/destroytokenresponse";
        public const string ROOT_ELEMENT = "destroytokenresponse";
        public const string STATUS_ELEMENT = "status";

        public const string MIME_TYPE = "application/vnd.obrotro.destroytokenresponse+xml";

        public static Encoding Encoding = System.Text.Encoding.UTF8;

        #endregion Public Constants & Readonly Fields

        #region Private Fields

        /// <summary>
        /// Starts empty, so a response without a status element is rejected by Read and refused by
        /// Write.
        /// </summary>
        private string status = string.Empty;

        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// The status response
        /// </summary>
        [XmlElement(ElementName = STATUS_ELEMENT, IsNullable = false)]
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                // As with Token, an empty status element in incoming XML throws here during
                // Deserialize and reaches Read as InvalidOperationException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", STATUS_ELEMENT);
                }

                status = value;
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public DestroyTokenResponse()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Reads a destroy token response message.
        /// </summary>
        /// <param name="stream">Source stream for the read operation</param>
        /// <returns>The DestroyTokenResponse</returns>
        public static DestroyTokenResponse Read(Stream stream)
        {
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(DestroyTokenResponse), NAMESPACE);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;

                DestroyTokenResponse t = s.Deserialize(reader) as DestroyTokenResponse;
                // A null result or missing status raises DestroyTokenResponseException with no
                // inner exception.
                if ((t == null) || string.IsNullOrEmpty(t.Status))
                {
                    throw new DestroyTokenResponseException();
                }

                return t;
            }
            catch (System.InvalidOperationException Ex)
            {
                // Malformed or unexpected XML arrives as InvalidOperationException and is rethrown
                // with it as the inner exception.
                throw new DestroyTokenResponseException("XmlReadError", Ex);
            }
        }

        /// <summary>
        /// Writes this destroy token response message.
        /// </summary>
        /// <param name="stream">Destination stream for the write operation</param>
        public void Write(Stream stream)
        {
            if (string.IsNullOrEmpty(status))
            {
                throw new DestroyTokenResponseException();
            }

            XmlSerializer s = new XmlSerializer(typeof(DestroyTokenResponse), NAMESPACE);
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding);
            s.Serialize(writer, this);
        }

        #endregion Public Methods
    }

    /*
    Corresponding example responses are:

    <?xml version="1.0"?>
    <destroytokenresponse xmlns="http://obrotro.com/delivery-services/1-0/auth/destroytokenresponse">             
     <status>SUCCESSFUL</status>
    </destroytokenresponse>
    */
}
