using System.Diagnostics;

namespace ObsaDex.Logging
{
    /// <summary>
    /// The process-wide log. The static methods write to <see cref="Instance"/>'s trace source, whose
    /// switch level and listener filter decide what is kept.
    /// </summary>
    public sealed class Log
    {
        private const string _sourceName = "ObsaDex";

        private Log()
        {
            TraceSource = new TraceSource(_sourceName, SourceLevels.Information);
            TraceListener = new DefaultTraceListener();
            TraceSource.Listeners.Clear();
            TraceSource.Listeners.Add(TraceListener);
        }

        public static Log Instance { get; } = new Log();

        public TraceSource TraceSource { get; }

        public TraceListener TraceListener { get; }

        public static void Verbose(string message) => Write(TraceEventType.Verbose, message);

        public static void Info(string message) => Write(TraceEventType.Information, message);

        public static void Warning(string message) => Write(TraceEventType.Warning, message);

        public static void Error(string message) => Write(TraceEventType.Error, message);

        /// <summary>
        /// Logged as an error with the exception's type, message and stack trace.
        /// </summary>
        public static void Exception(System.Exception exception) => Write(TraceEventType.Error, exception?.ToString());

        private static void Write(TraceEventType eventType, string message)
        {
            Instance.TraceSource.TraceEvent(eventType, 0, message ?? string.Empty);
            Instance.TraceSource.Flush();
        }
    }
}
