// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine has acquired a package for its cache, or failed to.
    /// </summary>
    public class CacheAcquireCompleteEventArgs : EventArgs
    {
        internal CacheAcquireCompleteEventArgs(string packageOrContainerId, int status)
        {
            PackageOrContainerId = packageOrContainerId;
            Status = status;
        }

        public string PackageOrContainerId { get; }
        public int Status { get; }
        public Result Result { get; set; }
    }
}
