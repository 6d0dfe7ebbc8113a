using WPFCamtasia.ViewModel;
using System;
using System.Threading.Tasks;
using InteropDependencies.Registration;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// This interface handles retrieving Team Library assets from Camtasia's cloud service.
    /// </summary>
    public interface ITeamLibraryRetriever
    {
        /// <summary>
        /// Retrieve user's Team Libraries, Assets from the cloud and fire events to build the Team Libraries Branch.
        /// </summary>
        Task GetTeamLibraryAsync();

        /// <summary>
        /// Handler which downloads assets so they can be added to the timeline or in the library.
        /// If a download is already in progress, the current download task is awaited.
        /// </summary>
        Task<bool> DownloadAssetsAsync(AssetViewModel teamAsset);

        /// <summary>
        /// Handlers set Result on the args to return the created tree node, which later calls use
        /// as a parent.
        /// </summary>
        event EventHandler<AddAssetToTreeEventArgs> AssetAdded;

        /// <summary>
        /// Removed is raised on every load and on sign-out; Added follows only a complete load.
        /// </summary>
        event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;
    }
}
