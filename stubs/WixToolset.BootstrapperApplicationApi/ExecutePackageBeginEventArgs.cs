// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine starts executing a package.
    /// </summary>
    public class ExecutePackageBeginEventArgs : EventArgs
    {
        internal ExecutePackageBeginEventArgs(string packageId)
        {
            PackageId = packageId;
        }

        public string PackageId { get; }
        public bool Cancel { get; set; }
    }
}
