// Stand-in for the WiX v3 bootstrapper core: the result of a callback.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Answer of the application to an engine callback; the numbers up to No match the Windows dialog results (IDOK ...).
    /// </summary>
    public enum Result
    {
        Error = -1,
        None = 0,
        Ok = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7,
        Download = 101,
        Restart = 102
    }
}
