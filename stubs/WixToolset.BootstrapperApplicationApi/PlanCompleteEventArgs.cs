// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when planning has finished.
    /// </summary>
    public class PlanCompleteEventArgs : EventArgs
    {
        internal PlanCompleteEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
