using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// A message the integration wants written to its log, with its verbosity.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(string message, AudiateLoggingVerbosity verbosity)
        {
            Message = message;
            Verbosity = verbosity;
        }

        public string Message { get; }

        public AudiateLoggingVerbosity Verbosity { get; }
    }
}
