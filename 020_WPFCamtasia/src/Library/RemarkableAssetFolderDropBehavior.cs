/*
 * A WPF behavior for drag-and-drop onto the Remarkable library tree, attached either to the
 * library background or to an item whose DataContext is an asset. Drag events decide whether the
 * data is an internal library drag or a file drop from Explorer, highlight the matching drop zone
 * and mark the element as dragged over. Two timers expand a hovered folder after a pause and
 * collapse it again after the drag leaves. Drop moves selected assets or imports the dropped files
 * into the resolved folder. The library view model is looked up once on Loaded and cached, and the
 * drop and highlight paths rely on it being there.
 */
using WPFCommonFiles.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Threading;
using NeverTranslateNS;
using WPFCamtasia.ToolPanel;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Handlers read AssetVM live from the DataContext on each event, so one instance keeps working
    /// when the element's DataContext changes.
    /// </summary>
    public class RemarkableAssetFolderDropBehavior : Behavior<FrameworkElement>
    {
        //enables mockable dependency injection.
        public class DelayTimer
        {
            /// <summary>
            /// A DispatcherTimer raises Tick on the UI thread and repeats until stopped, so each
            /// tick handler below stops its own timer to act only once.
            /// </summary>
            private DispatcherTimer _timer;
            /// <summary>
            /// Wires the tick handler once; the timer does not run until Start is called.
            /// </summary>
            public DelayTimer(int intervalInMsec, EventHandler tickHandler)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = System.TimeSpan.FromMilliseconds(intervalInMsec);
                _timer.Tick += tickHandler;
            }

            public void Start()
            {
                _timer.Start();
            }

            public void Stop()
            {
                _timer.Stop();
            }
        }
        /// <summary>
        /// Null when the element is the library background or carries any other DataContext; many
        /// branches below use that null to tell the background from an asset item.
        /// </summary>
        private AssetViewModel AssetVM => AssociatedObject.DataContext as AssetViewModel;

        private bool IsAttachedToLibraryBackground => AssociatedObject.DataContext is RemarkableLibraryViewModel;

        /// <summary>
        /// Every event handler returns early when this is true, so items whose DataContext reports
        /// this marker text never react to drags.
        /// </summary>
        private bool IsDisconnectedObject => AssociatedObject.DataContext.ToString() == NeverTranslateClass.NeverTranslate("DisconnectedItem");
        
        /// <summary>
        /// Set once by ResolveLibraryViewModel on Loaded; Drop, DragLeave and the highlight code
        /// dereference it.
        /// </summary>
        private RemarkableLibraryViewModel _libraryVM;
        
        /// <summary>
        /// Collapse waits 400 ms and expand waits 800 ms, so a folder opens only after a longer
        /// hover than it takes to close.
        /// </summary>
        private DelayTimer _folderCollapseTimer;
        private DelayTimer _folderExpandTimer;

        public RemarkableAssetFolderDropBehavior()
        {
            _folderCollapseTimer = new DelayTimer(400, FolderCollapseTimerTick);
            _folderExpandTimer = new DelayTimer(800, FolderExpandTimerTick);
        }

        /// <summary>
        /// The view model lookup is deferred to Loaded because the DataContext and the visual
        /// ancestors may not be in place when the behavior attaches.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Drop += Drop;
            AssociatedObject.DragOver += DragOver;
            AssociatedObject.DragEnter += DragEnter;
            AssociatedObject.DragLeave += DragLeave;

            AssociatedObject.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResolveLibraryViewModel();
        }

        /// <summary>
        /// Lookup order is the element's own DataContext (the background case), then the
        /// DataContext of the ancestor TreeView with the given name; if neither gives a library
        /// view model it throws. Once found, later calls return at once.
        /// </summary>
        private void ResolveLibraryViewModel()
        {
            if (_libraryVM != null) return;

            //ViewModel available directly as closest dataContext object
            _libraryVM = AssociatedObject.DataContext as RemarkableLibraryViewModel;
            if (_libraryVM != null) return;

            //ViewModel available via DataContext of ancestor treeView
            var treeView = AssociatedObject.FindVisualAncestor<TreeView>(ancestor => (ancestor as TreeView).Name == NeverTranslateClass.NeverTranslate("RemarkableLibraryTreeView"));
            _libraryVM = treeView?.DataContext as RemarkableLibraryViewModel;
            if (_libraryVM != null) return;


            if (_libraryVM == null) throw new System.InvalidOperationException(NeverTranslateClass.NeverTranslate("Unable to resolve the library ViewModel from RemarkableAssetFolderDropBehavior"));
        }

        /// <summary>
        /// Only asset items start the collapse timer; the background has nothing to collapse.
        /// </summary>
        private void DelayCollapseFolder()
        {
            if (AssetVM != null)
            {
                _folderCollapseTimer.Start();
            }
        }

        /// <summary>
        /// Stopping first makes this a one-shot delay, even when one of the early returns below is
        /// taken.
        /// </summary>
        private void FolderCollapseTimerTick(object sender, System.EventArgs e)
        {
            _folderCollapseTimer.Stop();

            if (AssetVM == null) return; //sometimes gets garbage collected if left open.

            var assetContainer = AssociatedObject.FindVisualAncestor<TreeViewItem>();
            if (assetContainer == null) return;

            if (ShouldCollapseFolder(AssetVM, assetContainer))
            {
                AssetVM.IsDragExpanded = false;
            }
        }

        /// <summary>
        /// A folder stays open while the mouse is over it or below it. For a file item the test
        /// uses the enclosing folder's container instead; GetParent steps above the item's own
        /// TreeViewItem so the ancestor search finds the folder, not the item itself.
        /// </summary>
        private bool ShouldCollapseFolder(AssetViewModel assetVM, TreeViewItem treeViewItem)
        {
            if (assetVM.IsDragExpanded == false) return false;
            if (treeViewItem.IsVisible == false) return false;
            // assets are virtualized, we don't want to throw an invalid operation exception

            if (assetVM.IsFolder)
            {
                if (IsMouseInsideFolderBoundsOrBelow(treeViewItem)) { return false; }
            }
            else if (assetVM.Parent != null)
            {
                var parentFolderVisual = VisualTreeHelper.GetParent(treeViewItem).FindVisualAncestor<TreeViewItem>();
                if (parentFolderVisual != null && IsMouseInsideFolderBoundsOrBelow(parentFolderVisual)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Bounds and mouse position share the folder's coordinates. With bounds spanning Y 0 to
        /// 120, a mouse at Y 60 is inside and at Y 150 is below, so both return true; at Y -10 it
        /// is above and returns false.
        /// </summary>
        private bool IsMouseInsideFolderBoundsOrBelow(TreeViewItem folder)
        {
            var folderBound = VisualTreeHelper.GetDescendantBounds(folder);
            var mousePosition = folder.GetRelativeMousePosition();

            if (mousePosition.Y > folderBound.Bottom) return true;
            if (folderBound.Contains(mousePosition)) return true;
            return false;
        }

        /// <summary>
        /// Both timers are stopped before the drop is handled, so a pending expand or collapse
        /// cannot fire once the drop is done.
        /// </summary>
        private void Drop(object sender, DragEventArgs e)
        {
            if (IsDisconnectedObject) { return; }

            if (!IsValidDrag(e, AssociatedObject)) { return; }

            IsDragOverLibrary = false;

            _folderExpandTimer.Stop();
            _folderCollapseTimer.Stop();

            // The target is resolved before the branch because only the Explorer path and the
            // asset-item case of the library path use it.
            AssetViewModel targetAsset = GetDropFolder();

            // An internal library drag is checked first and wins over an Explorer file drop if
            // both formats are present.
            if (IsValidLibraryDrag(e))
            {
                if (AssetVM != null)
                {
                    AssetVM?.SelectionState?.DropSelectedOntoItem(targetAsset);
                }
                else
                {
                    // If the user drops onto blank space in the library, don't pass in a target asset - just let the folders get pushed to the library root
                    _libraryVM.DropSelectedOntoItem(null);
                }
            }
            else if (IsValidExplorerDrag(e, AssociatedObject))
            {
                DropFilesFromExplorer(e, targetAsset);
            }

            // Highlights are cleared and the event handled on every valid drop, so enclosing
            // elements with the same behavior do not process it again.
            _libraryVM.ClearAllDropZoneBorders();
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// A folder is its own target, a file targets its parent (null when it has none), and the
        /// background targets the currently selected library.
        /// </summary>
        private AssetViewModel GetDropFolder()
        {
            if (AssetVM != null)
            {
                return AssetVM.IsFolder ? AssetVM : AssetVM.Parent;

            }
            else
            {
                return _libraryVM.SelectedLibrary;
            }
        }

        /// <summary>
        /// Dropped files are split by extension into media files and libzips and passed to the main
        /// window's view model. Media files are imported only when there is a target folder, while
        /// libzips are imported whether or not there is a target.
        /// </summary>
        private void DropFilesFromExplorer(DragEventArgs e, AssetViewModel targetAsset)
        {
            var mainWindow = AssociatedObject.FindVisualAncestor<MainWindow>();
            var mainWindowVM = mainWindow.DataContext as MainWindowViewModel;

            // Media files
            var mediafilesToBeDropped = new List<string>();
            var libzipsToBeDropped = new List<string>();

            foreach (string filename in e.Data.GetData(DataFormats.FileDrop) as string[])
            {
                if (LibraryHelper.HasValidLibzipExtension(filename))
                {
                    libzipsToBeDropped.Add(filename);
                }

                if (DragHelper.IsValidMediaFileExtension(filename, false))
                {
                    mediafilesToBeDropped.Add(filename);
                }
            }

            if (mediafilesToBeDropped.Any() && targetAsset != null)
            {
                mainWindowVM?.DropFromExplorerToLibrary(mediafilesToBeDropped, targetAsset.FullItemPath);
            }

            if (libzipsToBeDropped.Any())
            {
                mainWindowVM?.DropLibzipsFromExplorer(libzipsToBeDropped);
            }
        }

        /// <summary>
        /// Leaving a folder only schedules its collapse; FolderCollapseTimerTick still checks the
        /// mouse position before closing it.
        /// </summary>
        private void DragLeave(object sender, DragEventArgs e)
        {
            if (IsDisconnectedObject) { return; }

            _folderExpandTimer.Stop();
            IsDragOverLibrary = false;
            ShowDropZoneHighlight(false);

            if (AssetVM != null && AssetVM.IsFolder)
            {
                DelayCollapseFolder();
            }
        }

        private void DragOver(object sender, DragEventArgs e)
        {
            if (IsDisconnectedObject) { return; }
            if (!IsValidDrag(e, AssociatedObject)) { return; }

            // Effects is left as it is; this only marks a valid drag as handled.
            e.Handled = true; //prevent parents from showing DragOver and the double highlight
        }

        /// <summary>
        /// Invalid drags return before any expand timer, highlight or drag-over flag is set.
        /// </summary>
        private void DragEnter(object sender, DragEventArgs e)
        {
            if (IsDisconnectedObject) { return; }

            if (!IsValidDrag(e, AssociatedObject)) { return; }

            DelayExpandFolder();
            ShowDropZoneHighlight(true);
            IsDragOverLibrary = true;
            e.Handled = true; //prevent parents from showing DragOver and the double highlight
        }

        /// <summary>
        /// Only folders that are not already expanded start the expand timer.
        /// </summary>
        private void DelayExpandFolder()
        {
            if (AssetVM == null) { return; }
            if (AssetVM.IsExpanded == true) { return; }

            if (AssetVM.IsFolder)
            {
                _folderExpandTimer.Start();
            }
        }

        private void FolderExpandTimerTick(object sender, System.EventArgs e)
        {
            if (AssetVM == null) return;

            _folderExpandTimer.Stop();

            AssetVM.IsDragExpanded = true;
        }

        /// <summary>
        /// Chooses which element shows the highlight: the background lights the whole library;
        /// during a search the library lights as a whole; a folder lights itself; a file lights its
        /// parent folder, or the whole library when that parent is a library. For example, hovering
        /// a file inside folder F highlights F, while hovering a file at the library root
        /// highlights the library.
        /// </summary>
        private void ShowDropZoneHighlight(bool show)
        {
            if (IsAttachedToLibraryBackground)
            {
                _libraryVM.IsDropZoneHighlightVisible = show;
            }
            else if (AssetVM != null && !AssetVM.IsALibrary && !AssetVM.IsACategory) //they should not be able to drop on categories, or the root library
            {
                if (_libraryVM.SearchInProgress)
                {
                    _libraryVM.IsDropZoneHighlightVisible = show; //remote searches cannot drop anyway, cannot display drop-box highlight.
                }
                else if (AssetVM.IsFolder)
                {
                    AssetVM.IsDropZoneHighlightVisible = show;
                }
                else if (AssetVM.Parent != null)
                {
                    if (AssetVM.Parent.IsALibrary)
                    {
                        _libraryVM.IsDropZoneHighlightVisible = show;
                    }
                    else
                    {
                        AssetVM.Parent.IsDropZoneHighlightVisible = show;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only: asset items set their own drag-over flag, the background sets the library's
        /// flag instead.
        /// </summary>
        private bool IsDragOverLibrary
        {
            set
            {
                if (IsDisconnectedObject) { return; }
                if (AssetVM != null)
                {
                    AssetVM.IsDragOverAsset = value;
                }
                else
                {
                    _libraryVM.IsRemarkableDragOverLibrary = value;
                }
            }
        }

        private static bool IsValidDrag(DragEventArgs e, FrameworkElement attachedElement)
        {
            return IsValidLibraryDrag(e) || IsValidExplorerDrag(e, attachedElement);
        }

        /// <summary>
        /// Internal drags are recognized by string data that contains the marker text below; drags
        /// with no string data are rejected.
        /// </summary>
        private static bool IsValidLibraryDrag(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return false;
            }

            string stringData = e.Data.GetData(DataFormats.StringFormat) as string;
            return stringData.Contains("CAMTASIA_STUDIO_LIBRARY_ASSET_FORMAT"); //not translated
        }

        /// <summary>
        /// The element must pass the shared Explorer-drag check and the data must include a file
        /// list. The drag is accepted when at least one file passes the media or libzip extension
        /// check; DropFilesFromExplorer filters the list again on drop.
        /// </summary>
        private static bool IsValidExplorerDrag(DragEventArgs e, FrameworkElement attachedElement)
        {
            if (DragHelper.IsValidExplorerDrag(attachedElement) == false) { return false; }
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return false;
            }

            // Check to see if any valid media/libzip files are present.
            var filenames = e.Data.GetData(DataFormats.FileDrop) as string[];
            return filenames.Where(w => DragHelper.IsValidMediaFileExtension(w, true) || LibraryHelper.HasValidLibzipExtension(w)).Any();

        }
    }
}
