/*
 * Implements ITeamLibraryRetriever with members that do no work: fetching finishes at once,
 * downloading reports true, and neither declared event is raised by this class.
 */
using System;
using System.Threading.Tasks;
using WPFCamtasia.Library;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// Null object for the team library: all members are no-ops.
    /// </summary>
    public class NullTeamLibraryRetriever : ITeamLibraryRetriever
    {
       public event EventHandler<AddAssetToTreeEventArgs> AssetAdded;
       public event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;

      public Task GetTeamLibraryAsync()
      {
         return Task.CompletedTask;
      }

      public Task<bool> DownloadAssetsAsync(AssetViewModel teamAsset)
      {
         // Callers see every download as having succeeded.
         return Task.FromResult(true);
      }
    }
}
