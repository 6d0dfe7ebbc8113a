// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised when detection of a package has finished.
    /// </summary>
    public class DetectPackageCompleteEventArgs : EventArgs
    {
        internal DetectPackageCompleteEventArgs(string packageId, PackageState state)
        {
            PackageId = packageId;
            State = state;
        }

        public string PackageId { get; }
        public PackageState State { get; }
    }
}
