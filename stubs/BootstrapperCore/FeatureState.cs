// Stand-in for the WiX v3 bootstrapper core: the state of an MSI feature.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// State of a feature of an MSI package.
    /// </summary>
    public enum FeatureState
    {
        Unknown,
        Absent,
        Local
    }
}
