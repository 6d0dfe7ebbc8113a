/*
 * App context contract exposing a local app-data storage path and a default import folder.
 */
namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
    public interface IFeatureFileStorageAppContext : IAppContext
    {
        string LocalAppDataFileStoragePath { get; }

        string DefaultImportStorageFolder { get; }
    }
}
