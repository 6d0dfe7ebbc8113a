// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised for each feature of an MSI package during detection.
    /// </summary>
    public class DetectMsiFeatureEventArgs : EventArgs
    {
        internal DetectMsiFeatureEventArgs(string packageId, string featureId, FeatureState state)
        {
            PackageId = packageId;
            FeatureId = featureId;
            State = state;
        }

        public string PackageId { get; }
        public string FeatureId { get; }
        public FeatureState State { get; }
    }
}
