using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.Security.Messages
{
    /// <summary>
    /// Abstraction around Xml messages defining the refresh token API.
    /// </summary>
    [XmlRoot(ElementName = ROOT_ELEMENT, Namespace = NAMESPACE)]
    public class RefreshToken
    {
        #region Public Constants & Readonly Fields

        public const string NAMESPACE = "http://obrotro.com/delivery-services/1-0/auth/refreshtoken";
        public const string ROOT_ELEMENT = "refreshtoken";

        #endregion Public Constants & Readonly Fields

        #region Public Properties

        /// <summary>
        /// The token to refresh
        /// </summary>
        [XmlElement(ElementName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// The lifetime asked for, as TimeSpan text; empty for the relying party's default
        /// </summary>
        [XmlElement(ElementName = "lifetime")]
        public string RequestedLifetime { get; set; }

        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(Token);
            }
        }

        #endregion Public Properties
    }
}
