/*
 * Holds the library's sort mode and direction as bindable state and applies them to asset
 * collections through the Sort extension. SortTree uses the chosen mode and direction on the whole
 * tree. Both SortLibraryItems overloads always sort by name without reversing and ignore the
 * chosen settings.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Library;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Library
{
    public class LibrarySorter: ViewModelBase, ILibrarySorter
    {
        SortTypes _sortType = SortTypes.Name;
        bool _isReverseOrder;

        public bool IsReverseOrder
        {
            get { return _isReverseOrder; }
            set { SetProperty(ref _isReverseOrder , value); }
        }

        /// <summary>
        /// The four SortBy flags all derive from this one value, so each change raises a
        /// notification for all four. Setting the current value again raises nothing.
        /// </summary>
        public SortTypes SortType
        {
            get { return _sortType; }
            set
            {
                if (_sortType != value)
                {
                    _sortType = value; 
                    OnPropertyChanged(nameof(SortByName));
                    OnPropertyChanged(nameof(SortByAssetType));
                    OnPropertyChanged(nameof(SortByDateAdded));
                    OnPropertyChanged(nameof(SortByDateUsed));
                }
            }
        }

        public bool SortByName => SortType == SortTypes.Name;
        public bool SortByAssetType => SortType == SortTypes.Type;
        public bool SortByDateAdded => SortType == SortTypes.DateAdded;
        public bool SortByDateUsed => SortType == SortTypes.DateUsed;

        /// <summary>
        /// Sorts each level in place, then recurses into every item's children. A null Children
        /// collection ends that branch through the null check at the top.
        /// </summary>
        public void SortTree(ObservableCollection<AssetViewModel> items)
        {
            if (items == null) return;
            items.Sort(SortType, IsReverseOrder);
            foreach (var item in items)
            {
                SortTree(item.Children);
            }
        }

        public void SortLibraryItems(ObservableCollection<AssetViewModel> libraryItems)
        {
            if (libraryItems == null) return;
            libraryItems.Sort(SortTypes.Name, false);
        }

        /// <summary>
        /// Returns the sorted result. A null input yields an empty array rather than null.
        /// </summary>
        public IEnumerable<AssetViewModel> SortLibraryItems(IEnumerable<AssetViewModel> libraryItems)
        {
            if (libraryItems == null) return System.Array.Empty<AssetViewModel>();
            return libraryItems.Sort(SortTypes.Name, false);
        }
        

        /// <summary>
        /// Only flips the direction. Nothing is sorted again until SortTree is called.
        /// </summary>
        public void ReverseSortOrder()
        {
            IsReverseOrder = !IsReverseOrder;
        }
    }
}
