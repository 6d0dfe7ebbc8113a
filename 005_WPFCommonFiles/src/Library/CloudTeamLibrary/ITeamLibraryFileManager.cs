/*
 * Provides file-system operations for team library assets and maps an AssetViewModel to its file
 * path.
 */
namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public interface ITeamLibraryFileManager
    {
        bool AssetExists(string assetFilePath);
        void CreateAssetDirectory(string assetDirectory);
        void DeleteFile(string assetFilePath);
        string GetAssetFilePath(AssetViewModel teamAsset);
    }
}
