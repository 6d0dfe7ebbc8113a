using ObsaDex.ExtensibilityFramework;

namespace WPFCamtasia.Extensibility.Contexts
{
    /// <summary>
    /// The app context that feature modules use to find where imported content is stored.
    /// </summary>
    public interface IFeatureFileStorageAppContext : IAppContext
    {
        /// <summary>
        /// Gets this application's default storage folder for the import of feature content
        /// </summary>
        /// <returns>Path to this application's default storage folder</returns>
        string GetDefaultImportStorageFolder();
    }
}
