// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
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
