// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine shuts the application down; Action can ask for a restart.
    /// </summary>
    public class ShutdownEventArgs : EventArgs
    {
        internal ShutdownEventArgs()
        {
        }

        public BOOTSTRAPPER_SHUTDOWN_ACTION Action { get; set; }
    }
}
