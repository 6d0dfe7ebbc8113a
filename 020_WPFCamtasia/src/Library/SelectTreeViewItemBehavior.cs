/*
 * Handles mouse and keyboard selection on a TreeView that shows a library: click, Ctrl-click,
 * Shift ranges, arrow-key moves, and expanding or collapsing folders. Mouse down records the item
 * hit and whether it was already selected. Mouse up acts on that record only if released over the
 * same item, passes the decision to the logic object, then resets it. _lastItemSelected anchors
 * Shift ranges and arrow moves. Both work on a flat list of visible items: search results during a
 * search, otherwise library descendants whose ancestor folders are all expanded.
 */
using System;
using System.Linq;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.Generic;
using Microsoft.Xaml.Behaviors;
using KeyboardUtil = WPFCommonFiles.Input.KeyboardUtil;

namespace WPFCamtasia.Library
{
    public class SelectTreeViewItemBehavior : Behavior<TreeView>
    {
        /// <summary>
        /// Receives the mouse-up and key decisions this class passes on, with the library view
        /// model and the modifier keys.
        /// </summary>
        private readonly SelectTreeViewItemBehaviorLogic _selectTreeViewItemBehaviorLogic = new();
        private TreeView? _attachedElement;
        /// <summary>
        /// Set on mouse down, before the click changes anything, so mouse up can tell a click on an
        /// already-selected item from one that has just selected it.
        /// </summary>
        private bool _wasSelected;
        /// <summary>
        /// Read from the tree's DataContext on every access, so it follows DataContext changes.
        /// </summary>
        private LibraryViewModel? LibraryVM => _attachedElement.DataContext as LibraryViewModel;
        /// <summary>
        /// The item under mouse down, or null for empty space; mouse up ignores a release over any
        /// other item.
        /// </summary>
        private AssetViewModel? _origSourceHit;
        /// <summary>
        /// The anchor for Shift ranges and arrow moves; Shift-clicks leave it in place.
        /// </summary>
        private BinItemViewModel? _lastItemSelected;
        private readonly string _assetFolderExpanderName = NeverTranslateNS.NeverTranslateClass.NeverTranslate("Expander");
        
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // Preview events run before the TreeView's own handlers, so this behavior decides
            // selection first.
            _attachedElement.PreviewMouseDown += AttachedElementPreviewMouseDown;
            _attachedElement.PreviewMouseUp += AttachedElementPreviewMouseUp;
            _attachedElement.PreviewKeyDown += OnPreviewKeyDown;
        }

        private static int IndexInList(List<AssetViewModel> list, object viewModel)
        {
            // Matches by reference and returns -1 when the item is absent or null.
            return list.IndexOf(list.FirstOrDefault(item => item == viewModel));
        }

        private void AttachedElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releases over a scroll bar are ignored, so scrolling never changes selection.
            if (e.OriginalSource is not FrameworkElement source
                || source.FindVisualAncestor<ScrollBar>() != null)
            {
                return;
            }

            var assetVmHit = source.DataContext as AssetViewModel;
            // A press on one item and release on another is ignored, and the recorded press is
            // kept until the next mouse down.
            if (assetVmHit != _origSourceHit)
            {
                return;
            }

            _selectTreeViewItemBehaviorLogic.ManageSelectionOnMouseUp(e.ChangedButton, _wasSelected, assetVmHit, LibraryVM, Keyboard.Modifiers);

