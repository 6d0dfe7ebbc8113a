// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when planning has finished.
    /// </summary>
    public class PlanCompleteEventArgs : EventArgs
    {
        internal PlanCompleteEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
