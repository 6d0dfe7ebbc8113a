using System;

namespace InteropDependencies.Logging
{
    /// <summary>
    /// Raised by the engine with an error message to write to the managed log.
    /// </summary>
    public class NativeErrorLoggerEventArgs : EventArgs
    {
        public NativeErrorLoggerEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }
    }
}
