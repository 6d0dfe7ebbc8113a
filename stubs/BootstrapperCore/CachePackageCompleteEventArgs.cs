// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when a package is in the engine's cache, or failed to get there.
    /// </summary>
    public class CachePackageCompleteEventArgs : EventArgs
    {
        internal CachePackageCompleteEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
        public Result Result { get; set; }
    }
}
