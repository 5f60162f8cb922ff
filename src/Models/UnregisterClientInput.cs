/*
 * Request model for UnregisterClient, shaped like RegisterClientInput but without DeviceIDOld and
 * ID_MobilePlatform, so only client, device, hash and application are sent.
 */
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Notification.Models
{
    [XmlRoot(ElementName = "unregisterClientInput")]
    public class UnregisterClientInput
    {

        [XmlElement(ElementName = "ClientID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ClientID { get; set; }

        [XmlElement(ElementName = "DeviceID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string DeviceID { get; set; }

        /// <summary>
        /// Filled with the key the device's authentication returns for the UnregisterClient
        /// operation name.
        /// </summary>
        [XmlElement(ElementName = "Hash", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }

        [XmlElement(ElementName = "ID_MobileApplication", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_MobileApplication { get; set; }

    }
}
