using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when the linked editing session ends.
    /// </summary>
    public class SessionTerminatedEventArgs : EventArgs
    {
    }
}
