/*
 * Gives the library TreeView its own selection and folder-navigation rules, working on
 * AssetViewModel items through the RemarkableLibraryViewModel in the tree's DataContext.
 * Mouse-down records the item hit and whether it was already selected, then selects it, adds it
 * with Ctrl or selects a range with Shift. Mouse-up passes that item to
 * SelectRemarkableTreeViewItemBehaviorLogic only when press and release hit the same item. Keys
 * expand or collapse folders and move the selection with Up/Down, and then every key is offered to
 * the logic class. Indexes come from the visible list: search results during a search, otherwise
 * the expanded part of the selected library.
 */
using WPFCommonFiles.Library;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline;
using WPFCamtasia;
using System.Windows.Interactivity;

namespace WPFCamtasia.Library
{
    public class SelectRemarkableTreeViewItemBehavior : Behavior<TreeView>
    {
        private readonly SelectRemarkableTreeViewItemBehaviorLogic _selectRemarkableTreeViewItemBehaviorLogic = new SelectRemarkableTreeViewItemBehaviorLogic();
        private TreeView _attachedElement;
        /// <summary>
        /// ToggleButtons with this name are folder expanders; clicks on them are left to the tree's
        /// own expand handling.
        /// </summary>
        private readonly string _assetFolderExpanderName = NeverTranslateClass.NeverTranslate("Expander");
        /// <summary>
        /// Read from DataContext on each use, so it follows DataContext changes; it is null when
        /// the DataContext is another type.
        /// </summary>
        private RemarkableLibraryViewModel LibraryVM => _attachedElement.DataContext as RemarkableLibraryViewModel;
        /// <summary>
        /// Selection state of the pressed item at mouse-down, handed to the logic class at
        /// mouse-up.
        /// </summary>
        private bool _wasSelected;
        /// <summary>
        /// Item under the pointer at mouse-down; mouse-up acts only if it sees the same instance.
        /// </summary>
        private AssetViewModel _origSourceHit;
        /// <summary>
        /// Anchor for Shift ranges and arrow moves; Shift-clicks leave it in place, so repeated
        /// Shift-clicks extend from the same start.
        /// </summary>
        private BinItemViewModel _lastItemSelected;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            // Preview (tunneling) events let this behavior act before the TreeView's own handling.
            _attachedElement.PreviewMouseDown += AttachedElementPreviewMouseDown;
            _attachedElement.PreviewMouseUp += AttachedElementPreviewMouseUp;
            _attachedElement.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void AttachedElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ignores sources that are not FrameworkElements and clicks inside a scrollbar.
            if (!(e.OriginalSource is FrameworkElement origSrc)
                || origSrc.FindVisualAncestor<ScrollBar>() != null)
            {
                return;
            }

            var clickedItemVm = origSrc.DataContext as AssetViewModel;
            // Two nulls count as a match, so a press and release on empty space still reach the
            // logic class with a null item.
            if (!ReferenceEquals(clickedItemVm, _origSourceHit))
            {
                return;
            }

            // Selection
            _selectRemarkableTreeViewItemBehaviorLogic.ManageSelectionOnMouseUp(e.ChangedButton, _wasSelected, clickedItemVm, LibraryVM, Keyboard.Modifiers);

            // Reset so a later release without a matching press does not reuse this click.
            _origSourceHit = null;
            _wasSelected = false;
        }

