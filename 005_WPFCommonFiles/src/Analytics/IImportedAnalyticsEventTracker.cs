/*
 * Declares one analytics call per kind of import. Only media imports take an argument, the files
 * imported.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records what the user imports.
    /// </summary>
    public interface IImportedAnalyticsEventTracker
    {
        void ImportedAssetStoreItem();
        void ImportedCamtasiaOnlineProject();
        void ImportedLibrary();
        void ImportedMedia(IEnumerable<string> files);
        void ImportedPackage();
        void ImportedShortcut();
        void ImportedTemplate();
        void ImportedTheme();
    }
}
