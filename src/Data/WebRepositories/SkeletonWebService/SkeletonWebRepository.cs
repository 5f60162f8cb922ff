/*
 * Base for repositories of the service. It keeps the endpoint URL and XML namespace given to its
 * constructor, readable but fixed afterwards.
 */
namespace Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService
{
    public abstract class SkeletonWebRepository
    {
        protected SkeletonWebRepository(string webServiceURL, string xmlNamespace)
        {
            WebServiceURL = webServiceURL;
            XmlNamespace = xmlNamespace;
        }

        public string WebServiceURL { get; }

        public string XmlNamespace { get; }
    }
}
