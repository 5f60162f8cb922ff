/*
 * Wraps four operations of a SOAP 1.2 notification web service: registering a device token,
 * unregistering it, fetching pending notifications and confirming receipt of one. Each method
 * builds its own SoapManager from the endpoint URL and XML namespace handed to the constructor,
 * fills a request model, and attaches a Hash taken from the device's authentication for that
 * operation's name. Register and unregister write an Info log record before sending. The download
 * step turns the JSON string returned by the service into notification objects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Skeleton.Mobile.Framework.Data.Models.Notification;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.SkeletonWebService;
using Skeleton.Mobile.Framework.Data.SF.Notification.Models;
using Skeleton.Mobile.Framework.Error.Log;
using Skeleton.Mobile.Framework.Device;

namespace Skeleton.Mobile.Framework.Data.SF.Notification
{
    /// <summary>
    /// Adds no fields of its own; WebServiceURL and XmlNamespace, read by every method, come from
    /// the base class, so a fresh instance per call carries everything a request needs.
    /// </summary>
    class DeviceTokenWebRepository : SkeletonWebRepository
    {
        public DeviceTokenWebRepository(string webServiceURL, string xmlNamespace)
            : base(webServiceURL, xmlNamespace)
        {

        }

        /// <summary>
        /// oldTokenId is optional; when given, it travels as DeviceIDOld next to the new token in
        /// the same RegisterClient request, and cancellationToken reaches only SendRequest, not the
        /// logging.
        /// </summary>
        public async Task SubscribeDevice(string applicationId, string platformId, string userId, string tokenId, CancellationToken cancellationToken, string oldTokenId = null)
        {
            SoapManager manager = new SoapManager(
                            URL: WebServiceURL,
                            Namespace: XmlNamespace,
                            Version: SoapManager.SoapVersion.Version12,
                            RootName: "IApplicationWebservice"
                        );
            // String concatenation turns a null value into nothing, so with no old token the
            // record reads "DeviceIDOld ; AppId ..." rather than failing.
            string infoLog = "ClientID " + userId
                    + "; DeviceID " + tokenId
                    + "; DeviceIDOld " + oldTokenId
                    + "; AppId " + applicationId
                    + "; PlatformId " + platformId
                    + "; UserId " + userId;

            // Awaited before the request, so the record is written even when the service call
            // later fails or is cancelled.
            await ErrorLog.Instance.AddRecord(Error.Log.ErrorTypes.Info, infoLog,
                        "DeviceTokenWebRepository - SubscribeDevice called");

            // The int answer of RegisterClient is awaited but discarded, so a failure reaches the
            // caller only as an exception.
            await manager.SendRequest<int>(
                                        "RegisterClient",
                                        new RegisterClientInput()
                                        {
                                            ClientID = userId,                                           
                                            DeviceID = tokenId,
                                            DeviceIDOld = oldTokenId,
                                            ID_MobileApplication = applicationId,
                                            ID_MobilePlatform = platformId,
                                            Hash = Device.Device.Instance.Authentication.GetKey("RegisterClient")
                                        },
                                        cancellationToken
                );
        }

        /// <summary>
        /// Unlike SubscribeDevice, this sends no platform id and no old token.
        /// </summary>
        public async Task UnsubscribeDevice(string userId, string tokenId, string applicationId, CancellationToken cancellationToken)
        {
            SoapManager manager = new SoapManager(
                            URL: WebServiceURL,
                            Namespace: XmlNamespace,
                            Version: SoapManager.SoapVersion.Version12,
                            RootName: "IApplicationWebservice"
                        );
            string infoLog = "ClientID " + userId
                    + "; DeviceID " + tokenId
                    + "; UserId " + userId;
            await ErrorLog.Instance.AddRecord(Error.Log.ErrorTypes.Info, infoLog,
                         "DeviceTokenWebRepository - UnsubscribeDevice called");

            // The awaited result is not used; the Hash is the key returned for the
            // UnregisterClient operation name.
            await manager.SendRequest<UnregisterClientInput>(
                                        "UnregisterClient",
                                        new UnregisterClientInput()
                                        {
                                            ClientID = userId,
                                            DeviceID = tokenId,
                                            Hash = Device.Device.Instance.Authentication.GetKey("UnregisterClient"),
                                            ID_MobileApplication = applicationId
                                        },
                                        cancellationToken
                );
        }

        /// <summary>
        /// A null lastNotificationId is sent as ID 0, while a value such as 57 is sent unchanged;
        /// the call cannot be cancelled because CancellationToken.None is passed.
        /// </summary>
        public async Task<List<JsonNotification>> DownloadJsonNotifications(string applicationId, string platformId, string clientId, int? lastNotificationId)
        {
            SoapManager manager = new SoapManager(
                            URL: WebServiceURL,
                            Namespace: XmlNamespace,
                            Version: SoapManager.SoapVersion.Version12,
                            RootName: "IApplicationWebservice"
                        );
            // The service answers with the notifications as one JSON string.
            string json = await manager.SendRequest<string>(
                                        "MobileClientMessageAllMobileClient",
                                        new MobileClientMessageAllMobileClientInput()
                                        {
                                            ClientID = clientId,
                                            Hash = Device.Device.Instance.Authentication.GetKey("MobileClientMessageAllMobileClient"),
                                            ID = lastNotificationId ?? 0,
                                            ID_MobileApplication = applicationId,
                                            ID_MobilePlatform = platformId
                                        },
                                        CancellationToken.None
                );

            // Deserialises the whole answer into a list of JsonNotification; malformed JSON throws
            // out of this method to the caller.
            return JsonConvert.DeserializeObject<List<JsonNotification>>(json);
        }

        /// <summary>
        /// Sends only the notification id and the operation Hash, with no client or application id,
        /// and returns the service's boolean answer unchanged; like the download, it cannot be
        /// cancelled.
        /// </summary>
        public async Task<bool> ConfirmNotificationReceived(int notificationId)
        {
            SoapManager manager = new SoapManager(
                            URL: WebServiceURL,
                            Namespace: XmlNamespace,
                            Version: SoapManager.SoapVersion.Version12,
                            RootName: "IApplicationWebservice"
                        );

            return await manager.SendRequest<bool>(
                                        "MobileClientMessageConfirm",
                                        new MobileClientMessageConfirmInput()
                                        {
                                            Hash = Device.Device.Instance.Authentication.GetKey("MobileClientMessageConfirm"),
                                            ID = notificationId
                                        },
                                        CancellationToken.None
                );
        }
    }
}
