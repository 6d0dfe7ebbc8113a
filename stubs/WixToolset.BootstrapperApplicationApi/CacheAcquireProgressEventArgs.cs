// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised while the engine acquires a package for its cache.
    /// </summary>
    public class CacheAcquireProgressEventArgs : EventArgs
    {
        internal CacheAcquireProgressEventArgs()
        {
        }

        public bool Cancel { get; set; }
    }
}
