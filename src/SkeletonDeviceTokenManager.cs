/*
 * Guards and handles errors for the notification web calls that DeviceTokenWebRepository makes.
 * The constructor keeps the notification service configuration from the factory, and each public
 * method creates a new repository from the currently selected web service and calls the matching
 * repository method. On any exception, it hands the error to HandleException and returns a
 * fallback value instead of rethrowing. Register and unregister first require a non-empty device
 * token and log a Critical record when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Skeleton.Mobile.Framework.Data.Configuration;
using Skeleton.Mobile.Framework.Data.Manager;
using Skeleton.Mobile.Framework.Data.Models.Notification;
using Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository;
using Skeleton.Mobile.Framework.Data.WebRepositories.WebService;
using Skeleton.Mobile.Framework.Error.Log;

namespace Skeleton.Mobile.Framework.Data.SF.Notification
{
    public class SkeletonDeviceTokenManager : AbsManager
    {
        /// <summary>
        /// SelectedWebService is read from this object on every call, not at construction.
        /// </summary>
        private WebServiceConfiguration webServiceConfiguration;

        public SkeletonDeviceTokenManager(AbsConfigurationFactory factory)
        {
            webServiceConfiguration = factory.NotificationServiceConfiguration;
        }

        public async Task SubscribeDevice(string applicationId, string platformId, string userId, string tokenId, CancellationToken cancellationToken, string oldTokenId = null)
        {
            // Null and empty tokens are both rejected before any network call; the method then
            // completes without throwing, and only the Critical log record shows that nothing was
            // sent.
            if (!string.IsNullOrEmpty(tokenId))
            {
                DeviceTokenWebRepository webRepository = this.GetDeviceTokenWebRepository();
                try
                {
                    await webRepository.SubscribeDevice(applicationId, platformId, userId, tokenId, cancellationToken, oldTokenId);
                }
                catch (Exception ex)
                {
                    // Any failure, including cancellation through cancellationToken, is caught
                    // here and not rethrown, so the caller's await completes normally.
                    await HandleException(ex, true);
                }
            } else
            {
                await ErrorLog.Instance.AddRecord(Error.Log.ErrorTypes.Critical, "Device token is null - Device wasn't registred");
            }
        }

        /// <summary>
        /// Returns true only when the service call completed without an exception, and false for a
        /// missing token or any caught failure.
        /// </summary>
        public async Task<bool> UnsubscribeDevice(string userId, string tokenId, string applicationId, CancellationToken cancellationToken)
        {
            if (!string.IsNullOrEmpty(tokenId))
            {
                DeviceTokenWebRepository webRepository = this.GetDeviceTokenWebRepository();
                try
                {
                    await webRepository.UnsubscribeDevice(userId, tokenId, applicationId, cancellationToken);

                    return true;
                }
                catch (Exception ex)
                {
                    await HandleException(ex, true);

                    return false;
                }
            } else
            {
                await ErrorLog.Instance.AddRecord(Error.Log.ErrorTypes.Critical, "Device token is null - Device wasn't unregistred");
            }

            // Reached only by the missing-token branch, since both paths inside the try return
            // earlier.
            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, when the call or the JSON parsing fails, so callers
        /// must check for null.
        /// </summary>
        public async Task<List<JsonNotification>> DownloadJsonNotifications(string applicationId, string platformId, string clientId, int? lastNotificationId)
        {
            DeviceTokenWebRepository webRepository = this.GetDeviceTokenWebRepository();
            try
            {
                return await webRepository.DownloadJsonNotifications(applicationId, platformId, clientId, lastNotificationId);
            }
            catch (Exception ex)
            {
                await HandleException(ex, true);

                return null;
            }
        }

        /// <summary>
        /// A false result means either that the service answered false or that the call threw; the
        /// caller receives the same value for both.
        /// </summary>
        public async Task<bool> ConfirmNotificationReceived(int notificationId)
        {
            DeviceTokenWebRepository webRepository = this.GetDeviceTokenWebRepository();
            try
            {
                return await webRepository.ConfirmNotificationReceived(notificationId);
            }
            catch (Exception ex)
            {
                await HandleException(ex, true);

                return false;
            }
        }

        /// <summary>
        /// Builds a new repository on each call from the URL and XML namespace of the selected web
        /// service; nothing is cached between calls.
        /// </summary>
        private DeviceTokenWebRepository GetDeviceTokenWebRepository()
        {
            return new DeviceTokenWebRepository(webServiceConfiguration.SelectedWebService.URL,
                        webServiceConfiguration.SelectedWebService.XmlNamespace);
        }
    }
}
