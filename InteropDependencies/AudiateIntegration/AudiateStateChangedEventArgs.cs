using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when link metadata is added to or removed from a media.
    /// </summary>
    public class AudiateStateChangedEventArgs : EventArgs
    {
    }
}
