// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine starts acquiring a package for its cache.
    /// </summary>
    public class CacheAcquireBeginEventArgs : EventArgs
    {
        internal CacheAcquireBeginEventArgs(string packageOrContainerId, CacheOperation operation)
        {
            PackageOrContainerId = packageOrContainerId;
            Operation = operation;
        }

        public string PackageOrContainerId { get; }
        public CacheOperation Operation { get; }
        public Result Result { get; set; }
    }
}
