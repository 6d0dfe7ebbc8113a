// Stand-in for the WiX v3 bootstrapper core: the restart state after apply.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Whether applying the plan needs a restart of the machine.
    /// </summary>
    public enum ApplyRestart
    {
        None,
        RestartRequired,
        RestartInitiated
    }
}
