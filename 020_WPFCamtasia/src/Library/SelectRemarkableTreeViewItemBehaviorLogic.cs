/*
 * Holds the selection rules for the Remarkable library tree that need no visual tree, taking mouse
 * buttons, modifier keys and view models as plain arguments. Mouse-up handling clears, narrows or
 * toggles the selection depending on the button and the Ctrl and Shift keys. Ctrl+Home and
 * Ctrl+End clear the selection, select the first or last item shown (search results during a
 * search, otherwise the selected library's tree) and scroll the view to it.
 */
using WPFCommonFiles.Library;
using System.Linq;
using System.Windows.Input;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Library
{
    public class SelectRemarkableTreeViewItemBehaviorLogic
    {

        /// <summary>
        /// A click on empty space with a left or right button clears the whole selection unless
        /// Shift or Ctrl is held. On an item already selected, a left click with Ctrl deselects it,
        /// and without Ctrl or Shift it passes that item to ClearSelectedItems. A right click
        /// always selects the item without touching the others. A left click on an item that was
        /// not selected changes nothing here.
        /// </summary>
        public void ManageSelectionOnMouseUp(MouseButton mouseButton, bool wasSelected, ISelectableViewModel selectableViewModel, IViewModelSelectionContainer selectionContainer, ModifierKeys modifierKeys)
        {
            if (DidClickOnEmptyArea(selectableViewModel))
            {
                if (!IsMultipleSelectionKeyPressed(modifierKeys) && (mouseButton == MouseButton.Left || mouseButton == MouseButton.Right))
                {
                    selectionContainer.ClearSelectedItems(null);
                }
            }
            else if (selectableViewModel != null)
            {
                if (mouseButton == MouseButton.Left)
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
        }

        private static bool DidClickOnEmptyArea(ISelectableViewModel selection)
        {
            return selection == null;
        }

        private static bool IsMultipleSelectionKeyPressed(ModifierKeys modifierKeys)
        {
            return modifierKeys.HasFlag(ModifierKeys.Shift) || modifierKeys.HasFlag(ModifierKeys.Control);
        }

        /// <summary>
        /// Returns true only for Home or End with Ctrl held; extra modifiers such as Shift do not
        /// stop the match. Every other key returns false.
        /// </summary>
        public bool ManageSelectionOnPreviewKeyDown(Key key, ModifierKeys modifiers, RemarkableLibraryViewModel libraryVM)
        {
            if (key == Key.Home && modifiers.HasFlag(ModifierKeys.Control))
            {
                ScrollAndSelectTop(libraryVM);
                return true;
            }
            if (key == Key.End && modifiers.HasFlag(ModifierKeys.Control))
            {
                ScrollAndSelectBottom(libraryVM);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The selection is cleared before the bottom item is picked, so if there is no item the
        /// selection stays empty and the view does not scroll.
        /// </summary>
        private void ScrollAndSelectBottom(RemarkableLibraryViewModel libraryVM)
        {
            libraryVM.ClearSelectedItems(null);
            AssetViewModel bottomItem;
            if (libraryVM.SearchInProgress)
            {
                bottomItem = libraryVM.SearchResults.Any() ? libraryVM.SearchResults.Last() : null;
            }
            else
            {
                bottomItem = BottomItemOfAssetViewModelOnUI(libraryVM.SelectedLibrary);
            }
            if (bottomItem != null)
            {
                bottomItem.IsSelected = true;
                LibraryHelper.ScrollLibraryView(libraryVM.SearchInProgress, false);
            }
        }

        /// <summary>
        /// Follows the last child down while it is an expanded folder, giving the lowest row shown.
        /// For example, if a library's children are A and an expanded folder F holding x and y, the
        /// result is y; if F were collapsed the result would be F.
        /// </summary>
        private AssetViewModel BottomItemOfAssetViewModelOnUI(AssetViewModel parent)
        {
            if (parent.Children.Any())
            {
                var assetOfInterest = parent.Children.Last();
                if (assetOfInterest.IsFolder && assetOfInterest.IsExpanded)
                {
                    return BottomItemOfAssetViewModelOnUI(assetOfInterest);
                }
                return assetOfInterest;
            }
            return null;
        }

        /// <summary>
        /// The top row is the first search result, or the selected library's first child, since a
        /// first child is always shown whether or not it is expanded; the true flag scrolls to the
        /// top where the bottom case passes false.
        /// </summary>
        private void ScrollAndSelectTop(RemarkableLibraryViewModel libraryVM)
        {
            libraryVM.ClearSelectedItems(null);
            AssetViewModel topItem;
            if (libraryVM.SearchInProgress)
            {
                topItem = libraryVM.SearchResults.Any() ? libraryVM.SearchResults.First() : null;
            }
            else
            {
                topItem = libraryVM.SelectedLibrary.Children.FirstOrDefault();
            }
            if (topItem != null)
            {
                topItem.IsSelected = true;
                LibraryHelper.ScrollLibraryView(libraryVM.SearchInProgress, true);
            }
        }
    }
}
