using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.Security.Messages
{
    /// <summary>
    /// Abstraction around Xml messages answering a request or refresh token message.
    /// </summary>
    [XmlRoot(ElementName = ROOT_ELEMENT, Namespace = NAMESPACE)]
    public class RequestTokenResponse
    {
        #region Public Constants & Readonly Fields

        public const string NAMESPACE = "http://obrotro.com/delivery-services/1-0/auth/requesttokenresponse";
        public const string ROOT_ELEMENT = "requesttokenresponse";

        #endregion Public Constants & Readonly Fields

        #region Public Properties

        /// <summary>
        /// The serialized token
        /// </summary>
        [XmlElement(ElementName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// The expiry of the token, UTC in round trip format
        /// </summary>
        [XmlElement(ElementName = "expiry")]
        public string Expiry { get; set; }

        [XmlElement(ElementName = "serviceid")]
        public string ServiceId { get; set; }

        [XmlElement(ElementName = "serviceurl")]
        public string ServiceUrl { get; set; }

        [XmlElement(ElementName = "tokentemplate")]
        public string TokenTemplate { get; set; }

        #endregion Public Properties
    }
}
