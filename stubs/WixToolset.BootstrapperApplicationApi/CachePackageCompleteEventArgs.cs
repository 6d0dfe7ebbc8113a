// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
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
        public BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION Action { get; set; }
    }
}
