using InteropDependencies.AssetLibrary;
namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interface for LibraryAssetBasicInfoLoader
    /// </summary>
    public interface ILibraryBasicInfoLoader
    {
        /// <summary>
        /// Loads Basic Info with Retry
        /// </summary>
        bool LoadBasicInfoWithRetry(ILibraryAssetBasicProperty assetProperty, string assetFolder);
    }
}
