/*
 * Supplies notification service settings for a URL given at construction, with the XML namespace
 * fixed to the one the SOAP calls use.
 */
using Skeleton.Mobile.Framework.Data.Configuration;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;

namespace Skeleton.Mobile.Framework.Example
{
    public class ExampleConfigurationFactory : AbsConfigurationFactory
    {
        public ExampleConfigurationFactory(string url)
        {
            NotificationServiceConfiguration = new WebServiceConfiguration
            {
                SelectedWebService = new WebServiceEndpoint { URL = url, XmlNamespace = "http://tempuri.org/" }
            };
        }

        /// <summary>
        /// Get-only and set once in the constructor, so every reader shares the same endpoint
        /// object.
        /// </summary>
        public override WebServiceConfiguration NotificationServiceConfiguration { get; }
    }
}
