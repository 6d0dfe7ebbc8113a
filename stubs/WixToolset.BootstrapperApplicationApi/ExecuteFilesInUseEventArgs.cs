// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when files that a package replaces are in use; Result tells the engine how to go on.
    /// </summary>
    public class ExecuteFilesInUseEventArgs : EventArgs
    {
        internal ExecuteFilesInUseEventArgs(IList<string> files)
        {
            Files = files;
        }

        public IList<string> Files { get; }
        public Result Result { get; set; }
    }
}