            // Cleared so a later release cannot act on this press again.
            _origSourceHit = null;
            _wasSelected = false;
        }

        private bool IsExpander(FrameworkElement toTest)
        {
            if (toTest == null)
            {
                return false;
            }
            // A click counts as an expander click when it lands on the named toggle button or
            // anything inside it.
            if (toTest is ToggleButton && toTest.Name.Equals(_assetFolderExpanderName))
            {
                return true;
            }
            var toggleButtonAncestor = toTest.FindVisualAncestor<ToggleButton>();
            if (toggleButtonAncestor != null && toggleButtonAncestor.Name.Equals(_assetFolderExpanderName))
            {
                return true;
            }
            return false;
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken first so that later key presses reach OnPreviewKeyDown.
            if (!_attachedElement.IsKeyboardFocusWithin)
            {
                _attachedElement.Focus();
            }

            if (e.OriginalSource is not FrameworkElement source)
            {
                return;
            }

            var assetVmHit = source.DataContext as AssetViewModel;

            // Recorded even when null, so a press on empty space is only followed up by a release
            // over empty space.
            _origSourceHit = assetVmHit;

            if (assetVmHit == null)
            {
                return;
            }

            if (assetVmHit.IsFolder && IsExpander(source))
            {
                // Clicking on the hamburger button, let Expander handle for expand/collapse.
                // We're handling the TreeViewItem expanding because it doesn't expand when using selection.
                return;
            }

            // Alt-click toggles the folder and sets all of its nested folders to match, then
            // selection continues as usual.
            if (assetVmHit.IsFolder && KeyboardUtil.IsAltKeyDown())
            {
                ExpandOrCollapseClickedItem(assetVmHit);
            }

            // Only non-Shift clicks move the anchor, so repeated Shift-clicks all extend from the
            // same starting item.
            if (!KeyboardUtil.IsShiftKeyDown())
            {
                _lastItemSelected = assetVmHit;
            }

            // An already-selected item is left unchanged on press; mouse up decides using
            // _wasSelected.
            _wasSelected = assetVmHit.IsSelected;
            if (KeyboardUtil.IsShiftKeyDown())
            {
                ShiftSelect(assetVmHit);
            }
            else if (_wasSelected == false)
            {
                // A plain click replaces the selection, while Ctrl-click adds to it.
                if (!KeyboardUtil.IsControlKeyDown())
                {
                    LibraryVM.ClearSelectedItems();
                }

                assetVmHit.IsSelected = true;
            }
        }

        private void ShiftSelect(AssetViewModel itemClickedOn)
        {
            LibraryVM.ClearSelectedItems(itemClickedOn);
            var treeViewItems = GetVisualList();
            if (treeViewItems.Count <= 0)
            {
                return;
            }
            var lastSelectedItemIndex = IndexInList(treeViewItems, _lastItemSelected);
            // If the anchor is not in the visible list, for example inside a collapsed folder, the
            // range starts at the first visible item.
            if (lastSelectedItemIndex < 0)
            {
                lastSelectedItemIndex = 0;
            }
            var clickedOnIndex = IndexInList(treeViewItems, itemClickedOn);
            if (clickedOnIndex < 0)
            {
                // A clicked item missing from the visible list adds no range.
                return;
            }
            // The range is inclusive in either direction, e.g. anchor 5 and click 2 selects items
            // 2 through 5.
            var first = Math.Min(lastSelectedItemIndex, clickedOnIndex);
            var end = Math.Max(lastSelectedItemIndex, clickedOnIndex);
            for (var i = first; i <= end; ++i)
            {
                treeViewItems[i].IsSelected = true;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While a rename is in progress, keys go to the edit box untouched.
            if (LibraryVM.IsRenaming())
            {
                return;
            }
            // Right, Add and Multiply expand; Left and Subtract collapse. With Ctrl held, every
            // folder of the library changes; otherwise only the selection does.
            if (e.Key is Key.Left or Key.Right or Key.Add or Key.Subtract or Key.Multiply)
            {
                var shouldExpand = e.Key is Key.Add or Key.Right or Key.Multiply;
                if (KeyboardUtil.IsControlKeyDown())
                {
                    ExpandOrCollapseAllItems(shouldExpand);
                }
                else
                {
                    ExpandOrCollapseSelectedItems(shouldExpand);
                }
                e.Handled = true;
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                MoveSelectionViaKeyPress(e);
                e.Handled = true;
            }

            // This check runs even for keys handled above, so the logic object sees every key.
            if (_selectTreeViewItemBehaviorLogic.ManageSelectionOnPreviewKeyDown(e.Key, Keyboard.Modifiers, LibraryVM))
            {
                e.Handled = true;
            }
        }

        private void MoveSelectionViaKeyPress(KeyEventArgs e)
        {
            var treeViewItems = GetVisualList();
            if (treeViewItems.Count <= 0)
            {
                return;
            }
            var lastSelectedItemIndex = IndexInList(treeViewItems, _lastItemSelected);
            // The move is one step from the anchor. If the anchor is not visible, its index is -1,
            // so Down selects index 0 and Up stops here.
            var newSelectedItemIndex = e.Key == Key.Up ? lastSelectedItemIndex - 1 : lastSelectedItemIndex + 1;
            if (newSelectedItemIndex < 0 || newSelectedItemIndex >= treeViewItems.Count) {
                return;
            }
            var newItemToSelect = treeViewItems[newSelectedItemIndex];
            if (newItemToSelect == null)
            {
                return;
            }
            if (KeyboardUtil.IsShiftKeyDown())
            {
                // Starts inverted so the loop narrows it to the lowest and highest visible index
                // among the selected items.
                var newSelectFirst = treeViewItems.Count;
                var newSelectEnd = 0;
                foreach (var selectedIndex in LibraryVM.SelectedItems.Select(item => IndexInList(treeViewItems, item)))
                {
                    newSelectFirst = Math.Min(selectedIndex, newSelectFirst);
                    newSelectEnd = Math.Max(selectedIndex, newSelectEnd);
                }
                // A Shift press extends the range only when the anchor is at one end of the span
                // and the span is no wider than the selection count. For example, with 3, 4 and 5
                // selected and the anchor at 5, the span 3..5 has 3 slots for 3 items, so it
                // continues.
                var arrowPressContinuesShiftSelection = (lastSelectedItemIndex == newSelectEnd || lastSelectedItemIndex == newSelectFirst) && newSelectEnd - newSelectFirst + 1 <= LibraryVM.SelectedItems.Count;
                if (arrowPressContinuesShiftSelection == false)
                {
                    LibraryVM.ClearSelectedItems(_lastItemSelected);
                    newItemToSelect.IsSelected = true;
                }
                else if (newSelectedItemIndex >= newSelectFirst && newSelectedItemIndex <= newSelectEnd)
                {
                    if (_lastItemSelected != null)
                    {
                        _lastItemSelected.IsSelected = false;
                    }
                }
                else
                {
                    newItemToSelect.IsSelected = true;
                }
            }
            else
            {
                LibraryVM.ClearSelectedItems(treeViewItems[newSelectedItemIndex]);
                newItemToSelect.IsSelected = true;
            }
            // Only items that have a generated TreeViewItem are scrolled to. Only the header row
            // is brought into view, not the whole subtree.
            var visibleTreeItems = _attachedElement.FindChildrenInVisualTree<TreeViewItem>(child => (child as TreeViewItem)?.DataContext == treeViewItems[newSelectedItemIndex]);
            if (visibleTreeItems.Any())
            {
                var treeViewItemToScrollTo = visibleTreeItems.First();
                treeViewItemToScrollTo.BringIntoView(GetTreeViewItemHeaderRect(treeViewItemToScrollTo));
            }

            // Every path that reaches this point moves the anchor to the new item.
            _lastItemSelected = newItemToSelect;
        }

        private void ExpandOrCollapseSelectedItems(bool shouldExpand)
        {
            // Expand and collapse keys do nothing while a search is in progress.
            if (LibraryVM.SearchInProgress)
            {
                return;
            }
            var selectedItems = LibraryVM.SelectedItems;
            var selectedFolders = selectedItems?.Where(item => item.IsFolder);
            // Collapsing when no selected item is a folder moves the selection to the anchor's
            // parent folder.
            if (!shouldExpand && !selectedFolders.Any())
            {
                // To match iOS and other tree views, collapsing a selected asset should result in the parent getting selected.
                SelectParentFolder();
                return;
            }

            if (!shouldExpand && selectedItems?.Count == 1 && selectedItems.First().IsFolder && selectedItems.First().IsExpanded == false)
            {
                // To match iOS and other tree views, collapsing an already-collapsed folder should result in the parent getting selected
                SelectParentFolder();
                return;
            }

            foreach (var item in selectedFolders)
            {
                item.IsExpanded = shouldExpand;
            }
        }

        private void SelectParentFolder()
        {
            // Stops at top level, where the parent is the library itself, so the library never
            // becomes selected.
            if (_lastItemSelected is not AssetViewModel item || item.Parent.IsALibrary) 
            {
                return;
            }

            var vmToSelect = item.Parent;
            LibraryVM.ClearSelectedItems();
            vmToSelect.IsSelected = true;
            _lastItemSelected = vmToSelect;

            var visibleTreeItems = _attachedElement.FindChildrenInVisualTree<TreeViewItem>(child => (child as TreeViewItem)?.DataContext == vmToSelect);
            if (visibleTreeItems.Any() == false)
            {
                return;
            }

            var treeViewItemToScrollTo = visibleTreeItems.First();
            treeViewItemToScrollTo.BringIntoView(GetTreeViewItemHeaderRect(treeViewItemToScrollTo));
        }

        private void ExpandOrCollapseAllItems(bool shouldExpand)
        {
            if (LibraryVM.SearchInProgress)
            {
                return;
            }

            // Applies to every folder in the library, including folders hidden inside collapsed
            // ones.
            var visibleFolders = LibraryVM.SelectedLibrary.Descendants?.Where(item => item.IsFolder);
            foreach (var item in visibleFolders)
            {
                item.IsExpanded = shouldExpand;
            }
        }

        private void ExpandOrCollapseClickedItem(AssetViewModel itemClickedOn)
        {
            if (LibraryVM.SearchInProgress)
            {
                return;
            }

            if (!itemClickedOn.IsFolder)
            {
                return;
            }

            // E.g. Alt-clicking a collapsed folder expands it and every folder nested under it.
            var shouldExpand = !itemClickedOn.IsExpanded;
            itemClickedOn.IsExpanded = shouldExpand;
            var visibleFolders = itemClickedOn.Descendants?.Where(item => item.IsFolder);
            foreach (var item in visibleFolders)
            {
                item.IsExpanded = shouldExpand;
            }
        }
        
        private List<AssetViewModel> GetVisualList()
        {
            if (LibraryVM.SearchInProgress)
            {
                return LibraryVM.SearchResults.ToList();
            }

            // Descendants hidden under a collapsed folder are left out, so indexes match the rows
            // the user sees.
            return LibraryVM.SelectedLibrary.Descendants
                .Where(descendant => GetIsVisibleInLibraryView(descendant)).ToList();
        }
        
        private bool GetIsVisibleInLibraryView(AssetViewModel item)
        {
            var visible = item.InSelectedLibrary;
            AssetViewModel ancestor = item.Parent;
            // An item is visible only if it is in the selected library and every ancestor folder
            // below the library is expanded; the climb stops at the first collapsed ancestor.
            while (ancestor != null && !ancestor.IsALibrary)
            {
                visible = visible && ancestor.IsExpanded;
                if (!visible)
                {
                    break;
                }
                ancestor = ancestor.Parent;
            }
            return visible;
        }
        
        /// <summary>
        /// This returns a fake rectangle representing the clickable area of the header of the specified TreeViewItem.
        /// We're doing this because the related: (Grid) treeViewItem.FindName("Bd") has an unexpected ActualWidth when the content is too wide, 
        /// and ActualHeight is often incorrect since the height is variable
        /// </summary>
        /// <returns>a rectangle of the genuine header size</returns>
        private Rect GetTreeViewItemHeaderRect(TreeViewItem treeViewItem)
        {
            var findNameResult = treeViewItem.Template.FindName(NeverTranslateNS.NeverTranslateClass.NeverTranslate("treeviewItemGrid"), treeViewItem);
            if (findNameResult is not FrameworkElement innerGrid)
            {
                // Without the named grid in the template, an empty rectangle is returned.
                return default;
            }

            // The rectangle starts at 0,0 because BringIntoView takes a rectangle in the item's
            // own coordinates.
            return new Rect(0, 0, innerGrid.ActualWidth, innerGrid.ActualHeight);
        }
    }
}
