// Part of the stand-in for the notification web service: a device registered with it.
namespace Skeleton.Mobile.Framework.Stubs
{
    public record RegisteredDevice(string ClientID, string DeviceID, string ID_MobileApplication, string ID_MobilePlatform);
}
