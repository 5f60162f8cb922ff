/*
 * Maps an XML element named MobileClientMessageAllMobileClientResult to an object carrying one
 * ClientID string, in the same data-contract namespace as the request models.
 */
using System.Xml.Serialization;

using Skeleton.Mobile.Framework.Data.Models.Notification;

namespace Skeleton.Mobile.Framework.Data.SF.Notification.Models
{
    [XmlRoot(ElementName = "MobileClientMessageAllMobileClientResult")]
    public class ArrayOfMobileClientMessageAllMobileClientOutput
    {

        [XmlElement(ElementName = "ClientID", Namespace = "http://schemas.datacontract.org/2004/07/Skeleton.Framework")]
        public string ClientID { get; set; }

    }
}
