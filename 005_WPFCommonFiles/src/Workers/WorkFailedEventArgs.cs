using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Workers
{
    /// <summary>
    /// Exclude because this legacy code is not going to be touched at this time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class WorkFailedEventArgs : EventArgs
    {
        /// <summary>
        /// The exception may be null when the dialog failed without capturing one.
        /// </summary>
        public WorkFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
