// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised as packages execute, with the progress of the whole execution.
    /// </summary>
    public class ExecuteProgressEventArgs : EventArgs
    {
        internal ExecuteProgressEventArgs(int overallPercentage)
        {
            OverallPercentage = overallPercentage;
        }

        public int OverallPercentage { get; }
        public bool Cancel { get; set; }
    }
}
