/*
 * Writes each message as one line to a log file in the temp folder: local time with milliseconds
 * in invariant format, a five-character level, then the text.
 */
using System;
using System.Globalization;
using System.IO;

namespace SyreVan.Logging
{
    /// <summary>
    /// Appends time-stamped lines to Lorladex/Installer.log in the temp folder.
    /// </summary>
    public class DesktopLogger : ILogger
    {
        private readonly object _lock = new object();

        public string LogFile { get; } = Path.Combine(Path.GetTempPath(), "Lorladex", "Installer.log");

        public void Info(string message) => Write("INFO ", message);

        public void Warn(string message) => Write("WARN ", message);

        public void Error(string message) => Write("ERROR", message);

        public void InfoFormat(string format, params object[] args) => Info(string.Format(format, args));

        private void Write(string level, string message)
        {
            // Serializes writes from threads of this process. The file is opened and closed for
            // each line, and its folder is created again if it has gone.
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + $" {level} {message}{Environment.NewLine}");
            }
        }
    }
}
