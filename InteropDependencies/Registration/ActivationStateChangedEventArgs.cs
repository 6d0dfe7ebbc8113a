using System;

namespace InteropDependencies.Registration
{
    /// <summary>
    /// Raised by the engine when the licence activation state changes.
    /// </summary>
    public class ActivationStateChangedEventArgs : EventArgs
    {
    }
}
