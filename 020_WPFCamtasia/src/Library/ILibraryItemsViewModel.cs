using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    // Library Screen specific
    public interface ILibraryItemsViewModel
    {
        /// <summary>
        /// Items holds the tree; SelectedItems is refreshed only by UpdatedSelectedItems.
        /// </summary>
        ObservableCollection<AssetViewModel> Items { get; }
        ReadOnlyCollection<AssetViewModel> SelectedItems { get; }

        // category library specific 
        IEnumerable<AssetViewModel> UserCategoryLibraries { get; }
        /// <summary>
        /// Libraries are grouped by source: user, Camtasia and team.
        /// </summary>
        IEnumerable<AssetViewModel> CamtasiaCategoryLibraries { get; }
        IEnumerable<AssetViewModel> TeamCategoryLibraries { get; }
        IEnumerable<AssetViewModel> Categories { get; }

        // team library specific
        AssetViewModel TeamLibraryCategory { get; }

        // Evaluates to a list of library view models that will compose the libraries menu
        // User library is one item. Then camtasia libraries Follow.
        IEnumerable<AssetViewModel> Libraries { get; }

        // Evaluates to the Default library view model
        AssetViewModel DefaultLibrary { get; }

        /// <summary>
        /// Method to update the SelectedItems collection.  Should be called as a result of 
        /// the TreeView's SelectionChanged event.
        /// </summary>
        void UpdatedSelectedItems();
    }
}
