using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Skeleton.Mobile.Framework.Error.Log
{
    /// <summary>
    /// Appends one line per record (UTC time, type, source, message) to a text file.
    /// </summary>
    public class ErrorLog
    {
        public static ErrorLog Instance { get; } = new ErrorLog();

        // Records may be added from several calls at once; their appends are taken one at a time.
        private readonly SemaphoreSlim appendLock = new SemaphoreSlim(1, 1);

        public string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "error.log");

        public async Task AddRecord(ErrorTypes type, string message, string source = null)
        {
            string line = DateTime.UtcNow.ToString("o") + "\t" + type + "\t" + source + "\t" + message;
            await appendLock.WaitAsync();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
                using (StreamWriter writer = File.AppendText(FilePath))
                {
                    await writer.WriteLineAsync(line);
                }
            }
            finally
            {
                appendLock.Release();
            }
        }
    }
}
