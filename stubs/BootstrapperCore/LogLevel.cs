// Stand-in for the WiX v3 bootstrapper core: the log level.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Level of a message written to the bundle log.
    /// </summary>
    public enum LogLevel
    {
        None,
        Standard,
        Verbose,
        Error
    }
}
