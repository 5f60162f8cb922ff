// Stand-in for the notification web service: its four SOAP 1.2 operations, served in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Skeleton.Mobile.Framework.Stubs
{
    public class NotificationService
    {
        private static readonly XNamespace Envelope = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Contract = "http://schemas.datacontract.org/2004/07/Skeleton.Framework";

        private readonly HttpListener listener = new HttpListener();
        private readonly string secret;

        public NotificationService(string secret)
        {
            this.secret = secret;
        }

        public List<StoredMessage> Messages { get; } = new List<StoredMessage>();

        public List<RegisteredDevice> Devices { get; } = new List<RegisteredDevice>();

        public void Start(string url)
        {
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            try
            {
                while (true)
                {
                    Answer(await listener.GetContextAsync());
                }
            }
            catch (Exception) when (!listener.IsListening)
            {
                // Stopped.
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string operation = "?", got = "", answer;
            XElement body;
            try
            {
                XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Envelope + "Body").Elements().Single();
                operation = call.Name.LocalName;
                XElement input = call.Element(call.Name.Namespace + (char.ToLower(operation[0]) + operation.Substring(1) + "Input"));
                got = string.Join("; ", input.Elements().Select(e => e.Name.LocalName + " " + e.Value));
                if (!context.Request.ContentType.Contains("action=\"" + call.Name.NamespaceName + "IApplicationWebservice/" + operation + "\""))
                {
                    throw new InvalidOperationException("Wrong SOAP action");
                }
                byte[] key = HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(operation));
                if (Field(input, "Hash") != Convert.ToBase64String(key))
                {
                    throw new InvalidOperationException("Wrong hash");
                }
                object result = Run(operation, input);
                answer = result?.ToString() ?? "(no result)";
                body = new XElement(call.Name.Namespace + (operation + "Response"),
                    result == null ? null : new XElement(call.Name.Namespace + (operation + "Result"), result));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                answer = "Fault: " + ex.Message;
                body = new XElement(Envelope + "Fault",
                    new XElement(Envelope + "Code", new XElement(Envelope + "Value", "soap:Sender")),
                    new XElement(Envelope + "Reason", new XElement(Envelope + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), ex.Message)));
            }
            Console.WriteLine(operation + " [" + got + "] -> " + answer);
            XElement envelope = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope), new XElement(Envelope + "Body", body));
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            context.Response.Close(Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), false);
        }

        private object Run(string operation, XElement input)
        {
            string client = Field(input, "ClientID"), application = Field(input, "ID_MobileApplication"), device = Field(input, "DeviceID");
            switch (operation)
            {
                case "RegisterClient":
                    string oldDevice = Field(input, "DeviceIDOld");
                    Devices.RemoveAll(d => d.ClientID == client && d.ID_MobileApplication == application && (d.DeviceID == device || d.DeviceID == oldDevice));
                    Devices.Add(new RegisteredDevice(client, device, application, Field(input, "ID_MobilePlatform")));
                    return Devices.Count(d => d.ClientID == client && d.ID_MobileApplication == application);
                case "UnregisterClient":
                    if (Devices.RemoveAll(d => d.ClientID == client && d.ID_MobileApplication == application && d.DeviceID == device) == 0)
                    {
                        throw new InvalidOperationException("Device " + device + " is not registered");
                    }
                    return null;
                case "MobileClientMessageAllMobileClient":
                    int top = (int)input.Element(Contract + "Top"), after = (int)input.Element(Contract + "ID");
                    IEnumerable<StoredMessage> found = Messages
                        .Where(m => m.ClientID == client && m.ID_MobileApplication == application && m.ID > after)
                        .OrderBy(m => m.ID);
                    return JsonSerializer.Serialize((top > 0 ? found.Take(top) : found).Select(m => new { m.ID, m.Message }));
                case "MobileClientMessageConfirm":
                    int id = (int)input.Element(Contract + "ID");
                    StoredMessage message = Messages.Find(m => m.ID == id);
                    if (message != null)
                    {
                        message.Received = true;
                    }
                    return message != null;
                default:
                    throw new InvalidOperationException("Unknown operation " + operation);
            }
        }

        private static string Field(XElement input, string name)
        {
            return input.Element(Contract + name)?.Value;
        }
    }
}
