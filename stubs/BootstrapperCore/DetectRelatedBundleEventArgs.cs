// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised for a bundle of the same product already on the machine.
    /// </summary>
    public class DetectRelatedBundleEventArgs : EventArgs
    {
        internal DetectRelatedBundleEventArgs(Version version, RelatedOperation operation)
        {
            Version = version;
            Operation = operation;
        }

        public Version Version { get; }
        public RelatedOperation Operation { get; }
    }
}
