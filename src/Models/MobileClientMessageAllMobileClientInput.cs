/*
 * Request model for the notification download; the root and child element names follow the
 * service's XML schema, and every child element sits in one shared data-contract namespace.
 */
using System;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Notification.Models
{
    [XmlRoot(ElementName = "mobileClientMessageAllMobileClientInput")]
    public class MobileClientMessageAllMobileClientInput
    {

        [XmlElement(ElementName = "ClientID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ClientID { get; set; }

        [XmlElement(ElementName = "Hash", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }

        /// <summary>
        /// Carries the id of the last notification already held; DeviceTokenWebRepository sends 0
        /// when there is none.
        /// </summary>
        [XmlElement(ElementName = "ID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int ID { get; set; }

        /// <summary>
        /// ID_Login and Top are not set by DeviceTokenWebRepository, so they are sent with their
        /// type defaults.
        /// </summary>
        [XmlElement(ElementName = "ID_Login", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public Guid ID_Login { get; set; }

        [XmlElement(ElementName = "ID_MobileApplication", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_MobileApplication { get; set; }

        [XmlElement(ElementName = "ID_MobilePlatform", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ID_MobilePlatform { get; set; }

        [XmlElement(ElementName = "Top", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int Top { get; set; }

    }
}
