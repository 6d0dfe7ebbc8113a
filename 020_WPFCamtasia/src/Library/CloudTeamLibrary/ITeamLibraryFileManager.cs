using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// This interface handles querying and managing the local cache of assets in team libraries.
    /// </summary>
    public interface ITeamLibraryFileManager
    {
        /// <summary>
        /// Given the file path of a team asset, return if the file exists.
        /// </summary>
        /// <param name="assetFilePath"> The file path of the team asset in cache</param>
        /// <returns> Whether or not the assetFilePath exists</returns>
        bool AssetExists(string assetFilePath);

        /// <summary>
        /// Given the team asset, create the directory structure on disk to match it.
        /// </summary>
        /// <param name="teamAsset"> The asset</param>
        void CreateAssetDirectory(AssetViewModel teamAsset);

        /// <summary>
        /// Given a file path, delete the file if it exists.
        /// </summary>
        /// <param name="assetFilePath"> The file to delete</param>
        void DeleteFile(string assetFilePath);

        /// <summary>
        /// Given the team asset, returns the file path of the downloaded/cached asset 
        /// </summary>
        /// <param name="teamAsset"> The asset</param>
        /// <returns> The file path of the team asset</returns>
        string GetAssetFilePath(AssetViewModel teamAsset);


    }
}
