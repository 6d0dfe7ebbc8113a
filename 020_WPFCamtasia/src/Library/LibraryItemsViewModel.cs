/*
 * Keeps the library's asset tree as a bindable collection and builds views over it. The top-level
 * folders act as categories, and the folders directly inside each category act as libraries. Those
 * libraries are then filtered by their InCamtasiaLibrary, InUserLibrary and InTeamLibrary flags.
 * Every derived property queries Items again on each read, so it reflects the tree at that moment.
 * The selection list is a snapshot that changes only when UpdatedSelectedItems walks the tree
 * again.
 */
using WPFCommonFiles.Library;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Library
{
    public class LibraryItemsViewModel: ViewModelBase, ILibraryItemsViewModel
    {
        ObservableCollection<AssetViewModel> _items = new ObservableCollection<AssetViewModel>();
        List<AssetViewModel> _selectedItems = new List<AssetViewModel>();

        public ObservableCollection<AssetViewModel> Items => _items;

        public ReadOnlyCollection<AssetViewModel> SelectedItems => _selectedItems.AsReadOnly();

        /// <summary>
        /// Builds a new list instead of clearing the old one, so a ReadOnlyCollection taken earlier
        /// from SelectedItems still wraps the old list and does not see the new selection.
        /// </summary>
        public void UpdatedSelectedItems()
        {
            _selectedItems = new List<AssetViewModel>();
            UpdateSelectedItemsRecursive(Items, _selectedItems);
        }

        /// <summary>
        /// Works depth-first: it adds the selected items of this level, then recurses into every
        /// folder whether or not that folder is selected. A selected folder and its selected
        /// children therefore both appear, and the children of non-folder items are never visited.
        /// </summary>
        private void UpdateSelectedItemsRecursive(ObservableCollection<AssetViewModel> items, List<AssetViewModel> listOfItems)
        {
            listOfItems.AddRange(items.Where(i => i.IsSelected));
            foreach (AssetViewModel folder in items.Where(item => item.IsFolder))
            {
                UpdateSelectedItemsRecursive(folder.Children, listOfItems);
            }
        }


        public IEnumerable<AssetViewModel> Categories => Items.Where(item => item.IsFolder).ToList();
        public AssetViewModel TeamLibraryCategory => Categories.FirstOrDefault(cat => cat.InTeamLibrary);

        /// <summary>
        /// Looks at only two levels: folders directly under each category count as libraries, and
        /// folders nested deeper do not.
        /// </summary>
        public IEnumerable<AssetViewModel> Libraries
        {
            get
            {
                List<AssetViewModel> categoryLibraries = new List<AssetViewModel>();
                foreach (var category in Categories)
                {
                    var libraries = category.Children.Where(child => child.IsFolder)?.ToList();
                    if (libraries != null)
                    {
                        categoryLibraries.AddRange(libraries);
                    }
                }
                return categoryLibraries;
            }
        }

        public IEnumerable<AssetViewModel> CamtasiaCategoryLibraries => Libraries.Where(lib => lib.InCamtasiaLibrary);
        public IEnumerable<AssetViewModel> UserCategoryLibraries => Libraries.Where(lib => lib.InUserLibrary);
        public IEnumerable<AssetViewModel> TeamCategoryLibraries => Libraries.Where(lib => lib.InTeamLibrary);
        /// <summary>
        /// Returns the first user library whose name matches LibraryDefines.DefaultLibrary using
        /// the ordinal, case-sensitive comparison of string.Equals, or null when no user library
        /// has that name.
        /// </summary>
        public AssetViewModel DefaultLibrary => Libraries.FirstOrDefault(lib => lib.InUserLibrary && string.Equals(lib.ItemName, LibraryDefines.DefaultLibrary));

    }
}
