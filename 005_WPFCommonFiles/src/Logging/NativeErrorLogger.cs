/*
 * Forwards error messages raised on the native side, delivered through the error-logger gate, into
 * the managed error logger. The subscription is made in the constructor, so creating an instance
 * is enough to start forwarding. Each event's ErrorMessage is passed on unchanged.
 */
using InteropDependencies.Logging;
using System;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Logging
{
    public class NativeErrorLogger
    {
        private readonly IErrorLoggerGate _errorLoggerGate;
        private readonly IErrorLogger _errorLogger;

        public NativeErrorLogger(IErrorLoggerGate errorLoggerGate, IErrorLogger errorLogger)
        {
            _errorLoggerGate = errorLoggerGate ?? throw new ArgumentNullException(nameof(errorLoggerGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

            _errorLoggerGate.LogNativeError += LogNativeError;
        }

        private void LogNativeError(object sender, NativeErrorLoggerEventArgs e)
        {
            _errorLogger.LogError(e.ErrorMessage);
        }
    }
}
