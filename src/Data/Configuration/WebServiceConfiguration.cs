/*
 * Wraps the endpoint chosen for a web service, such as the notification service.
 */
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Data.Configuration
{
    public class WebServiceConfiguration
    {
        public WebServiceEndpoint SelectedWebService { get; set; }
    }
}
