/*
 * Holds one shortcut category for binding: its ID plus a shortcut collection that the factory
 * fills after construction.
 */
using System.Collections.ObjectModel;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutCategoryViewModel : ViewModelBase, IShortcutCategory
    {
        private ShortcutCategoryID _categoryID;
        public ShortcutCategoryID CategoryID 
        { 
            get {return _categoryID;}
            set { SetProperty(ref _categoryID, value); }
        }
        /// <summary>
        /// Get-only, so callers add to this one instance rather than replacing it.
        /// </summary>
        public ObservableCollection<IShortcut> Shortcuts { get; } = new ObservableCollection<IShortcut>();
    }
}
