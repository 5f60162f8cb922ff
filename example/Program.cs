// The library's caller: URL SECRET, then subscribe APP PLATFORM USER TOKEN [OLD_TOKEN],
// unsubscribe USER TOKEN APP, download APP PLATFORM CLIENT [LAST_ID] or confirm ID.
using System;
using System.Threading;

using Skeleton.Mobile.Framework.Data.SF.Notification;
using Skeleton.Mobile.Framework.Example;

Skeleton.Mobile.Framework.Device.Device.Instance.Authentication.Secret = args[1];
SkeletonDeviceTokenManager manager = new SkeletonDeviceTokenManager(new ExampleConfigurationFactory(args[0]));
switch (args[2])
{
    case "subscribe":
        await manager.SubscribeDevice(args[3], args[4], args[5], args[6], CancellationToken.None, args.Length > 7 ? args[7] : null);
        break;
    case "unsubscribe":
        Console.WriteLine(await manager.UnsubscribeDevice(args[3], args[4], args[5], CancellationToken.None));
        break;
    case "download":
        var notifications = await manager.DownloadJsonNotifications(args[3], args[4], args[5], args.Length > 6 ? int.Parse(args[6]) : null);
        Console.WriteLine(notifications == null ? "null" : string.Join(Environment.NewLine, notifications.ConvertAll(n => n.ID + " " + n.Message)));
        break;
    case "confirm":
        Console.WriteLine(await manager.ConfirmNotificationReceived(int.Parse(args[3])));
        break;
}
