/*
 * Test settings with the namespace fixed and no URL. The tests' constructor fills in the URL
 * through this shared endpoint object after picking a port.
 */
using Skeleton.Mobile.Framework.Data.Configuration;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Tests
{
    public class TestConfigurationFactory : AbsConfigurationFactory
    {
        public override WebServiceConfiguration NotificationServiceConfiguration { get; } = new WebServiceConfiguration
        {
            SelectedWebService = new WebServiceEndpoint { XmlNamespace = "http://tempuri.org/" }
        };
    }
}
