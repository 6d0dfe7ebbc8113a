/*
 * Keeps a tree of library asset view models in step with an asset library gate, and turns user
 * actions in the library panel into calls on that gate. Commands such as add, remove, rename,
 * move, import and export call the gate; the gate reports each result back through its UpdateAsset
 * event, and AssetUpdatedHandler applies it to Items and re-sorts the tree. Moves are applied
 * late: ParentChange events are queued and replayed only when drag-and-drop ends, together with
 * any name collisions that MoveSelectedAssetsToFolder recorded. The selection is rebuilt from the
 * tree on every read, so the Can* properties that depend on it are re-raised by
 * NotifySelectionChanged, and Dispose removes the event subscriptions that the constructor adds.
 */
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using WPFCamtasia.Library;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.SupportedFileExtensions;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
    public partial class LibraryViewModel : LibraryViewModelBase
    {
        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IPreviewWindowManager _previewWindowManager;
        /// <summary>
        /// ParentChange events from the gate wait here during a drag and are replayed by
        /// IsAssetDraggingChanged once no drag-drop state is active, then the list is cleared.
        /// </summary>
        private List<LibraryAssetEventArgs> _movedAssetEventCache;
        /// <summary>
        /// Built by MoveSelectedAssetsToFolder as a run of quoted names, each on its own line, that
        /// could not be moved because the destination already holds that name. It is shown and
        /// reset to null when the drag ends.
        /// </summary>
        private string _movedAssetErrorMessageCache;
        private readonly ILibraryItemsViewModel _libraryItemsViewModel;
	    /// <summary>
	    /// Built over the same items view model that backs Items, so its searches see the same
	    /// tree.
	    /// </summary>
	    private readonly IAssetFinder _assetFinder;

	    public LibraryViewModel(IEditorInterop editorInterop, IDragState dragState, IToolManager toolManager, IEditorConfig config, IPreviewWindowManager previewWindowManager)
            : base(editorInterop, dragState, toolManager)
        {
	        // The gate may be null. The methods that only load, subscribe or add the timeline
	        // selection check for that, while the other gate calls in this class do not.
	        _assetLibraryGate = editorInterop.GetAssetLibraryGate();
            _urlLauncherGate = editorInterop.GetUrlLauncherGate();
            _previewWindowManager = previewWindowManager;
            _movedAssetEventCache = new List<LibraryAssetEventArgs>();

            Config = config;
            LibraryMultiSelectRectangleManager = new MultiSelectRectangleManagerBase();

	        // Items is read from this object, so every tree search, sort and selection walk in
	        // this class works on its collection.
	        _libraryItemsViewModel = new LibraryItemsViewModel();
	        _assetFinder = new AssetFinder(_libraryItemsViewModel);

            // The drag state events drive IsAssetDragDrop and the replay of queued moves. Dispose
            // removes these handlers again.
            _dragState.IsAssetDraggingChanged += IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged += IsExplorerDragOverWindowChanged;

	        if (_assetLibraryGate != null)
	        {
		        // Every change the gate makes to the library reaches the tree only through this
		        // handler.
		        _assetLibraryGate.UpdateAsset += AssetUpdatedHandler;
            }
        }

        public override void LoadLibrary()
        {
            // Only starts the load. Assets arrive afterwards one by one as Add updates through
            // AssetUpdatedHandler.
            _assetLibraryGate?.BeginLoadLibrary();
        }

        /// <summary>
        /// Searches only the top level of Items and compares names without regard to case, so
        /// "Music" finds a folder named "music". Folders nested inside other folders are never
        /// found.
        /// </summary>
        public AssetViewModel FindLibraryFolderByName(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                return null;
            }
            // Returns the first matching folder, or null if none matches.
            return Items.FirstOrDefault(item => item.IsFolder && item.ItemName.Equals(folderName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Matches on ItemPath, not on display name, ignoring case. The search is depth-first in
        /// collection order, and the first asset found is returned. Folders are never returned,
        /// only searched through.
        /// </summary>
        public static AssetViewModel FindLibraryAssetByNameRecursive(ObservableCollection<AssetViewModel> assetViewModels, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            foreach (var assetViewModel in assetViewModels)
            {
                if (!assetViewModel.IsFolder && assetViewModel.ItemPath.Equals(filePath, StringComparison.OrdinalIgnoreCase))
                {
                    return assetViewModel;
                }

                if (assetViewModel.IsFolder)
                {
                    var foundChild = FindLibraryAssetByNameRecursive(assetViewModel.Children, filePath);
                    if (foundChild != null)
                    {
                        return foundChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes at most one asset: the first one whose path matches at this level, or else the
        /// first one found by searching the children of each item in turn.
        /// </summary>
        public static bool RemoveLibraryAssetByPathRecursive(ObservableCollection<AssetViewModel> items, string assetPath)
        {
            foreach (var item in items)
            {
                if (!item.IsFolder && item.ItemPath.Equals(assetPath, StringComparison.OrdinalIgnoreCase))
                {
                    // The method returns right after removing, so the foreach never advances over
                    // the changed collection.
                    items.Remove(item);
                    return true;
                }
            }

            // Any stops at the first child collection where a removal succeeds. It returns false
            // when nothing matched anywhere in the tree.
            return items.Any(assetViewModel => RemoveLibraryAssetByPathRecursive(assetViewModel.Children, assetPath));
        }

        /// <summary>
        /// Works like RemoveLibraryAssetByPathRecursive but matches folders by display name,
        /// ignoring case. It removes only the first match.
        /// </summary>
        public static bool RemoveLibraryFolderByNameRecursive(ObservableCollection<AssetViewModel> items, string displayName)
        {
            foreach (var item in items)
            {
                if (item.IsFolder && item.ItemName.Equals(displayName, StringComparison.OrdinalIgnoreCase))
                {
                    items.Remove(item);
                    return true;
                }
            }

            return items.Any(assetViewModel => RemoveLibraryFolderByNameRecursive(assetViewModel.Children, displayName));
        }

        public IEditorConfig Config { get; private set; }

        public MultiSelectRectangleManagerBase LibraryMultiSelectRectangleManager { get; private set; }

        /// <summary>
        /// Like the other Can* properties, this is computed from SelectedItems on each read and is
        /// refreshed in the UI through NotifySelectionChanged.
        /// </summary>
        public bool CanAddSelectedItemsToTimeline
        {
            get { return SelectedItems.Any(item => !item.IsFolder); }
        }

	    public override bool CanPreviewSelectedItem
        {
            // True only when exactly one item is selected and it is an asset. PreviewSelectedItem
            // checks the same condition before it reads that item.
            get { return ((SelectedItems.Count == 1) && (!SelectedItems.First().IsFolder)); }
        }

        public bool CanRemoveSelectedItems
        {
            get { return SelectedItems.Any(); }
        }

        public bool CanRenameSelectedItem
        {
            get { return IsSingleItemSelected; }
        }

        public bool CanShowDetailsDialog
        {
            get { return ((SelectedItems.Count == 1) && (!SelectedItems.First().IsFolder)); }
        }

        /// <summary>
        /// Creating folders, importing to the library root, exporting the whole library and
        /// importing a libzip are offered only when nothing is selected.
        /// </summary>
        public bool CanCreateNewFolder
        {
            get { return (!SelectedItems.Any()); }
        }
        public bool CanImportToLibrary
        {
            get { return (!SelectedItems.Any()); }
        }

        public bool CanImportToFolder
        {
            get { return ((SelectedItems.Count == 1) && (SelectedItems.First().IsFolder)); }
        }

        public bool CanExportEntireLibrary
        {
            get { return (!SelectedItems.Any()); }
        }

        public bool CanExportAssets
        {
            get { return (SelectedItems.Any()); }
        }

        public bool CanImportLibzip
        {
            get { return !SelectedItems.Any(); }
        }

        /// <summary>
        /// Looks at top-level items and their direct children only.
        /// </summary>
        public bool IsRenaming
        {
            get
            {
                return Items.Any(item => item.IsRenaming || item.Children.Any(child => child.IsRenaming));
            }
        }

        public bool CanExportSelectedAssets
        {
            get { return false; }
        }

        public bool CanExportSelectedAsset
        {
            get { return false; }
        }

        public bool AreAnyAssetsSelected
        {
            get { return false; }
        }

	    /// <summary>
	    /// True when the asset finder finds no non-folder asset in Items, so a library that holds
	    /// only empty folders also counts as empty.
	    /// </summary>
	    public bool SelectedLibraryIsEmpty
	    {
		    get { return _assetFinder.FindNonFolderAsset(Items) == null; }
	    }

        private bool _IsDragOverLibrary;
        /// <summary>
        /// The setter raises a change for IsAssetDragDrop as well, since that property reads this
        /// flag.
        /// </summary>
        public bool IsDragOverLibrary
        {
            get { return _IsDragOverLibrary; }
            set 
            { 
                if (SetProperty(ref _IsDragOverLibrary, value, "IsDragOverLibrary"))
                {
                    OnPropertyChanged("IsAssetDragDrop");
                }
            }
        }

        /// <summary>
        /// False whenever there is no drag state. Otherwise it is true while any of the four drag
        /// conditions holds. IsAssetDraggingChanged uses the change to false as its cue to replay
        /// queued moves.
        /// </summary>
        public bool IsAssetDragDrop
        {
            get 
            {
                return (_dragState != null)
                    && (_dragState.IsAssetDragging 
                    || _dragState.IsExplorerDragOverWindow
                    || _dragState.IsAssetFolderDragging
                    || IsDragOverLibrary);
            }
        }

        private ICommand _ImportMediaToFolderCommand;
        public override ICommand ImportMediaToFolderCommand
        {
            get
            {
                // Commands are created on first read and cached in their backing fields. This one
                // imports into the first selected item, which ImportMediaToFolder treats as a
                // destination only if it is a folder.
                return _ImportMediaToFolderCommand ?? (_ImportMediaToFolderCommand = new RelayCommand(() => ImportMediaToFolder(SelectedItems.FirstOrDefault()), () => true));
            }
        }

        public override ICommand ImportMediaToCurrentLibraryCommand
        {
            // This and the next property return the same cached command instance, so all three
            // import entry points behave the same way.
            get { return ImportMediaToFolderCommand; }
        }

        public override ICommand ImportMediaWithLibrarySelectionCommand
        {
            get { return ImportMediaToFolderCommand; }
        }

        private ICommand _CreateNewFolderCommand;
        public ICommand CreateNewFolderCommand
        {
            get
            {
                return _CreateNewFolderCommand ?? (_CreateNewFolderCommand = new RelayCommand(CreateNewFolder, () => true));
            }
        }

        private ICommand _DownloadMoreAssetsCommand;
        public ICommand DownloadMoreAssetsCommand
        {
            get
            {
                return _DownloadMoreAssetsCommand ?? (_DownloadMoreAssetsCommand = new RelayCommand<AssetStoreUISourceType>(DownloadMoreAssets, unused => true));
            }
        }

        private ICommand _SelectAllItemsCommand;
        public ICommand SelectAllItemsCommand
        {
            get
            {
                return _SelectAllItemsCommand ?? (_SelectAllItemsCommand = new RelayCommand(SelectAllItems, () => true));
            }
        }

        private ICommand _AddSelectedItemsToTimelineCommand;
        public ICommand AddSelectedItemsToTimelineCommand
        {
            get
            {
                return _AddSelectedItemsToTimelineCommand ?? (_AddSelectedItemsToTimelineCommand = new RelayCommand(AddSelectedToTimeline, () => true));
            }
        }

        private ICommand _PreviewSelectedItemCommand;
        public ICommand PreviewSelectedItemCommand
        {
            get
            {
                return _PreviewSelectedItemCommand ?? (_PreviewSelectedItemCommand = new RelayCommand(PreviewSelectedItem, () => true));
            }
        }

        private ICommand _RemoveSelectedItemsCommand;
        public ICommand RemoveSelectedItemsCommand
        {
            get
            {
                return _RemoveSelectedItemsCommand ?? (_RemoveSelectedItemsCommand = new RelayCommand(RemoveSelectedItems, () => true));
            }
        }

        private ICommand _RenameSelectedItemCommand;
        public ICommand RenameSelectedItemCommand
        {
            get
            {
                // Only the rename command has a real can-execute check. The others here use a
                // constant true or CanExportItems.
                return _RenameSelectedItemCommand ?? (_RenameSelectedItemCommand = new RelayCommand(RenameSelectedItem, () => CanRenameSelectedItem));
            }
        }

        private ICommand _ShowDetailsDialogCommand;
        public ICommand ShowDetailsDialogCommand
        {
            get
            {
                return _ShowDetailsDialogCommand ?? (_ShowDetailsDialogCommand = new RelayCommand(ShowDetailsDialog, () => true));
            }
        }

        private ICommand _ExportSelectedItemsCommand;
        public ICommand ExportSelectedItemsCommand
        {
            get
            {
                return _ExportSelectedItemsCommand ?? (_ExportSelectedItemsCommand = new RelayCommand(ExportSelectedItems, CanExportItems));
            }
        }

        private ICommand _ImportLibzipCommand;
        public ICommand ImportLibzipCommand
        {
            get
            {
                return _ImportLibzipCommand ?? (_ImportLibzipCommand = new RelayCommand(ImportLibzip, () => true));
            }
        }

        private ICommand _ExportLibraryCommand;
        public ICommand ExportLibraryCommand
        {
            get
            {
                return _ExportLibraryCommand ?? (_ExportLibraryCommand = new RelayCommand(ExportLibrary, CanExportItems));
            }
        }

        private ICommand _AddTimelineSelectionToLibraryCommand;
        public override ICommand AddTimelineSelectionToLibraryCommand
        {
            // Both the action and its can-execute check tolerate a missing gate. The check reports
            // false when the gate is null.
            get { return _AddTimelineSelectionToLibraryCommand ?? (_AddTimelineSelectionToLibraryCommand = new RelayCommand(() => _assetLibraryGate?.AddSelectionToLibrary(), () => _assetLibraryGate?.CanAddSelectionToLibrary() ?? false)); }
        }

        /// <summary>
        /// Selects top-level items and their direct children. Items deeper than one level are left
        /// as they are.
        /// </summary>
        private void SelectAllItems()
        {
            foreach (var item in Items)
            {
                if (!item.IsSelected)
                {
                    item.IsSelected = true;
                }
                foreach (var child in item.Children)
                {
                    if (!child.IsSelected)
                    {
                        child.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Raised when asset dragging starts or stops. Once no drag-drop state remains, every
        /// queued ParentChange event is applied in arrival order, the queue is emptied, and any
        /// stored collision names are shown in one message.
        /// </summary>
        public void IsAssetDraggingChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsAssetDragDrop");

            if (!IsAssetDragDrop)
            {
                foreach (var nextAssetEvent in _movedAssetEventCache)
                {
                    MoveAssetToNewFolder(nextAssetEvent);
                }
                _movedAssetEventCache.Clear();

                if (!String.IsNullOrEmpty(_movedAssetErrorMessageCache))
                {
                    MessageBox.Show(String.Format(WPFElementsRes.Properties.Resources.IDS_Asset_Move_Name_Already_Exists, _movedAssetErrorMessageCache));
                    // Cleared after showing, so the same names are not shown again when the next
                    // drag ends.
                    _movedAssetErrorMessageCache = null;
                }
            }
        }

        public void IsExplorerDragOverWindowChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsAssetDragDrop");
        }

        /// <summary>
        /// Each update type is tested separately, and the tree is sorted after every event,
        /// including a ParentChange that was only queued.
        /// </summary>
        private void AssetUpdatedHandler(object sender, LibraryAssetEventArgs args)
        {
            if (args.UpdateType == BinItemUpdateType.Add)
            {
                AddAssetToTree(args);
            }
            if (args.UpdateType == BinItemUpdateType.Remove)
            {
                RemoveAssetFromTree(args);
            }
            if (args.UpdateType == BinItemUpdateType.NameChange)
            {
                RenameAssetInTree(args);
            }
            if (args.UpdateType == BinItemUpdateType.ParentChange)
            {
                // Moves are not applied here. They are held until the drag ends so the tree is not
                // rearranged in the middle of a drag.
                _movedAssetEventCache.Add(args);
            }
            if (args.UpdateType == BinItemUpdateType.UpgradeToCopy)
            {
                ConvertAssetToCopied(args);
            }
            SortTree(Items);
        }

        /// <summary>
        /// Only switches the first selected item into edit mode. The new name is sent later through
        /// RequestRenameSelection.
        /// </summary>
        private void RenameSelectedItem()
        {
            AssetViewModel item = SelectedItems.FirstOrDefault();
            if (item != null)
            {
                item.IsRenaming = true;
            }
        }

        public override void PreviewSelectedItem()
        {
            // The guard ensures that exactly one asset is selected, so the FirstOrDefault below
            // returns that asset.
            if (!CanPreviewSelectedItem)
            {
                return;
            }
            AssetViewModel item = SelectedItems.FirstOrDefault();
            // The third argument tells the preview window whether the item is a video media file.
            _previewWindowManager.ShowPreviewWindow(item.ItemPath, item.ItemName, (item.ItemType == BinItemTypes.VideoMediaFile), true);
        }

        /// <summary>
        /// Exports the selected assets together with the direct children of each selected folder.
        /// </summary>
        public void ExportSelectedItems()
        {
            _assetLibraryGate.ExportAssetsToLibzip(GetSelectedItemPathsAndFolderContents());
        }

        /// <summary>
        /// True if any selected item is an asset, or if any selected folder directly contains an
        /// asset. A selection made only of empty folders gives false.
        /// </summary>
        public bool SelectedItemsContainMedia()
        {
            if (SelectedItems.Any(item => !item.IsFolder))
            {
                return true;
            }
            foreach (var folder in SelectedItems.Where(item => item.IsFolder))
            {
                if (folder.Children.Any(childItem => !childItem.IsFolder))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With a selection, export is allowed only if the selection holds media. With no
        /// selection, it is allowed only if the library holds at least one asset.
        /// </summary>
        public bool CanExportItems()
        {
            if (SelectedItems.Any())
            {
                return SelectedItemsContainMedia();
            }
            else
            {
                return !SelectedLibraryIsEmpty;
            }
        }

        /// <summary>
        /// Gathers root-level asset paths and then adds each folder's children. Union drops
        /// duplicates and keeps first-seen order: with root [a] and a folder holding [b, a], the
        /// result is [a, b].
        /// </summary>
        public void ExportLibrary()
        {
            var folders = Items.Where(item => item.IsFolder).ToList();
            var itemPaths = Items.Where(item => !item.IsFolder).Select(item => item.ItemPath).ToList();
            itemPaths = folders.Aggregate(itemPaths, (current, folder) => current.Union(folder.Children.Select(child => child.ItemPath)).ToList());
            _assetLibraryGate.ExportAssetsToLibzip(itemPaths);
        }

        public override void ImportLibzips(IEnumerable<string> libzipFiles)
        {
            foreach (var file in libzipFiles)
            {
                // Each file goes through the same editor path as a file dropped from Explorer.
                _editorInterop.DropProjectOrZipFromExplorer(file);
            }
        }

        public void ImportLibzip()
        {
            _assetLibraryGate.ImportAssetsFromLibzip("");
        }

        /// <summary>
        /// Builds the view model from the gate's event data. Folders always go to the root, and an
        /// asset goes under the top-level folder named ParentFolder, or to the root if no such
        /// folder is found.
        /// </summary>
        private void AddAssetToTree(LibraryAssetEventArgs args)
        {
            var assetVM = new AssetViewModel(this, _dragState)
                              {
                                  ItemPath = args.Path,
                                  ItemName = args.DisplayName,
                                  ItemProperties = args.Properties,
                                  IsOnline = args.IsOnline,
                                  IsCopied = args.IsCopied,
                                  IsExpanded = false,
                                  StrDuration = args.StrDuration,
                                  ItemType = (BinItemTypes) args.ItemType,
                                  IsFolder = args.IsFolder,
                                  IsSelected = args.IsSelected,
                                  StrDimensions = args.StrDimensions,
                                  StrSize = args.StrSize,
                              };
            var parentFolder = FindLibraryFolderByName(args.ParentFolder);
            if ((parentFolder == null) || assetVM.IsFolder)
            {
                Items.Add(assetVM);
            }
            else
            {
                assetVM.Parent = parentFolder;
                parentFolder.Children.Add(assetVM);
                // During the initial load, _startupComplete is false, so folders stay collapsed
                // and the library tab is not forced open below.
                if (_startupComplete) parentFolder.IsExpanded = true;
            }

            // Turns off rename mode on other top-level items before starting it on the new item,
            // so a new item, such as a fresh folder, opens straight into editing.
            if (args.StartRenaming)
            {
                foreach (var item in Items.Where(item => item.IsRenaming && item.ItemPath != assetVM.ItemPath))
                {
                    item.IsRenaming = false;
                }
                assetVM.IsRenaming = true;
            }
            if (_startupComplete)
            {
                // After startup, an added asset brings the library tool and its media tab into
                // view, and the selection-dependent properties are refreshed.
                _toolManager.ShowToolMode(ToolMode.Library);
                _toolManager.ShowLibraryMediaBinTab(LibraryMediaBinTabMode.Media);
                NotifySelectionChanged();
            }
        }

        /// <summary>
        /// The Can* properties are computed from the selection and have no setters, so bindings
        /// only see new values when these notifications are raised.
        /// </summary>
        public override void NotifySelectionChanged()
        {
            OnPropertyChanged("CanAddSelectedItemsToTimeline");
            OnPropertyChanged("CanPreviewSelectedItem");
            OnPropertyChanged("CanRenameSelectedItem");
            OnPropertyChanged("CanRemoveSelectedItems");
            OnPropertyChanged("CanCreateNewFolder");
            OnPropertyChanged("CanImportToLibrary");
            OnPropertyChanged("CanImportToFolder");
            OnPropertyChanged("CanShowDetailsDialog");
            OnPropertyChanged("CanExportEntireLibrary");
            OnPropertyChanged("CanExportAssets");
            OnPropertyChanged("CanImportLibzip");
            OnPropertyChanged("ShouldShowDownloadMoreAssets");
        }

        /// <summary>
        /// Folders are removed by display name and assets by path, matching how the gate identifies
        /// each of them in its events.
        /// </summary>
        private void RemoveAssetFromTree(LibraryAssetEventArgs args)
        {
            if (args.IsFolder)
            {
                RemoveLibraryFolderByNameRecursive(Items, args.DisplayName);
            }
            else
            {
                RemoveLibraryAssetByPathRecursive(Items, args.Path);
            }
        }

        private void RenameAssetInTree(LibraryAssetEventArgs args)
        {
            // Folders are found at the top level by their old name, since the name is what
            // changes. Assets are found anywhere in the tree by their path.
            var assetVM = (args.IsFolder) ? FindLibraryFolderByName(args.OldDisplayName) : FindLibraryAssetByNameRecursive(Items, args.Path);
            if (assetVM != null)
            {
                assetVM.ItemName = args.DisplayName;
                // Re-sorts at once so the new name takes its place in order. AssetUpdatedHandler
                // then sorts again.
                SortTree(Items);
            }
        }

        private void ConvertAssetToCopied(LibraryAssetEventArgs args)
        {
            // Marks an existing asset, found by path, as copied. An unknown path is ignored.
            var assetVM = FindLibraryAssetByNameRecursive(Items, args.Path);
            if (assetVM != null)
            {
                assetVM.IsCopied = true;
            }
        }

        private void DownloadMoreAssets(AssetStoreUISourceType uiSource)
        {
            _urlLauncherGate.LaunchDownloadMoreAssets(uiSource);
        }

        public bool ShouldShowDownloadMoreAssets
        {
            get
            {
                return !SelectedItems.Any();
            }
        }

        /// <summary>
        /// Both this method and the finalizer remove the handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            _dragState.IsAssetDraggingChanged -= IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged -= IsExplorerDragOverWindowChanged;

            if (_assetLibraryGate != null)
            {
                _assetLibraryGate.UpdateAsset -= AssetUpdatedHandler;
            }
        }

        ~LibraryViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Sorts each level by name and then recurses into the children of every item, so the whole
        /// tree ends up ordered.
        /// </summary>
        private void SortTree(ObservableCollection<AssetViewModel> items)
        {
            items.Sort(SortTypes.Name, false);
            foreach (var item in items)
            {
                SortTree(item.Children);
            }
        }

        /// <summary>
        /// Applies one queued ParentChange event. An empty ParentFolder means the asset moves to
        /// the root. The event is dropped if the asset is not in the tree or a named target folder
        /// cannot be found.
        /// </summary>
        private void MoveAssetToNewFolder(LibraryAssetEventArgs args)
        {
            var assetVM = FindLibraryAssetByNameRecursive(Items, args.Path);
            var folderVM = FindLibraryFolderByName(args.ParentFolder);
            if (assetVM == null || (!String.IsNullOrEmpty(args.ParentFolder) && folderVM == null))
            {
                return;
            }

            // An asset with no Parent lives in the root Items, so it has to be removed from there
            // rather than from a folder's Children.
            if (assetVM.Parent == null)
            {
                Items.Remove(assetVM);
            }
            else
            {
                assetVM.Parent.Children.Remove(assetVM);
            }
            // Parent is updated together with the collection, because later moves, sibling checks
            // and rename validation all read it.
            assetVM.Parent = folderVM;
            if (folderVM == null)
            {
                Items.Add(assetVM);
            }
            else
            {
                folderVM.Children.Add(assetVM);
                folderVM.IsExpanded = true;
            }
            SortTree(Items);
        }

        /// <summary>
        /// The empty folder name passed here is the same value ImportMediaToFolder passes when it
        /// has no destination folder.
        /// </summary>
        public override void CreateAssetFromFiles(List<string> mediaFilenames)
        {
            _assetLibraryGate.AddMediaToFolder(mediaFilenames, string.Empty);
        }

        public override void AddSelectedToTimeline()
        {
            var assetFilePaths = SelectedItems.Where(item => !item.IsFolder).Select(item => item.ItemPath).ToList();

            // Only assets are sent to the timeline. Selected folders are skipped, and their
            // contents are not expanded.
            _assetLibraryGate.AddAssetsToTimeline(assetFilePaths);
        }

        /// <summary>
        /// A valid name goes to the gate, and the tree changes only when the gate answers with a
        /// NameChange event. An invalid name keeps the item in edit mode so the user can correct
        /// it.
        /// </summary>
        public override void RequestRenameSelection(BinItemViewModel itemToRename, string newText)
        {
            var itemToRenameAsAssetVM = itemToRename as AssetViewModel;
            if (itemToRenameAsAssetVM == null)
            {
                return;
            }

            if (IsNewNameValid(itemToRenameAsAssetVM, newText))
            {
                _assetLibraryGate.RenameAsset(itemToRenameAsAssetVM.ItemPath, itemToRenameAsAssetVM.ItemName, newText, itemToRenameAsAssetVM.IsFolder);
            }
            else
            {
                itemToRenameAsAssetVM.IsRenaming = true;
            }
        }

        /// <summary>
        /// Assets are checked against the characters listed in a resource string. Both kinds are
        /// then checked for clashes with siblings of the same kind, ignoring case. For example,
        /// renaming to "Intro" fails if a sibling asset is already named "intro", but a folder
        /// named "Intro" does not block it.
        /// </summary>
        public bool IsNewNameValid(AssetViewModel itemToRename, string newText)
        {
            if (!itemToRename.IsFolder)
            {
                var invalids = Resources.IDS_Invalid_Filename_Characters;
                if (newText.IndexOfAny(invalids.ToCharArray()) >= 0)
                {
                    MessageBox.Show(String.Format(Resources.IDS_Name_Not_Allowed, invalids));
                    return false;
                }
            }

            // The item itself is excluded, so keeping the same name or changing only its case is
            // accepted.
            if (GetSiblingList(itemToRename).Any(item => item.ItemName.Equals(newText, StringComparison.OrdinalIgnoreCase) && !item.Equals(itemToRename)))
            {
                MessageBox.Show(String.Format(itemToRename.IsFolder ? Resources.IDS_Folder_Name_Already_Exists : Resources.IDS_Asset_Name_Already_Exists, newText));
                return false;
            }

            return true;
        }

        public override void ExtractSelectedCamrecContents()
        {
        }

        /// <summary>
        /// Does nothing without a selection or when the user declines. Otherwise, selected folders
        /// are sent by name, and selected assets plus the direct children of selected folders are
        /// sent by path.
        /// </summary>
        public override void RemoveSelectedItems()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(Resources.IDS_Remove_Item_From_Library, Resources.IDS_Title_Camtasia,
                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var removingFolders = SelectedItems.Where(item => item.IsFolder).ToList();
                var folderNames = removingFolders.Select(item => item.ItemName).ToList();
                var assetFilePaths = SelectedItems.Where(item => !item.IsFolder).Select(item => item.ItemPath).ToList();

                // Union removes duplicate paths when an asset is selected both directly and
                // through its selected folder.
                assetFilePaths = removingFolders.Aggregate(assetFilePaths, (current, folder) => current.Union(folder.Children.Select(child => child.ItemPath)).ToList());
               
                // The preview window is closed before removal, since it may be showing one of the
                // assets being removed.
                _previewWindowManager.ClosePreviewWindow();

                _assetLibraryGate.RemoveAssetsFromLibrary(assetFilePaths, folderNames);

                // Clears the selection once the request is sent, and the tree itself changes when
                // the gate reports Remove events.
                ClearSelectedItems(null);
            }
        }

        public override List<string> GetSelectedItemFilePathsForDragAndDrop()
        {
            return GetSelectedItemPathsAndFolderContents();
        }

        /// <summary>
        /// Produces distinct paths from the selected assets and the direct children of selected
        /// folders. Dragging out and exporting both use it.
        /// </summary>
        public List<string> GetSelectedItemPathsAndFolderContents()
        {
            var removingFolders = SelectedItems.Where(item => item.IsFolder).ToList();
            var assetFilePaths = SelectedItems.Where(item => !item.IsFolder).Select(item => item.ItemPath).ToList();

            assetFilePaths = removingFolders.Aggregate(assetFilePaths, (current, folder) => current.Union(folder.Children.Select(child => child.ItemPath)).ToList());
            return assetFilePaths;
        }

        /// <summary>
        /// Adds the selected items at each level, then recurses into folders whether or not those
        /// folders are selected, so selected children of an unselected folder are included.
        /// </summary>
        public void GetSelectedItemsRecursive(ObservableCollection<AssetViewModel> items, List<AssetViewModel> listOfItems)
        {
            listOfItems.AddRange(items.Where(i => i.IsSelected));
            foreach (var item in items.Where(item => item.IsFolder))
            {
                GetSelectedItemsRecursive(item.Children, listOfItems);
            }
        }

        /// <summary>
        /// Rebuilt by walking the whole tree on every read, so callers that read it often repeat
        /// that walk each time. The returned list is a read-only snapshot.
        /// </summary>
        public override ReadOnlyCollection<AssetViewModel> SelectedItems
        {
            get
            {
                var selectedItems = new List<AssetViewModel>();
                GetSelectedItemsRecursive(Items, selectedItems);
                return selectedItems.AsReadOnly();
            }
        }

        public override ObservableCollection<AssetViewModel> Items => _libraryItemsViewModel.Items;

	    /// <summary>
	    /// Opens a multi-select file dialog that starts in the last import directory and is
	    /// filtered to supported file extensions. Cancelling does nothing.
	    /// </summary>
	    public void ImportMediaToFolder(AssetViewModel destinationFolder)
        {
            var fileDlg = new OpenFileDialog
            {
                InitialDirectory = Config.GeneralConfig.MRUImportPath,
                Multiselect = true,
                Filter = new SupportedFileExtensionFilterBuilder(new SupportedFileExtensionChecker()).BuildFileExtensionFilter(),
                FilterIndex = 0,
            };

            if (fileDlg.ShowDialog() != true)
            {
                return;
            }

            // A destination that is not a folder, or no destination at all, sends the files to the
            // library root.
            _assetLibraryGate.AddMediaToFolder(fileDlg.FileNames.ToList(), destinationFolder?.IsFolder == true ? destinationFolder.ItemName : "");

            // The remembered import directory is taken from the first chosen file.
            Config.GeneralConfig.MRUImportPath = Path.GetDirectoryName(fileDlg.FileNames[0]);
        }

        /// <summary>
        /// Only asks the gate to create the folder under a free name. The folder appears in the
        /// tree when the gate sends its Add event.
        /// </summary>
        public void CreateNewFolder()
        {
            var newFolderName = GetUniqueNewFolderName();
            var newFolder = new AssetViewModel(this, _dragState)
                                {
                                    ItemName = newFolderName,
                                    ItemPath = "",
                                    IsFolder = true,
                                };
            _assetLibraryGate.CreateFolder(newFolderName);
        }

        public override void DropSelectedOntoItem(BinItemViewModel item)
        {
            MoveSelectedAssetsToFolder(item as AssetViewModel);
        }

        /// <summary>
        /// Asks the gate to move selected items into a folder, or to the root when destination is
        /// null. Items already in place are skipped, and items whose name is taken in the target,
        /// with a case-sensitive match against the target's names, are recorded for the message
        /// shown when the drag ends.
        /// </summary>
        public void MoveSelectedAssetsToFolder(AssetViewModel destination)
        {
            var destinationFolderName = destination != null ? destination.ItemName : "";
            // For the root, only asset names are compared, so a root folder with the same name
            // does not block a move.
            var siblings = destination != null ? destination.Children.Select(item => item.ItemName).ToList() : Items.Where(item => !item.IsFolder).Select(item => item.ItemName).ToList();
            var assetFilePaths = new List<string>();
            // Reset before each move attempt, so only the collisions from this drop are reported.
            _movedAssetErrorMessageCache = "";
            foreach (var item in SelectedItems)
            {
                if ((destination == null) && (item.Parent == null))
                {
                    continue;
                }
                if ((destination != null) && destination.Equals(item.Parent))
                {
                    continue;
                }
                if (siblings.Contains(item.ItemName))
                {
                    _movedAssetErrorMessageCache += NeverTranslateClass.NeverTranslate("\n '") + item.ItemName + NeverTranslateClass.NeverTranslate("'");
                    continue;
                }
                assetFilePaths.Add(item.ItemPath);
            }
            // The gate is called only when at least one item can actually move. Its ParentChange
            // events are queued until the drag ends.
            if (assetFilePaths.Count > 0)
            {
                _assetLibraryGate.MoveAssetsToFolder(assetFilePaths, destinationFolderName);
            }
        }

        /// <summary>
        /// Siblings are items of the same kind, folder or asset, that share the same parent. For an
        /// item with no parent, they are the matching top-level items.
        /// </summary>
        public List<AssetViewModel> GetSiblingList(AssetViewModel assetViewModel)
        {
            return assetViewModel.Parent == null ? Items.Where(item => item.IsFolder == assetViewModel.IsFolder).ToList() : assetViewModel.Parent.Children.Where(item => item.IsFolder == assetViewModel.IsFolder).ToList();
        }

        /// <summary>
        /// Adds a growing number in parentheses until the name is free among top-level folders,
        /// ignoring case. If the base name and the name with " (1)" both exist, the loop tries "
        /// (1)", then " (2)", and returns the name with " (2)".
        /// </summary>
        private string GetUniqueNewFolderName()
        {
            var newFolderName = Resources.IDS_Asset_New_Folder;
            var i = 1;
            while (FindLibraryFolderByName(newFolderName) != null)
            {
                newFolderName = Resources.IDS_Asset_New_Folder + string.Format(NeverTranslateClass.NeverTranslate(" ({0})"), i);
                i++;
            }
            return newFolderName;
        }
    }
}
