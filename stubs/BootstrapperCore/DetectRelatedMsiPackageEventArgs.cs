// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised for an installed product related to an MSI package of the bundle.
    /// </summary>
    public class DetectRelatedMsiPackageEventArgs : EventArgs
    {
        internal DetectRelatedMsiPackageEventArgs(string packageId, Version version, RelatedOperation operation)
        {
            PackageId = packageId;
            Version = version;
            Operation = operation;
        }

        public string PackageId { get; }
        public Version Version { get; }
        public RelatedOperation Operation { get; }
    }
}
