/*
 * Severity, written as the second tab-separated field of each error-log line.
 */
namespace Skeleton.Mobile.Framework.Error.Log
{
    public enum ErrorTypes
    {
        Info,
        Error,
        Critical
    }
}
