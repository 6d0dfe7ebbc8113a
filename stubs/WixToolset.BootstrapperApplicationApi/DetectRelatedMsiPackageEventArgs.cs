// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised for an installed product related to an MSI package of the bundle.
    /// </summary>
    public class DetectRelatedMsiPackageEventArgs : EventArgs
    {
        internal DetectRelatedMsiPackageEventArgs(string packageId, string version)
        {
            PackageId = packageId;
            Version = version;
        }

        public string PackageId { get; }
        public string Version { get; }
    }
}
