// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised as the engine makes progress in any phase.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        internal ProgressEventArgs()
        {
        }

        public Result Result { get; set; }
    }
}
