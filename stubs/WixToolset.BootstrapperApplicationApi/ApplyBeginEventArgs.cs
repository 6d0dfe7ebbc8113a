// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine starts applying the plan.
    /// </summary>
    public class ApplyBeginEventArgs : EventArgs
    {
        internal ApplyBeginEventArgs()
        {
        }

        public bool Cancel { get; set; }
    }
}
