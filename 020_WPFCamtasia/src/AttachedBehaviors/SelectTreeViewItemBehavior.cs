/*
 * Drives selection in the library TreeView through preview mouse and key events, so it runs before
 * the TreeView's own handling. Mouse down records the item hit, sets the shift-range anchor and
 * selects; mouse up acts only on that same item and finishes toggles and reselection. A further
 * click on the one selected item starts a timer of the system double-click length, and the item
 * enters rename mode unless another click stops the timer first. Arrow keys expand or collapse
 * folders, and they move or stretch the selection along a flattened list of visible items built by
 * BuildVisualList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline;
using System.Windows.Interactivity;
using NeverTranslateNS;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Handles mouse and keyboard selection, renaming and expanding of library tree view items.
    /// </summary>
    internal class SelectTreeViewItemBehavior : Behavior<TreeView>
    {
        /// <summary>
        /// Name of the folder expander ToggleButton as passed through NeverTranslate; IsExpander
        /// compares against it.
        /// </summary>
        private readonly string _assetFolderExpanderName = NeverTranslateClass.NeverTranslate("Expander");
        /// <summary>
        /// A WinForms timer whose interval is set to the system double-click time; its Tick turns
        /// on renaming for _assetViewModelItemClicked.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timerToWatchForDblClick = new System.Windows.Forms.Timer();

        private TreeView _attachedElement;
        /// <summary>
        /// Whether the item under the mouse was already selected at mouse down; mouse up uses it to
        /// decide on deselection.
        /// </summary>
        private bool _wasSelected;
        /// <summary>
        /// Item hit at mouse down; mouse up ignores a release that lands on a different item.
        /// </summary>
        private AssetViewModel _origSourceHit;
        /// <summary>
        /// Anchor for shift ranges and arrow navigation; mouse down updates it only without Shift,
        /// and arrow moves set it to the newly reached item.
        /// </summary>
        private BinItemViewModel _lastItemSelected;
        /// <summary>
        /// True when mouse down hit the sole selected item with no multi-select key held and no
        /// rename active, marking a click that may start a rename.
        /// </summary>
        private bool _isSecondClickOfTwoClickSequence;
        private AssetViewModel _assetViewModelItemClicked;

        private LibraryViewModel LibraryVM
        {
            get { return _attachedElement.DataContext as LibraryViewModel; }
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.PreviewMouseDown += AttachedElementPreviewMouseDown;
            _attachedElement.PreviewMouseUp += AttachedElementPreviewMouseUp;
            _attachedElement.PreviewKeyDown += OnPreviewKeyDown;
        }

        /// <summary>
        /// Fires once when no second click arrived in time; with a null item, it only disarms the
        /// timer.
        /// </summary>
        private void TimerToWatchForDblClickTick(object sender, EventArgs e)
        {
            _timerToWatchForDblClick.Stop();
            if (_assetViewModelItemClicked != null)
            {
                _assetViewModelItemClicked.IsRenaming = true;
            }
        }

        /// <summary>
        /// Trace: a first click selects an item and arms the timer with null, so a quick second
        /// click finds the timer running and stops it, which is a double-click with no rename. A
        /// later single click on the now selected item arms the timer with that item, and if no
        /// click follows within DoubleClickTime, the tick starts renaming.
        /// </summary>
        private void StartWatchingForDoubleClick(AssetViewModel itemClicked)
        {
            _assetViewModelItemClicked = itemClicked;
            if (_timerToWatchForDblClick.Enabled)
            {
                _timerToWatchForDblClick.Stop();
                return;
            }
            _timerToWatchForDblClick.Tick += TimerToWatchForDblClickTick;
            _timerToWatchForDblClick.Interval = System.Windows.Forms.SystemInformation.DoubleClickTime;
            _timerToWatchForDblClick.Start();
        }

        private void AttachedElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(e.OriginalSource is FrameworkElement))
            {
                return;
            }
            var item = (e.OriginalSource as FrameworkElement).DataContext as AssetViewModel;
            // Press and release must hit the same item, so dragging from one item to another does
            // not change selection here.
            if (item != _origSourceHit)
            {
                return;
            }
            if ((e.ChangedButton == MouseButton.Left) && (item != null))
            {
                // Any left release on the single selected item arms the timer; the item itself is
                // passed only when mouse down marked the click as a possible rename.
                if (LibraryVM.IsSingleItemSelected && item.IsSelected)
                {
                    if (_isSecondClickOfTwoClickSequence)
                    {
                        StartWatchingForDoubleClick(item);
                        _isSecondClickOfTwoClickSequence = false;
                    }
                    else
                    {
                        StartWatchingForDoubleClick(null);
                    }
                }
                // An item that was already selected changes on release rather than on press, so
                // pressing it keeps a multi-selection intact while the button is down. On release,
                // Ctrl toggles it off; otherwise all other items are cleared.
                if (_wasSelected && !Util.IsShiftKeyDown())
                {
                    if (Util.IsControlKeyDown())
                    {
                        item.IsSelected = false;
                    }
                    else
                    {
                        LibraryVM.ClearSelectedItems(item);
                    }
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                // A right click on empty space clears everything; on an item, it adds the item
                // without clearing the others.
                if (item == null)
                {
                    LibraryVM.ClearSelectedItems(null);
                }
                else
                {
                    item.IsSelected = true;
                }
            }
            // Resetting here keeps a later release from reusing this press's state.
            _origSourceHit = null;
            _wasSelected = false;
        }

        /// <summary>
        /// True for the named expander ToggleButton itself or for anything inside it.
        /// </summary>
        private bool IsExpander(FrameworkElement toTest)
        {
            if (toTest == null)
            {
                return false;
            }
            if (toTest is System.Windows.Controls.Primitives.ToggleButton && toTest.Name.Equals(_assetFolderExpanderName))
            {
                return true;
            }
            var toggleButtonAncestor = toTest.FindVisualAncestor<System.Windows.Controls.Primitives.ToggleButton>();
            return toggleButtonAncestor != null && toggleButtonAncestor.Name.Equals(_assetFolderExpanderName);
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus is taken so the key handler receives arrow keys after a click.
            if (!_attachedElement.IsKeyboardFocusWithin)
            {
                _attachedElement.Focus();
            }
            if (!(e.OriginalSource is FrameworkElement))
            {
                return;
            }
            var item = (e.OriginalSource as FrameworkElement).DataContext as AssetViewModel;
            _origSourceHit = item;
            // A shift-click keeps the old anchor so the range stretches from it; any other press
            // moves the anchor, to null on empty space.
            if (!Util.IsShiftKeyDown())
            {
                _lastItemSelected = item;
            }
            if (item == null)
            {
                return;
            }
            // A click on a folder's expander only expands or collapses it; selection is left
            // untouched.
            if (item.IsFolder && IsExpander(e.OriginalSource as FrameworkElement))
            {
                return;
            }
            _isSecondClickOfTwoClickSequence = LibraryVM.IsSingleItemSelected && item.IsSelected && !Util.IsMultipleSelectionKeyDown() && !item.IsRenaming;
            _wasSelected = item.IsSelected;
            if (Util.IsShiftKeyDown())
            {
                ShiftSelect(item);
                return;
            }
            // An unselected item is selected at once, replacing the selection unless Ctrl adds to
            // it; an already selected item waits for mouse up.
            if (_wasSelected == false)
            {
                if (Util.IsControlKeyDown() == false)
                {
                    LibraryVM.ClearSelectedItems(null);
                }
                item.IsSelected = true;
            }
        }

        private void ShiftSelect(AssetViewModel itemClickedOn)
        {
            // Example: with the anchor at index 2 of the visible list and the click at index 5,
            // items 2 to 5 end up selected; a click above the anchor works the same with the
            // bounds swapped. Clearing first makes a new shift-click replace the previous range,
            // and an anchor not in the list counts as index 0.
            LibraryVM.ClearSelectedItems(itemClickedOn);
            var list = new List<TreeViewItem>();
            BuildVisualList(_attachedElement, _attachedElement.Items, list);
            if (list.Count <= 0)
            {
                return;
            }
            int firstIndex = IndexInList(list, _lastItemSelected);
            if (firstIndex < 0)
            {
                firstIndex = 0;
            }
            int secondIndex = IndexInList(list, itemClickedOn);
            if (secondIndex < 0)
            {
                return;
            }
            int minIndex = Math.Min(firstIndex, secondIndex);
            int maxIndex = Math.Max(firstIndex, secondIndex);
            for (int ii = minIndex; ii <= maxIndex; ++ii)
            {
                var viewModel = list[ii].DataContext as BinItemViewModel;
                viewModel.IsSelected = true;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right are ignored during a rename so the text editor keeps them; with Ctrl,
            // the change applies to all folders in LibraryVM.Items, otherwise to the selected
            // folders.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                if (!LibraryVM.IsRenaming)
                {
                    if (Util.IsControlKeyDown())
                    {
                        ExpandAllItems(e.Key == Key.Right);
                    }
                    else
                    {
                        ExpandSelectedItems(e.Key == Key.Right);
                    }
                    e.Handled = true;
                }
            }

            // Up and Down are likewise left to the rename editor; otherwise they replace the
            // TreeView's own navigation.
            if (!LibraryVM.IsRenaming)
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    MoveSelectionViaKeyPress(e);
                    e.Handled = true;

                }
            }
        }

        private void MoveSelectionViaKeyPress(KeyEventArgs e)
        {
            var list = new List<TreeViewItem>();
            BuildVisualList(_attachedElement, _attachedElement.Items, list);

            if (list.Count <= 0)
            {
                return;
            }

            // With no anchor in the list, IndexInList gives -1, so Down moves to index 0 and Up
            // leaves the selection alone.
            int itemIndex = IndexInList(list, _lastItemSelected);
            int nextItemIndex = (e.Key == Key.Up) ? itemIndex - 1 : itemIndex + 1;

            if ((nextItemIndex < 0) || (nextItemIndex >= list.Count))
            {
                return;
            }

            var selectedItem = list[nextItemIndex].DataContext as BinItemViewModel;
            if (selectedItem == null)
            {
                return;
            }
            if (Util.IsShiftKeyDown())
            {
                var minIndex = list.Count;
                var maxIndex = 0;
                foreach (var index in LibraryVM.SelectedItems.Select(item => IndexInList(list, item)))
                {
                    minIndex = Math.Min(index, minIndex);
                    maxIndex = Math.Max(index, maxIndex);
                }
                // If the selected indices have gaps or the anchor is not at one end, the selection
                // restarts as the anchor plus the next item. If the next item is inside the range,
                // the anchor is deselected, which shrinks it; otherwise the next item is added.
                // Example: with items 2 to 4 selected and the anchor at 4, Down selects 5, while
                // Up deselects 4 and makes 3 the anchor.
                if ((maxIndex - minIndex + 1 > LibraryVM.SelectedItems.Count) || ((itemIndex == maxIndex) == false && (itemIndex == minIndex) == false))
                {
                    LibraryVM.ClearSelectedItems(_lastItemSelected);
                    selectedItem.IsSelected = true;
                }
                else if (nextItemIndex >= minIndex && nextItemIndex <= maxIndex)
                {
                    if (_lastItemSelected != null)
                    {
                        _lastItemSelected.IsSelected = false;
                    }
                }
                else
                {
                    selectedItem.IsSelected = true;
                }
            }
            else
            {
                LibraryVM.ClearSelectedItems(list[nextItemIndex].DataContext as BinItemViewModel);
                selectedItem.IsSelected = true;
            }
            // Scrolls the new item into view and makes it the anchor for the next key press.
            list[nextItemIndex].BringIntoView();
            _lastItemSelected = selectedItem;
        }

        /// <summary>
        /// Matches containers by DataContext reference and returns -1 when no container holds that
        /// view model, including for null.
        /// </summary>
        private static int IndexInList(IList<TreeViewItem> list, object viewModel)
        {
            return list.IndexOf(list.FirstOrDefault(item => item.DataContext == viewModel));
        }

        private void ExpandSelectedItems(bool shouldExpand)
        {
            foreach (
                AssetViewModel item in LibraryVM.SelectedItems.OfType<AssetViewModel>().Where(item => item.IsFolder))
            {
                // The tree's own generator only returns containers for its direct items, so nested
                // folders resolve to null and are skipped.
                var treeViewItem = _attachedElement.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                {
                    treeViewItem.IsExpanded = shouldExpand;
                }
            }
        }

        private void ExpandAllItems(bool shouldExpand)
        {
            foreach (
                AssetViewModel item in LibraryVM.Items.OfType<AssetViewModel>().Where(item => item.IsFolder))
            {
                // The same lookup as ExpandSelectedItems, applied to every folder in
                // LibraryVM.Items; only direct items of the tree get a container.
                var treeViewItem = _attachedElement.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                {
                    treeViewItem.IsExpanded = shouldExpand;
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first, adding each visible realized container before its children,
        /// so the list follows the on-screen top-to-bottom order; children of a collapsed folder
        /// have no visible container and are left out.
        /// </summary>
        private void BuildVisualList(ItemsControl parent, IEnumerable items, IList<TreeViewItem> list)
        {
            foreach (AssetViewModel item in items.OfType<AssetViewModel>())
            {
                var generator = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (generator != null && generator.IsVisible)
                {
                    list.Add(generator);
                    BuildVisualList(generator, item.Children, list);
                }
            }
        }
    }
}
