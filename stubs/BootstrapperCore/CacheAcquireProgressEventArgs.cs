// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised while the engine acquires a package for its cache.
    /// </summary>
    public class CacheAcquireProgressEventArgs : EventArgs
    {
        internal CacheAcquireProgressEventArgs()
        {
        }

        public Result Result { get; set; }
    }
}
