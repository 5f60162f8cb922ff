/*
 * Posts one SOAP 1.2 call and converts its reply to a single value. The input object is
 * XML-serialized in the target namespace and nested under an element named after the method in the
 * envelope body. The action parameter joins namespace, root name and method. A non-success status
 * throws HttpRequestException; on success the first <method>Result element, if any, is converted
 * to T.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository
{
    /// <summary>
    /// Sends one SOAP request per call over an HttpClient of its own.
    /// </summary>
    public class SoapManager
    {
        public enum SoapVersion
        {
            Version12
        }

        private static readonly XNamespace Envelope = "http://www.w3.org/2003/05/soap-envelope";

        private readonly string url;
        private readonly XNamespace xmlNamespace;
        private readonly string rootName;

        /// <summary>
        /// Version is not stored; every request uses the SOAP 1.2 envelope namespace and content
        /// type.
        /// </summary>
        public SoapManager(string URL, string Namespace, SoapVersion Version, string RootName)
        {
            url = URL;
            xmlNamespace = Namespace;
            rootName = RootName;
        }

        public async Task<T> SendRequest<T>(string method, object input, CancellationToken cancellationToken)
        {
            XDocument payload = new XDocument();
            using (XmlWriter writer = payload.CreateWriter())
            {
                new XmlSerializer(input.GetType(), xmlNamespace.NamespaceName).Serialize(writer, input);
            }
            XElement envelope = new XElement(Envelope + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Envelope.NamespaceName),
                new XElement(Envelope + "Body", new XElement(xmlNamespace + method, payload.Root)));

            StringContent content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "application/soap+xml");
            content.Headers.ContentType.Parameters.Add(
                new NameValueHeaderValue("action", "\"" + xmlNamespace.NamespaceName + rootName + "/" + method + "\""));

            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.PostAsync(url, content, cancellationToken))
            {
                string reply = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    // Only a 500 reply is searched for a fault Reason, whose text becomes the
                    // message; other failures read as code and phrase, e.g. "404 Not Found".
                    XElement reason = response.StatusCode == System.Net.HttpStatusCode.InternalServerError
                        ? XDocument.Parse(reply).Descendants(Envelope + "Reason").FirstOrDefault()
                        : null;
                    throw new HttpRequestException(reason != null ? reason.Value : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
                XElement result = XDocument.Parse(reply).Descendants(xmlNamespace + (method + "Result")).FirstOrDefault();
                // With no Result element, as for a void operation, the method returns default(T),
                // e.g. false for bool. Otherwise the text is converted with invariant culture, so
                // "true" becomes true and "3" becomes 3.
                return result == null ? default(T) : (T)Convert.ChangeType(result.Value, typeof(T), CultureInfo.InvariantCulture);
            }
        }
    }
}
