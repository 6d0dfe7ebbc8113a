using System;

namespace InteropDependencies.Logging
{
    /// <summary>
    /// Gate through which the engine hands its errors to the managed log.
    /// </summary>
    public interface IErrorLoggerGate
    {
        event EventHandler<NativeErrorLoggerEventArgs> LogNativeError;
    }
}
