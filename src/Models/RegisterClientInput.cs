/*
 * Request model for RegisterClient, serialised under a root name starting in lowercase with every
 * element in the same data-contract namespace; DeviceTokenWebRepository fills all six properties.
 */
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Notification.Models
{
    [XmlRoot(ElementName = "registerClientInput")]
    public class RegisterClientInput
    {

        [XmlElement(ElementName = "ClientID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ClientID { get; set; }

        [XmlElement(ElementName = "DeviceID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DeviceID { get; set; }

        /// <summary>
        /// Holds the previous token only when the caller supplied one; otherwise it is null.
        /// </summary>
        [XmlElement(ElementName = "DeviceIDOld", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DeviceIDOld { get; set; }

        [XmlElement(ElementName = "Hash", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }

        [XmlElement(ElementName = "ID_MobileApplication", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_MobileApplication { get; set; }

        [XmlElement(ElementName = "ID_MobilePlatform", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_MobilePlatform { get; set; }
        
    }
}
