// Stand-in for the WiX v3 bootstrapper core: the action the bundle runs.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// What the bundle was started to do.
    /// </summary>
    public enum LaunchAction
    {
        Unknown,
        Uninstall = 3,
        Install = 5,
        Modify,
        Repair
    }
}
