/*
 * Fetches the team library and downloads assets. Both methods return plain Tasks, so any results
 * reach callers only through the two events.
 */
using System;
using System.Threading.Tasks;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public interface ITeamLibraryRetriever
    {
        Task GetTeamLibraryAsync();
        Task DownloadAssetsAsync(string assetFilePath, string assetHash);
        event EventHandler<AddAssetToTreeEventArgs> AssetAdded;
        event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;
    }
}
