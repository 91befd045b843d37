using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.Security.Messages
{
    /// <summary>
    /// Abstraction around Xml messages defining the request token API.
    /// </summary>
    [XmlRoot(ElementName = ROOT_ELEMENT, Namespace = NAMESPACE)]
    public class RequestToken
    {
        #region Public Constants & Readonly Fields

        public const string NAMESPACE = "http://obrotro.com/delivery-services/1-0/auth/requesttoken";
        public const string ROOT_ELEMENT = "requesttoken";

        #endregion Public Constants & Readonly Fields

        #region Public Properties

        /// <summary>
        /// The ID of the relying party the token is for
        /// </summary>
        [XmlElement(ElementName = "serviceid")]
        public string ServiceId { get; set; }

        /// <summary>
        /// The address the token will be presented to
        /// </summary>
        [XmlElement(ElementName = "serviceurl")]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// The lifetime asked for, as TimeSpan text; empty for the relying party's default
        /// </summary>
        [XmlElement(ElementName = "lifetime")]
        public string RequestedLifetime { get; set; }

        /// <summary>
        /// The token template the service requires
        /// </summary>
        [XmlElement(ElementName = "tokentemplate")]
        public string RequestTokenTemplate { get; set; }

        /// <summary>
        /// A request names the service and its address
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(ServiceId) && !string.IsNullOrEmpty(ServiceUrl);
            }
        }

        #endregion Public Properties
    }
}
