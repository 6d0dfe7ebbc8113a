// Stand-in for the WiX v3 bootstrapper core: the requested state of a package.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// State asked for a package in the plan.
    /// </summary>
    public enum RequestState
    {
        None,
        Absent,
        Present,
        Repair
    }
}
