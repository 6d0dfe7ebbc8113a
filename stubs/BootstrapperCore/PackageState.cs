// Stand-in for the WiX v3 bootstrapper core: the detected state of a package.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Detected state of a package.
    /// </summary>
    public enum PackageState
    {
        Unknown,
        Obsolete,
        Absent,
        Present
    }
}
