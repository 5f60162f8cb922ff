/*
 * Address and XML namespace of one SOAP web service.
 */
namespace Skeleton.Mobile.Framework.Data.WebRepositories.WebService
{
    public class WebServiceEndpoint
    {
        public string URL { get; set; }

        public string XmlNamespace { get; set; }
    }
}
