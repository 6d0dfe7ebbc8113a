// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine starts applying the plan.
    /// </summary>
    public class ApplyBeginEventArgs : EventArgs
    {
        internal ApplyBeginEventArgs()
        {
        }

        public Result Result { get; set; }
    }
}
