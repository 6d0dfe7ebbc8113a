/*
 * Describes a media-import feature module; HandleFiles takes the path array by ref, so an
 * implementation may replace the caller's array.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;

namespace SharedManagedTypes.Extensibility
{
    public interface IImportMediaModule : IFeatureModule
    {
        Dictionary<string, string> SupportedFileTypesByCategory { get; }
        bool SupportedDirectlyOnTimeline { get; }
        void HandleFiles(ref string[] filePaths);
    }
}
