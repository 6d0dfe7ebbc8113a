// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when the engine has executed a package.
    /// </summary>
    public class ExecutePackageCompleteEventArgs : EventArgs
    {
        internal ExecutePackageCompleteEventArgs(string packageId, int status)
        {
            PackageId = packageId;
            Status = status;
        }

        public string PackageId { get; }
        public int Status { get; }
    }
}
