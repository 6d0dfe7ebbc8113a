// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine has applied the plan.
    /// </summary>
    public class ApplyCompleteEventArgs : EventArgs
    {
        internal ApplyCompleteEventArgs(int status, ApplyRestart restart)
        {
            Status = status;
            Restart = restart;
        }

        public int Status { get; }
        public ApplyRestart Restart { get; }
        public Result Result { get; set; }
    }
}
