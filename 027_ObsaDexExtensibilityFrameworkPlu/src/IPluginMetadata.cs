/*
 * Read-only plugin identifier and .NET version that plugin metadata exposes.
 */
namespace ObsaDex.ExtensibilityFramework.Plugins
{
    public interface IPluginMetadata
    {
        string PluginId { get; }
        string DotNetVersion { get; }
    }
}
