/*
 * One downloaded notification: its ID and its message text.
 */
namespace Skeleton.Mobile.Framework.Data.Models.Notification
{
    public class JsonNotification
    {
        public int ID { get; set; }

        public string Message { get; set; }
    }
}
