/*
 * Sorting settings, a SortTypes value plus a reverse flag, and calls that order library view
 * models.
 */
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibrarySorter
    {
        bool IsReverseOrder { get; set; }

        SortTypes SortType { get; set; }

        void SortTree(System.Collections.ObjectModel.ObservableCollection<AssetViewModel> items);
        void SortLibraryItems(System.Collections.ObjectModel.ObservableCollection<AssetViewModel> libraryItems);

        void ReverseSortOrder();
        /// <summary>
        /// Unlike the void overload, this one returns the ordered sequence instead of working on an
        /// ObservableCollection.
        /// </summary>
        IEnumerable<AssetViewModel> SortLibraryItems(IEnumerable<AssetViewModel> userCategoryLibraries);
    }
}
