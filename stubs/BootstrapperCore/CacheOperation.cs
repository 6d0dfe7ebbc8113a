// Stand-in for the WiX v3 bootstrapper core: the cache operation.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// How the engine brings a package into its cache.
    /// </summary>
    public enum CacheOperation
    {
        Copy,
        Download
    }
}
