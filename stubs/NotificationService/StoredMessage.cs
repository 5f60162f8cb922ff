// Part of the stand-in for the notification web service: a message it serves.
namespace Skeleton.Mobile.Framework.Stubs
{
    public record StoredMessage(int ID, string ClientID, string ID_MobileApplication, string Message)
    {
        public bool Received { get; set; }
    }
}
