using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when support asks for a copy of the active session's data.
    /// </summary>
    public class CopyActiveSessionDataForSupportEventArgs : EventArgs
    {
    }
}
