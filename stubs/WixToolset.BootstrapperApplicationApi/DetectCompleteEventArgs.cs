// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when detection has finished.
    /// </summary>
    public class DetectCompleteEventArgs : EventArgs
    {
        internal DetectCompleteEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
