using System;
using System.Globalization;
using System.IO;

// Application Performance Logging
namespace WPFSharedFiles.Performance
{
    /// <summary>
    /// Writes performance log file entries
    /// </summary>
    public class PerformanceLog
    {
        private readonly object _fileLock = new object();
        /// <summary>
        /// The folder name here is the one the log is written under; the constant SubFolderName is
        /// not used in building this path.
        /// </summary>
        private readonly string _logFile = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Logs", PerformanceLog.FileName);

        private const string FileName = "PerformanceLog.log";
        private const string TimestampFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private const string SubFolderName = "Logs";


        /// <summary>
        /// Writes a performance log entry to the log file.
        /// <br/>
        /// Example log file entry in csv format:<br/>
        /// Timestamp, Name, ElapsedMilliseconds, OperationParameter<br/>
        /// 2026-01-21 22:52:43.765,Environment.GetFolderPath,0.00<br/>
        /// </summary>
        /// <param name="name">Name of the performance test/log entry. (e.g. ClipDB_GetFolderNamesByClipFolderId)</param>
        /// <param name="parameter">Parameter for the operation (e.g. for ClipDB_GetFolderNamesByClipFolderId it would be the clipFolderId passed to the method)</param>
        /// <param name="duration">The duration of the operation being tracked</param>
        public void WriteResult(string name, string? parameter, TimeSpan duration)
        {
            // Generate properly formatted record. Timestamp,Name,ElapsedMilliseconds
            var timestamp = DateTime.Now.ToString(TimestampFormat, CultureInfo.InvariantCulture);
            // Invariant culture with F2 keeps the decimal point a dot, so it never collides with
            // the comma separator; for example, 1.5 ms is written as "1.50".
            var ms = duration.TotalMilliseconds.ToString("F2", CultureInfo.InvariantCulture);

            // Both name and parameter are escaped, but a null or empty parameter still leaves the
            // trailing comma, so every row has four columns.
            var line = $"{timestamp},{EscapeCsvField(name)},{ms},{EscapeCsvField(parameter)}{Environment.NewLine}";

            // Thread-safe write
            try
            {
                // The lock serialises writers within this instance only; since PerformanceTracker
                // keeps one shared instance, that covers the whole process.
                lock (_fileLock)
                {
                    // Ensure folder exists
                    var dir = Path.GetDirectoryName(_logFile);
                    // GetDirectoryName can return null or empty for a bare file name;
                    // CreateDirectory would throw on either.
                    if (!string.IsNullOrEmpty(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    // Write header if file doesn't exist or is empty.
                    if (!File.Exists(_logFile) || new FileInfo(_logFile).Length == 0)
                    {
                        // WriteAllText replaces the file, which is harmless here because it only
                        // runs when the file is missing or has zero length.
                        File.WriteAllText(_logFile, $"Timestamp,Name,ElapsedMilliseconds,OperationParameter{Environment.NewLine}");
                    }

                    // Any I/O failure below is swallowed, so a failed timing write never breaks
                    // the operation being timed.
                    File.AppendAllText(_logFile, line);
                }
            }
            catch
            {
                // Swallow exceptions intentionally 
            }
        }

        /// <summary>
        /// Fields are quoted only when they contain a comma, a quote or a newline; null and empty
        /// values pass through unchanged.
        /// </summary>
        private static string? EscapeCsvField(string? field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return field;
            }

            // Only Environment.NewLine is checked, so on Windows a lone carriage return or line
            // feed is not quoted.
            var mustQuote = field.Contains(",") || field.Contains("\"") || field.Contains(Environment.NewLine);
            if (mustQuote)
            {
                // Escape double quotes by doubling them
                return $"\"{field.Replace("\"", "\"\"")}\"";
            }

            return field;
        }
   }
}
