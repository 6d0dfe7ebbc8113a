// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine has applied the plan.
    /// </summary>
    public class ApplyCompleteEventArgs : EventArgs
    {
        internal ApplyCompleteEventArgs(int status, ApplyRestart restart)
        {
            Status = status;
            Restart = restart;
        }

        public int Status { get; }
        public ApplyRestart Restart { get; }
    }
}
