/*
 * Lets library tree items and the open area around them accept two kinds of drops: a string
 * payload holding a library format marker and a list of asset paths, and files dragged in from the
 * shell as FileDrop data. On attach, the behavior picks one of two private target classes,
 * depending on whether the element sits inside a TreeViewItem. Each target subscribes to its
 * element's DragEnter, DragOver, DragLeave and Drop events. DragEnter filters shell files by
 * extension into a per-target list, DragOver and Drop read that list, and DragLeave or Drop clears
 * it. Library drops go to the view model's selection state, and shell drops go to the main window
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFCamtasia.Library;
using WPFCamtasia.ToolPanel;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.LibraryManager;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.Helpers;
using NeverTranslateNS;

namespace WPFCamtasia.AttachedBehaviors
{
    public class AssetFolderDropBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Holds the TreeViewItemDragTarget or RootTreeViewDragTarget built for the element; each
        /// target does its work only through the event handlers it subscribes in its constructor.
        /// </summary>
        private object _behavioralObject;

        protected override void OnAttached()
        {
            // An ancestor TreeViewItem means the element belongs to a library item, so item-level
            // handling is used; otherwise the element is treated as the tree's open area, and
            // drops there pass no folder.
            var treeViewItem = AssociatedObject.FindVisualAncestor<TreeViewItem>();
            if (treeViewItem != null)
            {
                _behavioralObject = new TreeViewItemDragTarget(treeViewItem);
                return;
            }
            _behavioralObject = new RootTreeViewDragTarget(AssociatedObject);
        }

        /// <summary>
        /// True for a library-format drag, or when DragHelper.IsValidExplorerDrag accepts the
        /// attached element; every handler except the root Drop checks this first and ignores other
        /// drags.
        /// </summary>
        public static bool IsValidDrag(DragEventArgs e, FrameworkElement attachedElement)
        {
            return IsValidLibraryDrag(e) || DragHelper.IsValidExplorerDrag(attachedElement);
        }

        public static bool IsValidLibraryDrag(DragEventArgs e)
        {
            // Null data, or data without a string format, is rejected before the string is read,
            // so the cast and Contains below only run when a string format is present.
            if (e.Data == null || (!e.Data.GetDataPresent(DataFormats.StringFormat)))
                return false;

            // The marker may appear anywhere in the text; Drop later splits the same string on '*'
            // to get the asset paths.
            return e.Data.GetDataPresent(DataFormats.StringFormat) &&
                (e.Data.GetData(DataFormats.StringFormat) as string).Contains("CAMTASIA_STUDIO_LIBRARY_ASSET_FORMAT");
        }

        /// <summary>
        /// Handles drop and drag events occurring on tree view items and 
        /// inside the tree vie bounds but not directly over items
        /// </summary>
        private class TreeViewItemDragTarget
        {
            /// <summary>
            /// Milliseconds a drag must stay over a folder before FolderOpenTimerTick may expand
            /// it: 1500 ms is 1.5 seconds.
            /// </summary>
            private readonly int _folderOpenDelay = 1500;
            /// <summary>
            /// Polling interval, in milliseconds, of the timer that replays a deferred DragLeave
            /// once the pointer has really left the folder's bounds.
            /// </summary>
            private readonly int _dragLeaveDeferInterval = 250;

            /// <summary>
            /// The item whose drag events are subscribed; its DataContext supplies AssetVM.
            /// </summary>
            protected TreeViewItem _attachedTreeViewItem;
            /// <summary>
            /// Set only when FolderOpenTimerTick expanded the folder itself, so DragLeave collapses
            /// just the folders it opened and leaves folders the user had expanded alone.
            /// </summary>
            private bool _dragFolderOpened;
            private System.Windows.Threading.DispatcherTimer _folderOpenTimer;
            private System.Windows.Threading.DispatcherTimer _deferredDragLeaveTimer;
            /// <summary>
            /// The DragLeave arguments held while a leave is deferred; DeferredDragLeaveTimerTick
            /// replays them and then clears the field.
            /// </summary>
            private DragEventArgs _dragEventArgsCache;
            
            /// <summary>
            /// Shell file paths from the current drag whose extension is a libzip or an accepted
            /// media type, filled in DragEnter; DragOver and Drop treat an empty list as nothing to
            /// accept.
            /// </summary>
            private List<string> _ValidMediaFromExplorer = new List<string>();

            public TreeViewItemDragTarget(TreeViewItem item)
            {
                _attachedTreeViewItem = item;
                _attachedTreeViewItem.DragLeave += DragLeave;
                _attachedTreeViewItem.DragEnter += DragEnter;
                _attachedTreeViewItem.DragOver += DragOver;
                _attachedTreeViewItem.Drop += Drop;
            }

            /// <summary>
            /// Gets a value indicating if the mouse is inside the folder bounds
            /// </summary>
            private bool IsDragInsideFolderBounds()
            {
                // For a folder, the test uses the folder item's own descendant bounds, which
                // include its expanded children, so moving onto a child still counts as inside.
                // For a file, the bounds of the enclosing folder item are used instead. A hidden
                // item or a file with no parent gives false.
                if (!_attachedTreeViewItem.IsVisible)
                    return false;

                if (AssetVM.IsFolder)
                {
                    return VisualTreeHelper
                                .GetDescendantBounds(_attachedTreeViewItem)
                                .Contains(_attachedTreeViewItem.GetRelativeMousePosition());
                }

                if (AssetVM.Parent != null)
                {
                    var parent = VisualTreeHelper.GetParent(_attachedTreeViewItem)
                                                 .FindVisualAncestor<TreeViewItem>();
                    if (parent != null)
                    {
                        return VisualTreeHelper.GetDescendantBounds(parent)
                                               .Contains(parent.GetRelativeMousePosition());
                    }
                }

                return false;
            }

            /// <summary>
            /// Mirrors IsDragInsideFolderBounds: a folder item switches its own visual state, while
            /// a file item switches the state of its enclosing folder item, which is the folder
            /// Drop targets for a file. Nothing changes for a file without a parent.
            /// </summary>
            private void SetFolderVisualState(string stateName)
            {
                if (AssetVM.IsFolder)
                {
                    VisualStateManager.GoToState(_attachedTreeViewItem, stateName, VisualStateGlobalSettings.IsAnimationEnabled);
                    return;
                }

                if (AssetVM.Parent != null)
                {
                    var parent = VisualTreeHelper.GetParent(_attachedTreeViewItem)
                                                 .FindVisualAncestor<TreeViewItem>();
                    if (parent != null)
                    {
                        VisualStateManager.GoToState(parent, stateName, VisualStateGlobalSettings.IsAnimationEnabled);
                    }
                }
            }

            /// <summary>
            /// Null when no item is attached or its DataContext is not an AssetViewModel; the drag
            /// handlers expect an AssetViewModel here.
            /// </summary>
            private AssetViewModel AssetVM
            {
                get
                {
                    if (_attachedTreeViewItem == null)
                    {
                        return null;
                    }
                    return _attachedTreeViewItem.DataContext as AssetViewModel;
                }
            }

            /// <summary>
            /// Reapplies the folder highlight on every DragOver and marks the event handled only
            /// when there is something to accept, so a drag with no usable files still reaches
            /// other handlers.
            /// </summary>
            private void DragOver(object sender, DragEventArgs e)
            {
                if (IsValidDrag(e, _attachedTreeViewItem) == false)
                    return;

                SetFolderVisualState(NeverTranslateClass.NeverTranslate("MySelected"));
                if (IsValidLibraryDrag(e) || _ValidMediaFromExplorer.Any())
                {
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Clears the hover flag first, then decides whether the drag really left: a DragLeave
            /// can arrive while the pointer is still within the folder, for instance over one of
            /// its children, and the bounds test keeps such a leave from clearing the folder state.
            /// </summary>
            private void DragLeave(object sender, DragEventArgs e)
            {
                AssetVM.IsDragOverAsset = false;

                if (IsDragInsideFolderBounds())
                {
                    // Only folders defer, and only one deferral timer runs at a time; a further
                    // leave while one is pending is ignored, because the timer will replay the
                    // first cached leave.
                    if (AssetVM.IsFolder && _deferredDragLeaveTimer == null)
                    {
                        _dragEventArgsCache = e;
                        _deferredDragLeaveTimer = new System.Windows.Threading.DispatcherTimer();
                        _deferredDragLeaveTimer.Interval = TimeSpan.FromMilliseconds(_dragLeaveDeferInterval);
                        _deferredDragLeaveTimer.Tick += DeferredDragLeaveTimerTick;
                        _deferredDragLeaveTimer.Start();
                    }
                    return;
                }
                // A real leave forgets the filtered files and stops both timers, including a
                // pending deferral, which ends the replay loop; it then restores the unselected
                // visual state.
                _ValidMediaFromExplorer.Clear();
                KillTimers();

                SetFolderVisualState(NeverTranslateClass.NeverTranslate("MyUnSelected"));

                // Collapses the folder only if the hover timer expanded it during this drag.
                if (_dragFolderOpened)
                {
                    _dragFolderOpened = false;
                    _attachedTreeViewItem.IsExpanded = false;
                }
            }

            /// <summary>
            /// Runs on each entry into the item: sets the hover flag, arms the folder-open timer
            /// and rebuilds the filtered shell file list that DragOver and Drop rely on.
            /// </summary>
            private void DragEnter(object sender, DragEventArgs e)
            {
                if (IsValidDrag(e, _attachedTreeViewItem) == false)
                    return;

                AssetVM.IsDragOverAsset = true;

                // The null check keeps a repeated DragEnter from starting a second timer while one
                // is already counting down.
                if (AssetVM.IsFolder && _folderOpenTimer == null)
                {
                    _folderOpenTimer = new System.Windows.Threading.DispatcherTimer();
                    _folderOpenTimer.Interval = TimeSpan.FromMilliseconds(_folderOpenDelay);
                    _folderOpenTimer.Tick += FolderOpenTimerTick;
                    _folderOpenTimer.Start();
                }

                // FileDrop data is a string array of paths; a library drag carries none, so the
                // list is left untouched in that case.
                var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                // don't drop unsupported files from explorer.
                if (files != null)
                {
                    _ValidMediaFromExplorer.Clear();
                    foreach (string item in files)
                    {
                        if (LibraryHelper.HasValidLibzipExtension(item) || DragHelper.IsValidMediaFileExtension(item, false))
                        {
                            _ValidMediaFromExplorer.Add(item);
                        }
                    }
                }

                // Copy is the only effect offered, and it is set only for a library drag or when
                // at least one shell file passed the filter.
                if (IsValidLibraryDrag(e) || _ValidMediaFromExplorer.Any())
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Fires once after the hover delay; the timer is torn down before expanding so it does
            /// not tick again.
            /// </summary>
            private void FolderOpenTimerTick(object sender, EventArgs e)
            {
                // KillTimers may already have cleared the field, and a late tick then does
                // nothing.
                if (_folderOpenTimer == null)
                    return;

                _folderOpenTimer.Tick -= FolderOpenTimerTick;
                _folderOpenTimer.Stop();
                _folderOpenTimer = null;

                // Only a collapsed folder is expanded and flagged, so a folder the user opened
                // stays open after DragLeave.
                if (_attachedTreeViewItem.IsExpanded == false)
                {
                    _attachedTreeViewItem.IsExpanded = true;
                    _dragFolderOpened = true;
                }
            }

            /// <summary>
            /// Unhooks, stops and nulls both timers; the null fields are what let DragEnter and
            /// DragLeave create fresh timers on the next drag.
            /// </summary>
            private void KillTimers()
            {
                if (_folderOpenTimer != null)
                {
                    _folderOpenTimer.Tick -= FolderOpenTimerTick;
                    _folderOpenTimer.Stop();
                    _folderOpenTimer = null;
                }

                if (_deferredDragLeaveTimer != null)
                {
                    _deferredDragLeaveTimer.Tick -= DeferredDragLeaveTimerTick;
                    _deferredDragLeaveTimer.Stop();
                    _deferredDragLeaveTimer = null;
                }
            }

            /// <summary>
            /// Polls every 250 ms while a folder leave is deferred. Once the pointer is outside the
            /// folder bounds, it replays DragLeave with the cached arguments, and that call's
            /// KillTimers stops this timer.
            /// </summary>
            private void DeferredDragLeaveTimerTick(object sender, EventArgs e)
            {
                if (_dragEventArgsCache != null && IsDragInsideFolderBounds() == false)
                {
                    DragLeave(sender, _dragEventArgsCache);
                    _dragEventArgsCache = null;
                }
            }

            /// <summary>
            /// Clears the hover flag, timers and highlight before acting; _dragFolderOpened is left
            /// as it is, so a folder expanded by hovering stays expanded after a drop.
            /// </summary>
            private void Drop(object sender, DragEventArgs e)
            {
                if (IsValidDrag(e, _attachedTreeViewItem) == false)
                    return;

                AssetVM.IsDragOverAsset = false;

                KillTimers();
                SetFolderVisualState(NeverTranslateClass.NeverTranslate("MyUnSelected"));

                if (IsValidLibraryDrag(e))
                {
                    // Expected string format:
                    // CAMTASIA_STUDIO_LIBRARY_ASSET_FORMAT,%itemname% * path valuePairs
                    // Where the first item in the array is always CAMTASIA_STUDIO_LIBRARY_ASSET_FORMAT
                    // This can be used to guarantee the correct format for the drag (is_libray = itemFromLibrary[0]=CAMTASIA_STUDIO_LIBRARY_ASSET_FORMAT)
                    var itemFromLibrary = (e.Data.GetData(DataFormats.StringFormat) as string).Split(new char[] { '*' });
                    // A marker-led string with two '*' separators splits into three parts: the
                    // descriptor and two paths. Fewer than two parts means there are no paths, and
                    // the drop does nothing.
                    if (itemFromLibrary.Length >= 2)
                    {
                        // Remove the format descriptor
                        var clippedFromLibrary = new string[itemFromLibrary.Length - 1];
                        // Copying from index 1 drops the descriptor; with three parts, the copy
                        // holds the two paths.
                        Array.Copy(itemFromLibrary, 1, clippedFromLibrary, 0, itemFromLibrary.Length - 1);
                        if (clippedFromLibrary.Length != 0)
                        {
                            // Dropping a file onto itself is refused: if any dragged path equals
                            // this file's ItemPath, the event is handled and nothing is dropped. A
                            // folder target skips this check.
                            foreach (var path in clippedFromLibrary)
                            {
                                // Trying to drag an asset onto the same asset / onto the same parent
                                if (AssetVM.IsFolder == false && AssetVM.ItemPath.Equals(path))
                                {
                                    e.Handled = true;
                                    return;
                                }
                            }
                            // The selection state's current selection is what gets dropped, and
                            // the parsed paths serve only the self-drop check; the target is the
                            // folder itself or, for a file, its parent.
                            AssetVM.SelectionState.DropSelectedOntoItem(AssetVM.IsFolder ? AssetVM : AssetVM.Parent);
                        }
                        return;
                    }
                }
                else // Valid drag and drop from explorer
                {
                    // Only files that passed DragEnter's filter are used; an empty list ends the
                    // drop without marking it handled.
                    if (_ValidMediaFromExplorer.Any() == false) { return; }

                    // The main window view model is reached through the visual tree; if that
                    // DataContext is another type, the null-conditional calls below import
                    // nothing.
                    var mainWindowViewModel = _attachedTreeViewItem.FindVisualAncestor<MainWindow>().DataContext as MainWindowViewModel;

                    var validMedia = new List<string>();

                    // Libzip files are passed one per call to DropLibzipsFromExplorer; every other
                    // accepted file goes into a single batch.
                    foreach (var item in _ValidMediaFromExplorer)
                    {
                        if (LibraryHelper.HasValidLibzipExtension(item))
                        {
                            mainWindowViewModel?.DropLibzipsFromExplorer(new List<string>() { item });
                            continue;
                        }
                        validMedia.Add(item);
                    }

                    if (validMedia.Any())
                    {
                        // The destination folder name is the target folder's own name, a file's
                        // parent's name, or an empty string for a file with no parent.
                        var parent = AssetVM.IsFolder ? AssetVM : AssetVM.Parent;
                        mainWindowViewModel?.DropFromExplorerToLibrary(validMedia, (parent == null) ? String.Empty : parent.ItemName);
                    }

                    _ValidMediaFromExplorer.Clear();

                    e.Handled = true;

                    return;

                }
            }
        }

        /// <summary>
        /// Handles drop and drag events occurring on the scroll viewer
        /// </summary>
        private class RootTreeViewDragTarget
        {
            /// <summary>
            /// The element the behavior was attached to outside any TreeViewItem; its DataContext
            /// is read both as LibraryViewModel and as ISelectionState.
            /// </summary>
            private readonly FrameworkElement _attachedRootElement;
            /// <summary>
            /// The same kind of filtered shell path list as in the item target, kept separately for
            /// each root element.
            /// </summary>
            private List<string> _ValidMediaFromExplorer = new List<string>();

            public RootTreeViewDragTarget(FrameworkElement item)
            {
                _attachedRootElement = item;
                _attachedRootElement.Drop += Drop;
                _attachedRootElement.DragOver += DragOver;
                _attachedRootElement.DragEnter += DragEnter;
                _attachedRootElement.DragLeave += DragLeave;
            }

            private LibraryViewModel LibraryVM
            {
                get
                {
                    if (_attachedRootElement == null)
                    {
                        return null;
                    }
                    return _attachedRootElement.DataContext as LibraryViewModel;
                }
            }

            /// <summary>
            /// Any leave from the root area clears the hover flag and the filtered files; unlike
            /// the item target, there is no bounds test or deferral here.
            /// </summary>
            private void DragLeave(object sender, DragEventArgs e)
            {
                LibraryVM.IsDragOverLibrary = false;
                _ValidMediaFromExplorer.Clear();
            }
            /// <summary>
            /// Unlike the item handlers, no IsValidDrag check runs first; the hover flag is cleared
            /// for any drop.
            /// </summary>
            private void Drop(object sender, DragEventArgs e)
            {
                LibraryVM.IsDragOverLibrary = false;
                if (IsValidLibraryDrag(e))
                {
                    var selectionState = _attachedRootElement.DataContext as ISelectionState;
                    if (selectionState == null)
                        return;

                    // A null target is passed here, where the item target passes a folder view
                    // model.
                    selectionState.DropSelectedOntoItem(null);
                    e.Handled = true;
                    return;
                }
                // Valid drag and drop from explorer
                if (_ValidMediaFromExplorer.Any() == false) { return; }

                // Shell files are split as in the item target, with libzips one per call and other
                // media in one batch; the folder name is an empty string, the same value the item
                // target uses for a file with no parent.
                var mainWindowViewModel = _attachedRootElement.FindVisualAncestor<MainWindow>().DataContext as MainWindowViewModel;

                var validMedia = new List<string>();

                foreach (var item in _ValidMediaFromExplorer)
                {
                    if (LibraryHelper.HasValidLibzipExtension(item))
                    {
                        mainWindowViewModel?.DropLibzipsFromExplorer(new List<string>() { item });
                        continue;
                    }
                    validMedia.Add(item);
                }
                if (validMedia.Any())
                {
                    mainWindowViewModel?.DropFromExplorerToLibrary(validMedia, String.Empty);
                }

                _ValidMediaFromExplorer.Clear();

                e.Handled = true;
            }

            /// <summary>
            /// Accepts drags the same way as the item target, but without any visual state change.
            /// </summary>
            private void DragOver(object sender, DragEventArgs e)
            {
                if (IsValidDrag(e, _attachedRootElement) == false)
                    return;

                if (IsValidLibraryDrag(e) || _ValidMediaFromExplorer.Any())
                {
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Sets IsDragOverLibrary and rebuilds the filtered list as the item target does,
            /// offering Copy only when something is accepted.
            /// </summary>
            private void DragEnter(object sender, DragEventArgs e)
            {
                if (IsValidDrag(e, _attachedRootElement) == false)
                    return;

                LibraryVM.IsDragOverLibrary = true;

                var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                // don't drop unsupported files from explorer.
                if (files != null)
                {
                    _ValidMediaFromExplorer.Clear();
                    foreach (string item in files)
                    {
                        if (LibraryHelper.HasValidLibzipExtension(item) || DragHelper.IsValidMediaFileExtension(item,false))
                        {
                            _ValidMediaFromExplorer.Add(item);
                        }
                    }
                }

                if (IsValidLibraryDrag(e) || _ValidMediaFromExplorer.Any())
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
            }
        }

    }
}
