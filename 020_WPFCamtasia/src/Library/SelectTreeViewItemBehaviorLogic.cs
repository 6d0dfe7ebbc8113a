using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Maps mouse-up and Ctrl+Home/Ctrl+End input onto the library tree's selection, by the rules of
    /// the older SelectRemarkableTreeViewItemBehaviorLogic.
    /// </summary>
    public class SelectTreeViewItemBehaviorLogic
    {
        /// <summary>
        /// Acts on mouse-up so a click on an already selected item can still start a drag of the
        /// whole selection before it is narrowed.
        /// </summary>
        public void ManageSelectionOnMouseUp(MouseButton mouseButton, bool wasSelected, ISelectableViewModel selectableViewModel, IViewModelSelectionContainer selectionContainer, ModifierKeys modifierKeys)
        {
            if (selectableViewModel == null)
            {
                // A plain left or right click on empty space clears the selection; Shift or Ctrl keeps it.
                if (!modifierKeys.HasFlag(ModifierKeys.Shift) && !modifierKeys.HasFlag(ModifierKeys.Control) && (mouseButton == MouseButton.Left || mouseButton == MouseButton.Right))
                {
                    selectionContainer.ClearSelectedItems(null);
                }
            }
            else if (mouseButton == MouseButton.Left)
            {
                if (wasSelected && !modifierKeys.HasFlag(ModifierKeys.Shift))
                {
                    if (modifierKeys.HasFlag(ModifierKeys.Control))
                    {
                        selectableViewModel.IsSelected = false;
                    }
                    else
                    {
                        selectionContainer.ClearSelectedItems(selectableViewModel);
                    }
                }
            }
            else if (mouseButton == MouseButton.Right)
            {
                selectableViewModel.IsSelected = true;
            }
        }

        /// <summary>
        /// Returns true only when the key was handled (Ctrl+Home selects the top item, Ctrl+End the
        /// bottom one), so the caller can mark the event handled.
        /// </summary>
        public bool ManageSelectionOnPreviewKeyDown(Key key, ModifierKeys modifiers, LibraryViewModel libraryVM)
        {
            if ((key != Key.Home && key != Key.End) || !modifiers.HasFlag(ModifierKeys.Control))
            {
                return false;
            }
            var toTop = key == Key.Home;
            // Cleared first, so an empty library or search ends with no selection.
            libraryVM.ClearSelectedItems(null);
            AssetViewModel item;
            if (libraryVM.SearchInProgress)
            {
                item = toTop ? libraryVM.SearchResults.FirstOrDefault() : libraryVM.SearchResults.LastOrDefault();
            }
            else
            {
                item = toTop ? libraryVM.SelectedLibrary.Children.FirstOrDefault() : BottomItemOnUI(libraryVM.SelectedLibrary);
            }
            if (item != null)
            {
                item.IsSelected = true;
                LibraryHelper.ScrollLibraryView(libraryVM.SearchInProgress, toTop);
            }
            return true;
        }

        /// <summary>
        /// The deepest last child of expanded folders; null when the parent has no children.
        /// </summary>
        private static AssetViewModel BottomItemOnUI(AssetViewModel parent)
        {
            var last = parent.Children.LastOrDefault();
            return last != null && last.IsFolder && last.IsExpanded ? BottomItemOnUI(last) : last;
        }
    }
}
