// Stand-in for the WiX v3 bootstrapper core: the display level of the bundle.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// How much user interface the bundle shows.
    /// </summary>
    public enum Display
    {
        Unknown,
        Embedded,
        None,
        Passive,
        Full
    }
}
