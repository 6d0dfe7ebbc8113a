// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised as the engine makes progress in any phase.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        internal ProgressEventArgs()
        {
        }

        public bool Cancel { get; set; }
    }
}
