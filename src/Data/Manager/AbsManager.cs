/*
 * Lets managers report a caught exception. With writeToLog set, an Error record holding the
 * exception's type, message and the subclass name is appended; otherwise nothing happens.
 */
using System;
using System.Threading.Tasks;

using Skeleton.Mobile.Framework.Error.Log;

namespace Skeleton.Mobile.Framework.Data.Manager
{
    public abstract class AbsManager
    {
        protected Task HandleException(Exception exception, bool writeToLog)
        {
            return writeToLog
                ? ErrorLog.Instance.AddRecord(ErrorTypes.Error, exception.GetType().Name + ": " + exception.Message, GetType().Name)
                : Task.CompletedTask;
        }
    }
}
