using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Reads and writes the named values that features keep in the current project's metadata.
    /// </summary>
    public interface IProjectMetaDataAppContext : IAppContext
    {
        /// <summary>
        /// The value stored under the key, or null when the project holds none.
        /// </summary>
        string ReadProjectMetaData(string key);

        void AddProjectMetaData(string key, string value);
    }
}
