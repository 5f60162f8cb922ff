/*
 * Input for confirming one message by ID. XmlRoot names the element, while Hash and ID are written
 * in the data-contract namespace rather than the root's.
 */
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.SF.Notification.Models
{
    [XmlRoot(ElementName = "mobileClientMessageConfirmInput")]
    public class MobileClientMessageConfirmInput
    {

        [XmlElement(ElementName = "Hash", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string Hash { get; set; }

        [XmlElement(ElementName = "ID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public int ID { get; set; }

    }
}