        /// <summary>
        /// True when the element itself, or a ToggleButton ancestor found by FindVisualAncestor,
        /// carries the expander name.
        /// </summary>
        private bool IsExpander(FrameworkElement toTest)
        {
            if (toTest == null)
            {
                return false;
            }

            var testedToggleButton = toTest as ToggleButton;
            if (testedToggleButton != null && testedToggleButton.Name.Equals(_assetFolderExpanderName))
            {
                return true;
            }

            var toggleButton = toTest.FindVisualAncestor<ToggleButton>();
            return toggleButton?.Name.Equals(_assetFolderExpanderName) ?? false;
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Takes focus so that later key presses reach OnPreviewKeyDown.
            if (!_attachedElement.IsKeyboardFocusWithin)
            {
                _attachedElement.Focus();
            }

            if (!(e.OriginalSource is FrameworkElement origSrc))
            {
                return;
            }

            var clickedItemVm = origSrc.DataContext as AssetViewModel;
            // Recorded even when null, so mouse-up can compare against it.
            _origSourceHit = clickedItemVm;
            if (clickedItemVm == null)
            {
                return;
            }

            // A click on a folder's expander changes no selection and leaves _wasSelected as it
            // was.
            if (clickedItemVm.IsFolder
                && IsExpander(origSrc))
            {
                return;
            }

            // Alt-click toggles the folder and its descendant folders; selection handling still
            // continues below.
            if (clickedItemVm.IsFolder
                && Util.IsAltKeyDown())
            {
                ExpandOrCollapseClickedItem(clickedItemVm);
            }

            if (!Util.IsShiftKeyDown())
            {
                _lastItemSelected = clickedItemVm;
            }

            _wasSelected = clickedItemVm.IsSelected;

            //Shift key selections.
            if (Util.IsShiftKeyDown())
            {
                ShiftSelect(clickedItemVm);
                return;
            }

            // An unselected item becomes selected, clearing the others unless Ctrl is held. A
            // click on an already selected item changes nothing here and is settled at mouse-up
            // through _wasSelected.
            if (!_wasSelected)
            {
                if (!Util.IsControlKeyDown())
                {
                    LibraryVM.ClearSelectedItems();
                }

                clickedItemVm.IsSelected = true;
            }
        }

