using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using Skeleton.Mobile.Framework.Data.SF.Notification;
using Skeleton.Mobile.Framework.Error.Log;
using Skeleton.Mobile.Framework.Stubs;
using Xunit;

namespace Skeleton.Mobile.Framework.Tests
{
    public class SkeletonDeviceTokenManagerTests : IDisposable
    {
        private readonly NotificationService service = new NotificationService("s3cret");
        private readonly TestConfigurationFactory factory = new TestConfigurationFactory();
        private readonly SkeletonDeviceTokenManager manager;
        private readonly string logFile = Path.GetTempFileName();

        public SkeletonDeviceTokenManagerTests()
        {
            // Port 0 makes the system pick a free port; it is read and then released so that the
            // service can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            factory.NotificationServiceConfiguration.SelectedWebService.URL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            service.Start(factory.NotificationServiceConfiguration.SelectedWebService.URL);
            // A fresh temp file, so LogTypes sees only this test's records.
            ErrorLog.Instance.FilePath = logFile;
            // Must equal the service's secret, or every hash check fails.
            Device.Device.Instance.Authentication.Secret = "s3cret";
            manager = new SkeletonDeviceTokenManager(factory);
        }

        public void Dispose()
        {
            service.Stop();
            File.Delete(logFile);
        }

        private string[] LogTypes()
        {
            // Takes the second tab-separated field of each line, which is the ErrorTypes name.
            return File.ReadAllLines(logFile).Select(line => line.Split('\t')[1]).ToArray();
        }

        [Fact]
        public async Task SubscribeDevice_RegistersTheDevice_AndReplacesTheOldToken()
        {
            await manager.SubscribeDevice("app1", "ios", "alice", "tok1", CancellationToken.None);
            Assert.Equal(new RegisteredDevice("alice", "tok1", "app1", "ios"), Assert.Single(service.Devices));

            // Passing the old token makes the service drop tok1 before adding tok2, leaving one
            // device.
            await manager.SubscribeDevice("app1", "ios", "alice", "tok2", CancellationToken.None, "tok1");
            Assert.Equal("tok2", Assert.Single(service.Devices).DeviceID);
        }

        [Fact]
        public async Task UnsubscribeDevice_RemovesTheDevice()
        {
            await manager.SubscribeDevice("app1", "ios", "alice", "tok1", CancellationToken.None);

            Assert.True(await manager.UnsubscribeDevice("alice", "tok1", "app1", CancellationToken.None));
            Assert.Empty(service.Devices);
        }

        [Fact]
        public async Task DownloadJsonNotifications_GivesTheClientsMessagesAfterTheLastId()
        {
            // IDs are out of order and mixed across clients and apps. Only alice's app1 messages
            // count, sorted by ID.
            service.Messages.AddRange(new[]
            {
                new StoredMessage(5, "alice", "app1", "five"), new StoredMessage(1, "alice", "app1", "one"),
                new StoredMessage(2, "bob", "app1", "two"), new StoredMessage(3, "alice", "app2", "three"),
                new StoredMessage(4, "alice", "app1", "four")
            });

            // Last ID 1 excludes message 1. Message 2 is bob's and 3 belongs to app2, so 4 and 5
            // remain.
            var notifications = await manager.DownloadJsonNotifications("app1", "ios", "alice", 1);

            Assert.Equal(new[] { "4 four", "5 five" }, notifications.Select(n => n.ID + " " + n.Message));
        }

        [Fact]
        public async Task ConfirmNotificationReceived_IsTrueForAnExistingMessage_FalseForAMissingOne()
        {
            service.Messages.Add(new StoredMessage(7, "alice", "app1", "seven"));

            Assert.True(await manager.ConfirmNotificationReceived(7));
            Assert.True(service.Messages[0].Received);
            // There is no message 8, so the service answers false rather than a fault.
            Assert.False(await manager.ConfirmNotificationReceived(8));
        }

        [Fact]
        public async Task EmptyToken_IsLoggedAsCritical_AndNothingIsSent()
        {
            // The test expects an empty token here and a null one below each to add one Critical
            // record and to register nothing.
            await manager.SubscribeDevice("app1", "ios", "alice", "", CancellationToken.None);

            Assert.False(await manager.UnsubscribeDevice("alice", null, "app1", CancellationToken.None));
            Assert.Equal(new[] { "Critical", "Critical" }, LogTypes());
            Assert.Empty(service.Devices);
        }

        [Fact]
        public async Task ServiceFault_IsLoggedAsError_AfterTheInfoRecord_AndGivesFailureValues()
        {
            service.Messages.Add(new StoredMessage(7, "alice", "app1", "seven"));
            // A wrong secret makes every hash mismatch, so the service faults each call.
            Device.Device.Instance.Authentication.Secret = "wrong";

            await manager.SubscribeDevice("app1", "ios", "alice", "tok1", CancellationToken.None);

            Assert.False(await manager.UnsubscribeDevice("alice", "tok1", "app1", CancellationToken.None));
            Assert.Null(await manager.DownloadJsonNotifications("app1", "ios", "alice", null));
            Assert.False(await manager.ConfirmNotificationReceived(7));
            // Every call faults and adds an Error, and two Info records are expected just ahead of
            // the first two Errors.
            Assert.Equal(new[] { "Info", "Error", "Info", "Error", "Error", "Error" }, LogTypes());
            Assert.Empty(service.Devices);
        }
    }
}
