// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine looks for the source of a package to cache.
    /// </summary>
    public class CacheAcquireResolvingEventArgs : EventArgs
    {
        internal CacheAcquireResolvingEventArgs()
        {
        }

        public bool Cancel { get; set; }
    }
}
