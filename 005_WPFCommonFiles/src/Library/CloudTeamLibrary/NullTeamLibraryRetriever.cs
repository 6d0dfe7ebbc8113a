using System;
using System.Threading.Tasks;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    /// <summary>
    /// Implementation of the <see cref="ITeamLibraryRetriever"/> interface
    /// that does nothing and completes immediately.
    /// </summary>
    public class NullTeamLibraryRetriever : ITeamLibraryRetriever
    {
        /// <summary>
        /// Never raised; kept only to satisfy the interface.
        /// </summary>
        public event EventHandler<AddAssetToTreeEventArgs> AssetAdded;

        public event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;

        public Task GetTeamLibraryAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Downloads nothing, so a caller that checks for the file afterwards will not find it.
        /// </summary>
        public Task DownloadAssetsAsync(string assetFilePath, string assetHash)
        {
            return Task.CompletedTask;
        }
    }
}
