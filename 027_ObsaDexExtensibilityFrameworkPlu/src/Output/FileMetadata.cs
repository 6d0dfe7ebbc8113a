namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// A file the host hands to an output module.
    /// </summary>
    public class FileMetadata
    {
    }
}