        /// <summary>
        /// Clears the selection, passing the clicked item cast to BinItemViewModel (null if it is
        /// not one), then selects every visible item between anchor and click, inclusive. Example:
        /// anchor at index 2 and click at 5 selects 2, 3, 4 and 5; a click at 0 selects 0 to 2.
        /// </summary>
        private void ShiftSelect(AssetViewModel itemClickedOn)
        {
            LibraryVM.ClearSelectedItems(itemClickedOn as BinItemViewModel);
            var visibleList = GetVisualList();
            if (visibleList.Count <= 0)
            {
                return;
            }

            // Missing or hidden anchor gives -1, so the range starts at the first visible item.
            var lastItemSelected = IndexInList(visibleList, _lastItemSelected);
            if (lastItemSelected < 0)
            {
                lastItemSelected = 0;
            }

            var currItemSelected = IndexInList(visibleList, itemClickedOn);
            if (currItemSelected < 0)
            {
                // If the clicked item is not visible, the selection stays cleared.
                return;
            }

            var first = Math.Min(lastItemSelected, currItemSelected);
            var last = Math.Max(lastItemSelected, currItemSelected);
            for (var index = first; index <= last; index++)
            {
                visibleList[index].IsSelected = true;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While a rename is active, keys are left to the editor.
            if (LibraryVM.IsRenaming())
            {
                //Ignore since something is active in a renaming mode
                return;
            }

            // Collapse keys: with Ctrl, every folder of the selected library collapses; without
            // it, only the selected folders do.
            if (e.Key == Key.Left || e.Key == Key.Subtract)
            {
                if (Util.IsControlKeyDown())
                {
                    ExpandOrCollapseAllItems(false);
                }
                else
                {
                    ExpandOrCollapseSelectedItems(false);
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Right || e.Key == Key.Multiply || e.Key == Key.Add) // Expand the folders
            {
                if (Util.IsControlKeyDown())
                {
                    ExpandOrCollapseAllItems(true);
                }
                else
                {
                    ExpandOrCollapseSelectedItems(true);
                }

                e.Handled = true;
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                MoveSelectionViaKeyPress(e);
                e.Handled = true;
            }

            // Receives every key, including ones already handled above; the logic class returning
            // true also marks it handled.
            if (_selectRemarkableTreeViewItemBehaviorLogic.ManageSelectionOnPreviewKeyDown(e.Key, Keyboard.Modifiers, LibraryVM))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Steps one row from the anchor in the visible list. With no anchor (index -1), Down lands
        /// on index 0 and Up on -2, which is rejected. Targets that are not BinItemViewModels are
        /// skipped.
        /// </summary>
        private void MoveSelectionViaKeyPress(KeyEventArgs e)
        {
            var just_visible_library_items = GetVisualList();
            if (just_visible_library_items.Count <= 0)
            {
                return;
            }

            var lastItemSelected = IndexInList(just_visible_library_items, _lastItemSelected);
            var newSelectedItem = e.Key == Key.Up ? lastItemSelected - 1 : lastItemSelected + 1;

            if (newSelectedItem < 0 || newSelectedItem >= just_visible_library_items.Count)
            {
                return;
            }

            if (!(just_visible_library_items[newSelectedItem] is BinItemViewModel newItemToBeSelected))
            {
                return;
            }

            //Shift key selections.
            if (Util.IsShiftKeyDown())
            {
                // Finds the lowest and highest visible index of the current selection; a selected
                // item that is not visible yields -1 and pulls first down to it.
                var rangeOfSelection = LibraryVM.SelectedItems.Select(item => IndexInList(just_visible_library_items, item));
                var first = just_visible_library_items.Count;
                var last = 0;
                foreach (var i in rangeOfSelection)
                {
                    first = Math.Min(i, first);
                    last = Math.Max(i, last);
                }

                //If we are moving FROM a multiple selection - toss the multi- and select the one.
                if ((last - first + 1) > LibraryVM.SelectedItems.Count
                    || (lastItemSelected != last && lastItemSelected != first))
                {
                    LibraryVM.ClearSelectedItems(_lastItemSelected);
                    newItemToBeSelected.IsSelected = true;
                }
                else if (newSelectedItem >= first && newSelectedItem <= last)
                {
                    if (_lastItemSelected != null)
                    {
                        _lastItemSelected.IsSelected = false;
                    }
                }
                else
                {
                    newItemToBeSelected.IsSelected = true;
                }
            }
            else
            {
                LibraryVM.ClearSelectedItems(just_visible_library_items[newSelectedItem]);
                newItemToBeSelected.IsSelected = true;
            }

            // Looks for the container of the new item; if none is found, the selection still moves
            // but nothing scrolls.
            var newItemInTheTree = _attachedElement.FindChildrenInVisualTree<TreeViewItem>(child =>
            {
                return (child as TreeViewItem).DataContext == just_visible_library_items[newSelectedItem];
            });
            if (newItemInTheTree.Any())
            {
                var newItemTv = newItemInTheTree.First();

                //I want to see your full headers not the entire tree viewer item.
                var newTrvItem = newItemTv;
                newItemTv.BringIntoView(GetTreeViewItemHeaderRect(newTrvItem));
            }

            // The anchor follows the arrow key, even during Shift extension.
            _lastItemSelected = newItemToBeSelected;
        }

        /// <summary>
        /// Matches by reference, so an overridden Equals cannot match another instance. With no
        /// match, FirstOrDefault yields null and IndexOf then gives -1 unless the list holds a
        /// null.
        /// </summary>
        private static int IndexInList(List<AssetViewModel> list, object viewModel)
        {
            var binAssetVm = list.FirstOrDefault(item => ReferenceEquals(item, viewModel));
            return list.IndexOf(binAssetVm);
        }

        /// <summary>
        /// Does nothing during a search. Collapsing with no folder selected, or with one
        /// already-collapsed folder selected, moves the selection to the parent folder instead;
        /// otherwise every selected folder is set to the requested state.
        /// </summary>
        private void ExpandOrCollapseSelectedItems(bool shouldExpand)
        {
            if (LibraryVM.SearchInProgress)
            {
                return;
            }

            var selectedItems = LibraryVM.SelectedItems;
            var selectedFolders = selectedItems?.Where(item => item.IsFolder);
            if (!shouldExpand && selectedFolders.Any() == false)
            {
                SelectParentFolder();
                return;
            }

            if (!shouldExpand && selectedItems?.Count == 1 && selectedItems.First().IsFolder && !selectedItems.First().IsExpanded)
            {
                SelectParentFolder();
                return;
            }

            foreach (var child in selectedFolders)
            {
                child.IsExpanded = shouldExpand;
            }
        }

        /// <summary>
        /// Stops at the library root (a parent with IsALibrary set). The parent becomes the only
        /// selection and the new anchor, and its header is scrolled into view.
        /// </summary>
        private void SelectParentFolder()
        {
            var selection = _lastItemSelected as AssetViewModel;
            if (selection == null || selection.Parent.IsALibrary)
            {
                return;
            }

            var vmToSelect = selection.Parent;
            LibraryVM.ClearSelectedItems();
            vmToSelect.IsSelected = true;
            _lastItemSelected = vmToSelect;

            var newItemInTheTree = _attachedElement.FindChildrenInVisualTree<TreeViewItem>(child =>
            {
                return (child as TreeViewItem).DataContext == vmToSelect;
            });
            if (!newItemInTheTree.Any())
            {
                return;
            }

            var newItemTv = newItemInTheTree.First();

            //I want to see your full headers not the entire tree viewer item.
            var newTrvItem = newItemTv;
            newItemTv.BringIntoView(GetTreeViewItemHeaderRect(newTrvItem));
        }

        private void ExpandOrCollapseAllItems(bool shouldExpand)
        {
            if (LibraryVM.SearchInProgress)
            {
                return;
            }

            // Targets every folder among the selected library's descendants, not only the selected
            // ones.
            var clickedLibraryFolders = LibraryVM
                                    .SelectedLibrary
                                    .Descendants?
                                    .Where(item => item.IsFolder);
            foreach (var folder in clickedLibraryFolders)
            {
                folder.IsExpanded = shouldExpand;
            }
        }

        /// <summary>
        /// Gives the clicked folder the opposite of its current state and pushes that same state to
        /// all descendant folders. Example: a collapsed folder with expanded subfolders ends fully
        /// expanded.
        /// </summary>
        private void ExpandOrCollapseClickedItem(AssetViewModel itemClickedOn)
        {
            if (LibraryVM.SearchInProgress)
            {
                return;
            }

            var isFolder = itemClickedOn.IsFolder;
            if (isFolder == false)
            {
                return;
            }

            var shouldExpand = !itemClickedOn.IsExpanded;
            itemClickedOn.IsExpanded = shouldExpand;

            var children = itemClickedOn
                            .Descendants?
                            .Where(item => item.IsFolder);
            foreach (var child in children)
            {
                child.IsExpanded = shouldExpand;
            }
        }

        private List<AssetViewModel> GetVisualList()
        {
            return LibraryVM.SearchInProgress
                ? LibraryVM.SearchResults.ToList()
                : LibraryVM.SelectedLibrary.Descendants.Where(descendant => GetIsVisibleInLibraryView(descendant)).ToList();
        }

        /// <summary>
        /// Visible only if the item is in the selected library and every ancestor below the library
        /// node is expanded. Example: an item in folder B inside folder A needs both A and B
        /// expanded. The loop stops at the first collapsed ancestor.
        /// </summary>
        private bool GetIsVisibleInLibraryView(AssetViewModel item)
        {
            var isInLibraryView = item.InSelectedLibrary;
            var parent = item.Parent;
            while (parent != null
                   && parent.IsALibrary == false)
            {
                isInLibraryView = isInLibraryView && parent.IsExpanded;
                if (!isInLibraryView)
                {
                    break;
                }

                parent = parent.Parent;
            }

            return isInLibraryView;
        }

        /// <summary>
        /// Rectangle of the template part named treeviewItemGrid, used to bring just the row header
        /// into view. Without that part, a zero-size rectangle at the item's origin is returned.
        /// </summary>
        private Rect GetTreeViewItemHeaderRect(TreeViewItem treeViewItem)
        {
            var itemGrid = (FrameworkElement)treeViewItem.Template.FindName(NeverTranslateClass.NeverTranslate("treeviewItemGrid"), treeViewItem);
            if (itemGrid == null)
            {
                return new Rect();
            }

            return new Rect(0, 0, itemGrid.ActualWidth, itemGrid.ActualHeight);
        }
    }
}
