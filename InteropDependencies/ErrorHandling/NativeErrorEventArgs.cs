using System;

namespace InteropDependencies.ErrorHandling
{
    /// <summary>
    /// Raised by the engine when a problem is met in native code.
    /// </summary>
    public class NativeErrorEventArgs : EventArgs
    {
        public NativeErrorData ErrorData { get; set; }
    }
}
