using System;

namespace WPFRecorderInteropTypes
{
    /// <summary>
    ///     INative Handle interface
    /// </summary>
    public interface INativeHandle : IDisposable
    {
        /// <summary>
        ///     Gets the handle.
        /// </summary>
        /// <value>
        ///     The handle.
        /// </value>
        IntPtr Handle { get; }
    }
}
