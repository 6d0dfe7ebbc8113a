/*
 * Presents the user's asset libraries as a tree of AssetViewModel nodes, each library a tree of
 * folders and assets, and turns user commands into file and editor operations. The constructor
 * wires up the storage, import, export and upgrade helpers; optional arguments can replace several
 * of them. Disk work goes through the library file manager, and editor work goes through the asset
 * library gate. Gate events that report added assets, used assets or asset-path lookups come back
 * in here and are marshalled onto the UI dispatcher. Shared state is the selected library menu
 * item, the search text with its results, and the sort settings persisted in Config. LoadLibrary
 * must run before most members, since SelectedLibrary reads the menu selection that it sets up.
 */
using WPFCommonFiles.Library;
using NeverTranslateNS;
using SystemWrapper;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.Services;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Logging;
using SharedManagedTypes.Logging;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFTimeline.Interfaces;
using InteropDependencies.AssetLibrary;
using InteropDependencies.ExternalWebAccess;
using AssetType = InteropDependencies.AssetLibrary.AssetType;
using FindAssetPathWithAssetIdEventArgs = InteropDependencies.AssetLibrary.FindAssetPathWithAssetIdEventArgs;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using ILibraryAssetBasicProperty = InteropDependencies.AssetLibrary.ILibraryAssetBasicProperty;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using RemarkableLibraryAssetUsedEventArgs = InteropDependencies.AssetLibrary.RemarkableLibraryAssetUsedEventArgs;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.Library
{
    public class RemarkableLibraryViewModel : LibraryViewModelBase
    {
        /// <summary>
        /// Comes from the editor interop. Members that subscribe to it or call it through ?. allow
        /// for null, but many command handlers call it directly.
        /// </summary>
        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly ILibraryFileManager _libraryFileManager;
        private readonly IPreviewWindowManager _previewWindowManager;
        private readonly ILibraryDialogDisplayer _libraryDialogDisplayer;
        private readonly ILibraryExportManager _libraryExportManager;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly ILibzipImporter _libzipImporter;
        private readonly Library30Upgrading.IUpgradeLibrary30 _library30Upgrader;
        private readonly IOldLibraryChecker _oldLibraryChecker;
        private readonly IDispatcherService _dispatcherService;
        private readonly Library30Upgrading.ILibrary30Migrator _library30Migrator;
        private readonly IProjectEditRateViewModel _projectEditRateViewModel;
        private readonly IMediaProvider _mediaProvider;
        /// <summary>
        /// Set by AddAssetToTree to the node it most recently attached.
        /// </summary>
        private AssetViewModel _mostRecentlyAddedAsset;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryItemsViewModel _libraryItemsViewModel;
        private readonly IAssetFinder _assetFinder;
        /// <summary>
        /// Each command field below starts null and is filled the first time its property is read,
        /// so each command object is created once and then reused.
        /// </summary>
        private ICommand _ImportMediaToFolderCommand;
        private ICommand _ImportMediaToCurrentLibraryCommand;
        private ICommand _ImportMediaWithLibrarySelectionCommand;
        private ICommand _CreateNewFolderCommand;
        private ICommand _DownloadMoreAssetsCommand;
        private ICommand _SelectAllItemsCommand;
        private ICommand _AddSelectedItemsToTimelineCommand;
        private ICommand _PreviewSelectedItemCommand;
        private ICommand _RenameSelectedItemCommand;
        private ICommand _ImportLibzipCommand;
        private ICommand _renameLibraryCommand;
        private ICommand _deleteLibraryCommand;
        /// <summary>
        /// The menu entry that offers the older-library upgrade; it exists only when
        /// LoadLibraryMenu decided to offer one, and it is left out of the list passed to the
        /// create-library dialog.
        /// </summary>
        private LibraryMenuItem _upgrade30LibraryMenuItem;

        /// <summary>
        /// Holds the current sort type and direction; GetLibrarySettings loads them from Config and
        /// PersistSortSettings writes them back.
        /// </summary>
        public ILibrarySorter LibrarySorter { get; private set; }

        /// <summary>
        /// The first ten parameters are required; each optional one left null is replaced by a
        /// default built from the object graph assembled below.
        /// </summary>
        public RemarkableLibraryViewModel(
            IEditorInterop editorInterop,
            IDragState dragState,
            IToolManager toolManager,
            IEditorConfig config,
            IPreviewWindowManager previewWindowManager,
            IMediaProvider mediaProvider,
            IErrorLogger errorLogger,
            IDispatcherService dispatcherService,
            IUniqueNameCreator uniqueNameCreator,
            IProjectEditRateViewModel projectEditRateViewModel,
            IOldLibraryChecker oldLibraryChecker = null,
            ILibraryFileManager libraryFileManager = null,
            ILibrarySorter librarySorter = null,
            ILibraryDialogDisplayer libraryDialogDisplayer = null,
            ILibraryExportManager libraryExportManager = null,
            ILibzipImporter libzipImporter = null,
            Library30Upgrading.ILibrary30Migrator library30Migrator = null)
            : base(editorInterop, dragState, toolManager)
        {
            // The items view model owns the tree and the selection. The asset finder is built over
            // it, so both must exist before any helper that takes _assetFinder.
            _libraryItemsViewModel = new LibraryItemsViewModel();
            _assetFinder = new AssetFinder(_libraryItemsViewModel);

            _assetLibraryGate = editorInterop.GetAssetLibraryGate();
            _urlLauncherGate = editorInterop.GetUrlLauncherGate();
            _previewWindowManager = previewWindowManager;
            _uniqueNameCreator = uniqueNameCreator;
            Config = config;

            // The helpers below share one set of file, path, directory, zip and storage wrappers,
            // so the unpack, export and upgrade paths all work on the same storage objects.
            _libraryPathProvider = new LibraryPathProvider(editorInterop.GetProgramInfoGate(), config);
            var fileWrapper = new FileWrap();
            var pathWrapper = new PathWrap();
            var dateTimeWrapper = new DateTimeWrap();
            var directoryWrapper = new DirectoryWrap();
            var hardDriveStorage = new HardDriveStorage();
            var hardLink = new HardLink();
            var libraryStorage = new LibraryStorage(hardDriveStorage, hardLink, _uniqueNameCreator);
            var thumbnailLoader = new LibraryThumbnailLoader(_assetLibraryGate, libraryStorage);
            var basicInfoLoader = new LibraryBasicInfoLoader(_assetLibraryGate, libraryStorage, errorLogger);
            var zipFileWrapper = new ZipFileWrap();
            var zipArchiveDiskSpaceChecker = new ZipArchiveDiskSpaceChecker(hardDriveStorage, zipFileWrapper);
            var versionDetector = new LibraryVersionDetector(fileWrapper, zipFileWrapper);
            // The version checker is built around version 3.0 and is passed through the unpack
            // service that libzip import uses.
            var versionChecker = new LibrarySupportedVersionChecker(versionDetector, new Version(3, 0));
            var zipFileExtractorWithProgress = new ZipFileExtractorWithProgress(directoryWrapper);
            var libraryUnzipper = new LibraryUnzipper(directoryWrapper, zipFileWrapper, zipArchiveDiskSpaceChecker, zipFileExtractorWithProgress);
            var library30AssetCopier = new Library30Upgrading.Library30AssetCopier(hardDriveStorage, _assetLibraryGate);
            _projectEditRateViewModel = projectEditRateViewModel;
            var library30InfoProvider = new Library30Upgrading.Library30InfoProvider(fileWrapper, dateTimeWrapper);
            _library30Upgrader = new Library30Upgrading.UpgradeLibrary30(_libraryPathProvider, libraryStorage, fileWrapper, library30AssetCopier, library30InfoProvider);
            var guidHelper = new GuidHelper();
            var libraryFileCopier = new LibraryFileCopier(directoryWrapper, fileWrapper, _uniqueNameCreator, guidHelper, _libraryPathProvider, hardLink, _assetFinder);
            var libraryUnpackService = new LibraryUnpackService(versionChecker, _libraryPathProvider, libraryUnzipper, fileWrapper, directoryWrapper, guidHelper, _library30Upgrader, libraryFileCopier, _uniqueNameCreator, errorLogger);
            var libraryPackageFileContentWriter = new LibraryPackageFileContentWriter(_assetLibraryGate);
            // An injected file manager skips this whole default construction; the AddAssetToTree
            // subscription below still applies to whichever manager is used.
            _libraryFileManager = libraryFileManager ?? new LibraryFileManager(_libraryPathProvider, libraryPackageFileContentWriter, libraryStorage, thumbnailLoader, errorLogger, libraryUnpackService, _assetLibraryGate, basicInfoLoader);
            if (_libraryFileManager != null)
                _libraryFileManager.AddAssetToTree += libraryFileManager_AddAssetToTree;
            var reusableDialogWrapper = new ReusableDialogWrapper();
            var libraryExportFilenameGetter = new LibraryExportFilenameGetter(new SaveFileDialogWrapper(), _libraryPathProvider, libraryStorage, reusableDialogWrapper);
            var fileStreamWithProgressWrap = new FileStreamWithProgressWrap();
            var zipFileWithProgress = new ZipFileWithProgress(pathWrapper, fileWrapper, zipFileWrapper, fileStreamWithProgressWrap);
            _libraryExportManager = libraryExportManager ??
                                    new LibraryExportManager(_libraryPathProvider, libraryStorage, libraryPackageFileContentWriter, new CamtasiaProgressDialog(), zipFileWithProgress, _uniqueNameCreator, libraryExportFilenameGetter, reusableDialogWrapper);
            _libraryDialogDisplayer = libraryDialogDisplayer ?? new LibraryDialogDisplayer();
            _oldLibraryChecker = oldLibraryChecker ?? new OldLibraryChecker(config, _libraryPathProvider, directoryWrapper);
            LibrarySorter = librarySorter ?? new LibrarySorter();
            _mediaProvider = mediaProvider;
            _dispatcherService = dispatcherService;
            // Migration outcomes feed the menu: a failure unchecks the upgrade entry, and a
            // success swaps that entry for the new library.
            _library30Migrator = library30Migrator ?? new Library30Upgrading.Library30Migrator(_libraryPathProvider, _dispatcherService, _library30Upgrader, hardDriveStorage, _libraryDialogDisplayer, errorLogger);
            if (_library30Migrator != null)
            {
                _library30Migrator.MigrationFailed += UncheckUpgradeLibrary;
                _library30Migrator.MigrationSucceeded += ReplaceUpgradeMenuOption;
            }

            // These subscriptions refresh the drag-related bindings; Dispose(bool) removes them
            // again.
            _dragState.IsAssetDraggingChanged += IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged += IsExplorerDragOverWindowChanged;

            // The three gate handlers run on whatever thread raises them; the added and lookup
            // handlers move their work onto the WPF dispatcher.
            if (_assetLibraryGate != null)
            {
                _assetLibraryGate.RemarkableAssetAdded += AssetAddedHandler;
                _assetLibraryGate.RemarkableAssetUsed += AssetUsedHandler;
                _assetLibraryGate.FindAssetPathWithAssetId += FindAssetPathWithAssetIdHandler;
            }
            // A cancelled import and a failed import both go to one cleanup handler, which drops
            // the destination library only if it ended up with no children.
            _libzipImporter = libzipImporter ?? new LibzipImporter(new OpenFileDialogWrapper(), libraryUnpackService, new CamtasiaProgressDialog(), _dispatcherService,
                                                       _libraryDialogDisplayer, editorInterop.GetTrackerbirdGate(), _libraryItemsViewModel, errorLogger);
            _libzipImporter.ImportSucceeded += libzipImporter_ImportSucceeded;
            _libzipImporter.CreateNewLibrary += libzipImporter_CreateNewLibrary;
            _libzipImporter.ImportCanceled += libzipImporter_CleanupLeftOverLibrary;
            _libzipImporter.ImportFailed += libzipImporter_CleanupLeftOverLibrary;
        }


        /// <summary>
        /// Unsubscribes the event handlers; the finalizer calls the same routine.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        ~RemarkableLibraryViewModel()
        {
            Dispose(false);
        }

        public IEditorConfig Config { get; private set; }

        public bool AreItemsSelected
        {
            get { return SelectedItems.Any(); }
        }

        public bool SelectedLibraryIsEmpty
        {
            // Checks the selected library's children through the asset finder; a library that
            // holds only folders counts as empty.
            get { return _assetFinder.FindNonFolderAsset(SelectedLibrary.Children) == null; }
        }

        public bool AreAnyFolderAssetsSelected
        {
            get { return SelectedItems.Any(avm => avm.IsFolder); }
        }

        public bool IsSingleNonFolderAssetSelected
        {
            // True only for exactly one selected item that is not a folder. Preview, details and
            // single-asset export all depend on this.
            get { return SelectedItems.Count == 1 && !SelectedItems.First().IsFolder; }
        }

        public bool IsSingleFolderAssetSelected
        {
            get { return IsSingleItemSelected && SelectedItems.First().IsFolder; }
        }

        public bool AreAnyAssetsSelected
        {
            get { return _assetFinder.FindNonFolderAsset(_libraryItemsViewModel.SelectedItems) != null; }
        }

        public bool CanAddSelectedItemsToTimeline
        {
            get { return SelectedItems.Any() && !AreAnyFolderAssetsSelected; }
        }

        public override bool CanPreviewSelectedItem
        {
            get { return IsSingleNonFolderAssetSelected; }
        }

        public bool HasUserLibraryItemsSelected
        {
            get { return SelectedItems.Any(item => item.InUserLibrary); }
        }

        public bool CanRemoveSelectedItems
        {
            get { return HasUserLibraryItemsSelected; }
        }

        public bool CanRenameSelectedItem
        {
            get { return IsSingleItemSelected && SelectedItems.First().InUserLibrary; }
        }

        public bool CanShowDetailsDialog
        {
            get { return IsSingleNonFolderAssetSelected; }
        }

        public bool CanImportToFolder
        {
            // Import-to-folder needs exactly one selected folder inside a user library;
            // CanImportToLibrary is the same test with the folder condition negated.
            get { return IsSingleFolderAssetSelected && SelectedLibrary.InUserLibrary; }
        }

        public bool CanImportToLibrary
        {
            get { return !IsSingleFolderAssetSelected && SelectedLibrary.InUserLibrary; }
        }

        public bool CanExportEntireLibrary
        {
            // Whole-library export is offered only with no search text, no selection and at least
            // one non-folder asset in the library.
            get { return !SearchInProgress && !SelectedItems.Any() && !SelectedLibraryIsEmpty; }
        }

        public bool CanExportAssets
        {
            get { return false; }
        }

        public bool CanExportSelectedAssets
        {
            // Multi-asset export needs at least one non-folder asset selected, but not a lone
            // file, which CanExportSelectedAsset covers. For example, one file plus one folder
            // qualifies here.
            get { return AreAnyAssetsSelected && !IsSingleNonFolderAssetSelected; }
        }

        public bool CanExportSelectedAsset
        {
            get { return IsSingleNonFolderAssetSelected; }
        }

        public bool CanImportLibzip
        {
            get { return true; }
        }

        public bool ContextMenuCanImportLibzip
        {
            get { return SelectedLibrary.InUserLibrary; }
        }

        public bool CanShowUserLibraryEmptyTip
        {
            // The empty tip depends on the library's direct Children count, so a library with only
            // empty folders does not show it.
            get { return (SelectedLibrary.InUserLibrary && (SelectedLibrary.Children.Count <= 0) && !SearchInProgress); }
        }

        public bool CanCopySelectedAssetsToAnotherLibrary
        {
            get { return AreItemsSelected; }
        }

        public bool CanMoveSelectedAssetsToAnotherLibrary
        {
            get { return HasUserLibraryItemsSelected; }
        }

        public bool CanCopyOrMoveSelectedAssetsToAnotherLibrary
        {
            get { return AreItemsSelected; }
        }

        public bool CanRenameLibrary
        {
            // Renaming is offered only for libraries listed in the user category.
            get { return _libraryItemsViewModel.UserCategoryLibraries.Contains(SelectedLibrary); }
        }

        public bool IsNotLastUserLibrary
        {
            // Lets bindings block deleting the last user library; DeleteLibrary itself needs
            // another user library to select afterwards.
            get { return _libraryItemsViewModel.UserCategoryLibraries.Count() > 1; }
        }

        public override ICommand ImportMediaToFolderCommand
        {
            get
            {
                // Imports into the first selected item. ImportMediaToFolder falls back to
                // SelectedLibrary when that item is null or not a folder.
                return _ImportMediaToFolderCommand ??
                       (_ImportMediaToFolderCommand =
                        new RelayCommand(() => ImportMediaToFolder(SelectedItems.FirstOrDefault()), () => CanImportToFolder));
            }
        }

        public override ICommand ImportMediaToCurrentLibraryCommand
        {
            get
            {
                // Passing null always routes the import to SelectedLibrary through
                // ImportMediaToFolder's fallback.
                return _ImportMediaToCurrentLibraryCommand ??
                       (_ImportMediaToCurrentLibraryCommand =
                        new RelayCommand(() => ImportMediaToFolder(null), () => true));
            }
        }

        public override ICommand ImportMediaWithLibrarySelectionCommand
        {
            get
            {
                return _ImportMediaWithLibrarySelectionCommand ??
                       (_ImportMediaWithLibrarySelectionCommand =
                        new RelayCommand(ImportMediaWithLibrarySelection, () => true));
            }
        }

        public ICommand CreateNewFolderCommand
        {
            get
            {
                return _CreateNewFolderCommand ??
                       (_CreateNewFolderCommand = new RelayCommand(CreateNewFolder, () => CanCreateNewFolder));
            }
        }

        public ICommand DownloadMoreAssetsCommand
        {
            get
            {
                return _DownloadMoreAssetsCommand ??
                       (_DownloadMoreAssetsCommand =
                        new RelayCommand<AssetStoreUISourceType>(DownloadMoreAssets, unused => true));
            }
        }

        public ICommand SelectAllItemsCommand
        {
            get
            {
                return _SelectAllItemsCommand ??
                       (_SelectAllItemsCommand = new RelayCommand(SelectAllItems, () => true));
            }
        }

        public ICommand AddSelectedItemsToTimelineCommand
        {
            get
            {
                return _AddSelectedItemsToTimelineCommand ??
                       (_AddSelectedItemsToTimelineCommand =
                        new RelayCommand(AddSelectedToTimeline, () => CanAddSelectedItemsToTimeline));
            }
        }

        public ICommand PreviewSelectedItemCommand
        {
            get
            {
                return _PreviewSelectedItemCommand ??
                       (_PreviewSelectedItemCommand = new RelayCommand(PreviewSelectedItem, () => CanPreviewSelectedItem));
            }
        }

        public ICommand RenameSelectedItemCommand
        {
            get
            {
                return _RenameSelectedItemCommand ??
                       (_RenameSelectedItemCommand = new RelayCommand(RenameSelectedItem, () => CanRenameSelectedItem));
            }
        }

        public ICommand ImportLibzipCommand
        {
            get { return _ImportLibzipCommand ??
                         (_ImportLibzipCommand = new RelayCommand(ImportLibzips, () => CanImportLibzip));
            }
        }

        public ICommand RenameLibraryCommand
        {
            get
            {
                return _renameLibraryCommand ??
                       (_renameLibraryCommand = new RelayCommand<AssetViewModel>(RenameLibrary, _ => true));
            }
        }

        public ICommand DeleteLibraryCommand
        {
            get
            {
                return _deleteLibraryCommand ??
                       (_deleteLibraryCommand = new RelayCommand<AssetViewModel>(DeleteLibrary, _ => true));
            }
        }

        public void IsExplorerDragOverWindowChanged(object sender, EventArgs e)
        {
            // The property name is a literal string, so renaming IsRemarkableAssetDragDrop means
            // updating it here and in IsAssetDraggingChanged and the IsRemarkableDragOverLibrary
            // setter.
            OnPropertyChanged("IsRemarkableAssetDragDrop");
        }

        /// <summary>
        /// Loads each reported folder into the tree, re-sorts, then switches to the library holding
        /// the last loaded asset. In that library it selects every new asset found under it and
        /// scrolls to the last one. Folders that fail to load are skipped, and if none load nothing
        /// else changes.
        /// </summary>
        public void AssetAddedHandler(RemarkableLibraryAssetAddedEventArgs args)
        {
            var addedVms = new List<AssetViewModel>();

            foreach (string newPath in args.AssetFolderList)
            {
                var newAssetViewModel = _libraryFileManager.LoadAssetFolder(newPath, null);
                if (newAssetViewModel != null)
                    addedVms.Add(newAssetViewModel);
            }
            SortTree();

            var lastAdded = addedVms.LastOrDefault();
            if (lastAdded == null) //It appears that no assets were added to the library.
                return;

            // The search is cleared before selecting, because the SearchText setter clears the
            // selection whenever search switches between empty and non-empty.
            ClearSearch();
            var containingLibrary = GetParentLibrary(lastAdded);
            if (containingLibrary == null) //We couldn't find a root library.
                return;

            // SetSelectedLibrary clears the selection through RefreshSelectedLibraryView and
            // resets InSelectedLibrary across libraries. The loop below then recomputes each new
            // asset's flag against the newly selected library.
            SetSelectedLibrary(containingLibrary);
            ClearSelectedItems();
            foreach (var addedVM in addedVms)
            {
                addedVM.InSelectedLibrary = SelectedLibrary.IsAnAncestor(addedVM);
                if (addedVM.InSelectedLibrary)
                    addedVM.IsSelected = true;
            }
            LibraryHelper.BringAssetIntoView(lastAdded);
        }

        /// <summary>
        /// Events with no folders are dropped here. The rest are queued on the UI dispatcher with
        /// BeginInvoke, so the raising thread does not wait for the tree update.
        /// </summary>
        private void AssetAddedHandler(object sender, RemarkableLibraryAssetAddedEventArgs args)
        {
            if (args == null || args.AssetFolderList.Count == 0)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() => AssetAddedHandler(args)));
        }

        /// <summary>
        /// Finds the first non-folder asset in the selected library whose disk path matches the
        /// reported folder, ignoring case, and stores the new last-used date. The tree is re-sorted
        /// only when the sort is by last-used date descending, since no other order depends on that
        /// date. Assets in other libraries are not searched.
        /// </summary>
        private void AssetUsedHandler(object sender, RemarkableLibraryAssetUsedEventArgs args)
        {
            AssetFinderFunction locator = assetVM =>
            {
                if (assetVM.IsFolder)
                    return false;

                string assetPath = FullDiskPath(assetVM.FullItemName);

                return string.Compare(args.AssetFolder, assetPath, StringComparison.CurrentCultureIgnoreCase) == 0;
            };

            var foundAssetViewModel = _assetFinder.FindFirstAssetRecursive(SelectedLibrary.Children, locator);

            if (foundAssetViewModel != null)
            {
                foundAssetViewModel.LastUsedDate = args.LastUsedDate;
                if (LibrarySorter.SortType == SortTypes.LastUsedDateDescending)
                {
                    SortTree();
                    LibraryHelper.BringAssetIntoView(foundAssetViewModel);
                }
            }
        }

        /// <summary>
        /// Answers a synchronous path query: a null or empty id yields an empty string right away.
        /// Otherwise the lookup runs through Dispatcher.Invoke, which blocks until it finishes, so
        /// args.Result is already set when this handler returns to the code that raised the event.
        /// </summary>
        private void FindAssetPathWithAssetIdHandler(object sender, FindAssetPathWithAssetIdEventArgs args)
        {
            if (string.IsNullOrEmpty(args.AssetId))
            {
                args.Result = string.Empty;
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action((() =>
            {
                FindAssetPathWithAssetIdHandlerDispatched(args);
            })));
        }

        private void FindAssetPathWithAssetIdHandlerDispatched(FindAssetPathWithAssetIdEventArgs args)
        {
            // The id must parse as a GUID; the Guid string constructor throws a FormatException
            // for any other non-empty text.
            var assetId = new Guid(args.AssetId);
            args.Result = FindAssetPathWithAssetId(assetId);
        }

        /// <summary>
        /// Climbs the Parent chain until it reaches a node whose parent is one of the top-level
        /// libraries, and returns that library. For an asset in a folder in library L, the first
        /// call sees the folder as parent, and the recursive call finds L. A node with no parent
        /// gives null.
        /// </summary>
        public AssetViewModel GetParentLibrary(AssetViewModel assetVM)
        {
            if (assetVM.Parent == null)
                return null;

            foreach (var libVM in _libraryItemsViewModel.Libraries)
            {
                if (assetVM.Parent == libVM)
                {
                    return libVM;
                }
            }

            return GetParentLibrary(assetVM.Parent);
        }

        /// <summary>
        /// Turns on the inline rename flag for the view that is showing; the command's can-execute
        /// check guarantees one selected user-library item.
        /// </summary>
        private void RenameSelectedItem()
        {
            var assetItem = SelectedItems.FirstOrDefault();

            if (SearchInProgress)
            {
                assetItem.IsRenamingInSearchView = true;
            }
            else
            {
                assetItem.IsRenamingInTreeView = true;
            }
        }

        /// <summary>
        /// Shows the preview only for a single selected file and only when its relative path maps
        /// to a disk path. The image flag comes from the asset type.
        /// </summary>
        public override void PreviewSelectedItem()
        {
            if (!CanPreviewSelectedItem)
                return;

            var assetItem = SelectedItems.FirstOrDefault();
            string fullRelativeItemPath = assetItem.FullItemPath;

            string fullDiskItemPath = FullDiskPath(fullRelativeItemPath);

            if (fullDiskItemPath != null)
            {
                _previewWindowManager.ShowPreviewWindow(fullDiskItemPath, assetItem.ItemName, assetItem.AssetType == AssetType.Image, true);
            }
        }

        /// <summary>
        /// Both overloads clear the selection before handing off to the importer. This one imports
        /// the given files; the parameterless one lets the importer ask for files itself.
        /// </summary>
        public override void ImportLibzips(IEnumerable<string> libzipFiles)
        {
            ClearSelectedItems();
            _libzipImporter.ImportLibzips(libzipFiles);
        }

        public void ImportLibzips()
        {
            ClearSelectedItems();
            _libzipImporter.ImportLibzips();
        }

        /// <summary>
        /// Refreshes the items view model's selection first, because every property raised below
        /// reads SelectedItems.
        /// </summary>
        public override void NotifySelectionChanged()
        {
            _libraryItemsViewModel.UpdatedSelectedItems();

            base.OnPropertyChanged(nameof(CanAddSelectedItemsToTimeline));
            base.OnPropertyChanged(nameof(CanPreviewSelectedItem));
            base.OnPropertyChanged(nameof(CanRenameSelectedItem));
            base.OnPropertyChanged(nameof(CanRemoveSelectedItems));
            base.OnPropertyChanged(nameof(CanCreateNewFolder));
            base.OnPropertyChanged(nameof(CanImportToLibrary));
            base.OnPropertyChanged(nameof(CanImportToFolder));
            base.OnPropertyChanged(nameof(CanShowDetailsDialog));
            base.OnPropertyChanged(nameof(CanExportEntireLibrary));
            base.OnPropertyChanged(nameof(CanExportSelectedAssets));
            base.OnPropertyChanged(nameof(AreAnyAssetsSelected));
            base.OnPropertyChanged(nameof(AreAnyFolderAssetsSelected));
            base.OnPropertyChanged(nameof(CanExportSelectedAsset));
            base.OnPropertyChanged(nameof(ContextMenuCanImportLibzip));
            base.OnPropertyChanged(nameof(CanShowUserLibraryEmptyTip));
            base.OnPropertyChanged(nameof(IsSingleNonFolderAssetSelected));
            base.OnPropertyChanged(nameof(IsSingleItemSelected));
            base.OnPropertyChanged(nameof(CanMoveSelectedAssetsToAnotherLibrary));
            base.OnPropertyChanged(nameof(CanCopySelectedAssetsToAnotherLibrary));
            base.OnPropertyChanged(nameof(CanCopyOrMoveSelectedAssetsToAnotherLibrary));
            base.OnPropertyChanged(nameof(IsNotLastUserLibrary));
        }

        private void DownloadMoreAssets(AssetStoreUISourceType uiSource)
        {
            _urlLauncherGate.LaunchDownloadMoreAssets(uiSource);
        }

        public override void AddSelectedToTimeline()
        {
            // Folders are skipped. The same disk-path list is sent to the timeline and then used
            // to stamp last-used dates, which come back through AssetUsedHandler.
            var paths = (from item in SelectedItems where !item.IsFolder select FullDiskPath(item.FullItemPath)).ToList();
            _assetLibraryGate.AddAssetsToTimeline(paths);
            _assetLibraryGate.UpdateLastUsedDateForAssets(paths);
        }

        /// <summary>
        /// Returns without doing anything.
        /// </summary>
        public override void ExtractSelectedCamrecContents()
        {
            return;
        }

        /// <summary>
        /// Unlike AddSelectedToTimeline, this includes folders, so dragged folders carry their disk
        /// paths too.
        /// </summary>
        public override List<string> GetSelectedItemFilePathsForDragAndDrop()
        {
            return (SelectedItems.Select(item => FullDiskPath(item.FullItemPath))).ToList();
        }

        /// <summary>
        /// Builds the disk paths of the selected files plus the direct children of each selected
        /// folder, not deeper levels. Union drops repeats: selecting file a and its parent folder F
        /// holding a and b gives [a, b].
        /// </summary>
        public List<string> GetSelectedItemPathsAndFolderContents()
        {
            var folders = (from item in SelectedItems where item.IsFolder select item).ToList();

            var paths = (from item in SelectedItems where !item.IsFolder select FullDiskPath(item.FullItemPath)).ToList();

            paths = folders.Aggregate(paths, (current, folder) => current.Union((folder.Children.Select(child => FullDiskPath(child.FullItemPath))).ToList()).ToList());

            return paths;
        }

        public override ReadOnlyCollection<AssetViewModel> SelectedItems
        {
            get { return _libraryItemsViewModel.SelectedItems; }
        }

        public override ObservableCollection<AssetViewModel> Items
        {
            get { return _libraryItemsViewModel.Items; }
        }

        /// <summary>
        /// Unsubscribes the two drag-state handlers and the added and used gate handlers; the
        /// disposing argument is not checked.
        /// </summary>
        private void Dispose(bool disposing)
        {
            _dragState.IsAssetDraggingChanged -= IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged -= IsExplorerDragOverWindowChanged;

            if (_assetLibraryGate != null)
            {
                _assetLibraryGate.RemarkableAssetAdded -= AssetAddedHandler;
                _assetLibraryGate.RemarkableAssetUsed -= AssetUsedHandler;
            }
        }

        /// <summary>
        /// Search is active exactly while this text is non-empty, so clearing the text ends search
        /// mode.
        /// </summary>
        private string _searchText = string.Empty;
        public bool SearchInProgress
        {
            get { return !string.IsNullOrEmpty(SearchText); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Repeated writes of the same text do nothing, so no results are rebuilt and no
                // notifications are raised.
                if (_searchText == value)
                    return;

                // The selection is cleared only when search starts or ends, not on each keystroke.
                // For example, "" to "a" clears it, but "a" to "ab" keeps it.
                if ((_searchText.Any() && !value.Any()) || (!_searchText.Any() && value.Any()))
                {
                    ClearSelectedItems();
                }
                
                _searchText = value;

                // Results are rebuilt only for non-empty text. Clearing the search leaves the old
                // SearchResults in place, but bindings hide them because SearchInProgress is
                // false.
                if (!string.IsNullOrEmpty(_searchText))
                {
                    FindAsset(SearchText);
                }


                OnPropertyChanged(nameof(SearchText));
                OnPropertyChanged(nameof(SearchInProgress));
                OnPropertyChanged(nameof(LibraryAllowDrop));
                OnPropertyChanged(nameof(CanShowUserLibraryEmptyTip));
            }
        }

        private ObservableCollection<AssetViewModel> _searchResults = new ObservableCollection<AssetViewModel>();
        public ObservableCollection<AssetViewModel> SearchResults
        {
            get
            {
                return _searchResults;
            }
            // Replaces the collection only when the new results differ in count or in any
            // FullItemName at the same position, compared without case. Identical results raise no
            // notification, so the list is not rebuilt needlessly.
            set
            {
                bool resultsAreTheSame = SearchResults.Count == value.Count;
                if (resultsAreTheSame)
                {
                    for (int i = 0; i < SearchResults.Count; i++)
                    {
                        if (!SearchResults[i].FullItemName.Equals(value[i].FullItemName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            resultsAreTheSame = false;
                            break;
                        }
                    }
                }
                if (!resultsAreTheSame)
                {
                    SetProperty(ref _searchResults, value, nameof(SearchResults));
                }
            }
        }

        /// <summary>
        /// Collects matches from the whole tree, sorts them with the current sorter, and publishes
        /// them through the comparing SearchResults setter. Renames pass shouldScroll false so the
        /// list does not jump.
        /// </summary>
        private void FindAsset(string searchText, bool shouldScroll = true)
        {
            var results = new ObservableCollection<AssetViewModel>();
            FindAssetRecursive(searchText, Items, results);
            LibrarySorter.SortTree(results);
            SearchResults = results;
            if (shouldScroll)
                 LibraryHelper.ScrollLibraryView(true, true);
        }

        /// <summary>
        /// An item matches only if it is not a folder and every whitespace-separated term of the
        /// search text appears in its ItemName, ignoring case. Unless SearchAllLibraries is set, it
        /// must also be in the selected library. "blue arrow" matches "Arrow Blue 2" but not "Blue
        /// circle". Each item that does not match is deselected.
        /// </summary>
        private void FindAssetRecursive(string searchText, ObservableCollection<AssetViewModel> items, ObservableCollection<AssetViewModel> results)
        {
            foreach (var item in items)
            {
                var searchTextsAreContained = false;
                // Split() with no arguments splits on whitespace, so doubled spaces give empty
                // terms. Those terms are skipped, and text made only of spaces matches nothing.
                var searchTexts = searchText.Split();
                foreach (var searchTextItem in searchTexts)
                {
                    if (!string.IsNullOrEmpty(searchTextItem))
                    {
                        searchTextsAreContained = !item.IsFolder && !(item.ItemName.IndexOf(searchTextItem, StringComparison.CurrentCultureIgnoreCase) < 0);
                        if (!SearchAllLibraries)
                        {
                            searchTextsAreContained = searchTextsAreContained && item.InSelectedLibrary;
                        }
                        if (!searchTextsAreContained)
                        {
                            break;
                        }
                    }
                }
                if (searchTextsAreContained)
                {
                    results.Add(item);
                }
                else
                {
                    item.IsSelected = false;
                }
            }

            // Folders are searched after the current level is scanned, so results list each
            // level's matches before its folders' contents, until the sorter reorders them.
            foreach (var folder in items.Where(item => item.IsFolder))
            {
                FindAssetRecursive(searchText, folder.Children, results);
            }
        }

        private ICommand _ClearSearchCommand;
        public ICommand ClearSearchCommand
        {
            get { return _ClearSearchCommand ?? (_ClearSearchCommand = new RelayCommand(ClearSearch, () => true)); }
        }

        private void ClearSearch()
        {
            SearchText = string.Empty;
        }

        /// <summary>
        /// Startup order matters: the tree is loaded first, then the menu is built from it, then
        /// the saved sort and library selection are applied. That selection is what SelectedLibrary
        /// reads. Sorting and the selection notifications come last.
        /// </summary>
        public override void LoadLibrary()
        {
            _libraryFileManager.LoadLibrary();
            LoadLibraryMenu();
            GetLibrarySettings();
            SortTree();
            NotifySelectionChanged();
        }

        /// <summary>
        /// Builds a view model from loaded asset properties and attaches it. If no parent is given,
        /// it looks for a folder whose disk path matches assetProp.ParentFolder. A node without a
        /// parent becomes a category, and a node whose parent has no parent becomes a library. Size
        /// shows in whole kilobytes: 2,560,000 bytes divided by 1024 gives "2,500 KB" in a culture
        /// that groups digits with commas. Dimensions show as width x height, e.g. "1920 x 1080".
        /// </summary>
        public AssetViewModel AddAssetToTree(ILibraryAssetBasicProperty assetProp, AssetViewModel parentAsset)
        {
            var parentAssetVM = parentAsset ?? FindLibraryFolderByPath(Items, assetProp.ParentFolder);

            var newAssetVM = new AssetViewModel(this, _dragState)
            {
                IsACategory = parentAssetVM == null,
                IsALibrary = parentAssetVM != null && parentAssetVM?.Parent == null,
                Category = assetProp.Category,
                ItemPath = assetProp.Path,
                ItemName = assetProp.DisplayName,
                ThumbnailBitmap = assetProp.ThumbnailBitmap,
                IsCopied = true,
                IsOnline = true,
                IsExpanded = parentAssetVM == null,
                AssetType = assetProp.ItemType,
                IsFolder = assetProp.IsFolder,
                AssetId = assetProp.AssetId == null ? Guid.Empty : new Guid(assetProp.AssetId),
                Creator = assetProp.Creator,
                CreatedDate = assetProp.CreatedDate,
                LastUsedDate = assetProp.LastUsedDate,

                ItemDimensions = new Tuple<int, int>(assetProp.Width, assetProp.Height),
                ItemSize = assetProp.Size,
                ItemDuration = assetProp.Duration,
                StrDimensions = string.Format(NeverTranslateClass.NeverTranslate("{0:D} x {1:D}"), assetProp.Width,
                                        assetProp.Height),
                StrSize = (assetProp.Size / 1024ul).ToString("N0", CultureInfo.CurrentCulture) + NeverTranslateClass.NeverTranslate(" KB"),
                StrDuration =
                    TimeHelper.DurationStringFromFrameObject(assetProp.Duration,
                                                             NeverTranslateClass.NeverTranslate("HH:mm:ss"),
                                                             CultureInfo.CurrentCulture, assetProp.EditRate),
            };

            AddAssetToTree(parentAssetVM, newAssetVM);
            return newAssetVM;
        }

        /// <summary>
        /// A null parent makes the child a top-level item. Once the base reports startup complete,
        /// each addition also switches the tool manager to the library tool mode, as the comment
        /// inside says.
        /// </summary>
        private void AddAssetToTree(AssetViewModel parent, AssetViewModel child)
        {
            if (parent == null)
            {
                Items.Add(child);
            }
            else
            {
                child.Parent = parent;
                parent.Children.Add(child);
            }
            _mostRecentlyAddedAsset = child;

            if (_startupComplete)
            {
                // Override default ToolMode, and show library tools.
                _toolManager.ShowToolMode(ToolMode.Library);
            }
        }

        /// <summary>
        /// Searches the tree depth-first, looking only at folders, and compares each folder's disk
        /// path with the given path without case. The first match wins. An empty path returns null,
        /// which makes AddAssetToTree treat the asset as a top-level item.
        /// </summary>
        public AssetViewModel FindLibraryFolderByPath(ObservableCollection<AssetViewModel> items, string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return null;
            }

            foreach (var avm in items.Where(item => item.IsFolder))
            {
                var path = FullDiskPath(avm.FullItemPath);
                if (path != null && path.Equals(folderPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    return avm;
                }
                var matchingFolder = FindLibraryFolderByPath(avm.Children, folderPath);
                if (matchingFolder != null)
                {
                    return matchingFolder;
                }
            }

            return null;
        }

        private ICommand _AddTimelineSelectionToLibraryCommand;
        public override ICommand AddTimelineSelectionToLibraryCommand
        {
            get
            {
                // Can-execute asks the gate whether the current selection can be added, and is
                // false when there is no gate.
                return _AddTimelineSelectionToLibraryCommand ??
                       (_AddTimelineSelectionToLibraryCommand = new RelayCommand(CreateAssetFromSelection, () => _assetLibraryGate?.CanAddSelectionToLibrary() ?? false));
            }
        }

        /// <summary>
        /// Saves the editor's current selection as a new asset in a library the user picks. The
        /// dialog starts on the selected library when it is a user library, otherwise on the
        /// default library. Text editing is stopped before the gate captures the selection. Nothing
        /// happens if the dialog is cancelled or the library path cannot be resolved.
        /// </summary>
        private void CreateAssetFromSelection()
        {
            AssetViewModel selectedOrDefaultLibrary = SelectedLibrary.InUserLibrary
                               ? SelectedLibrary
                               : _libraryItemsViewModel.DefaultLibrary;

            var libraryChoice = _libraryDialogDisplayer.ShowAddToLibraryDialog(GetSortedUserCategoryLibraries(), selectedOrDefaultLibrary, GetInitialAssetNameFromSelection());

            if (libraryChoice.Result)
            {
                var libVM = libraryChoice.LibraryVM;
                var libName = libraryChoice.Name;
                if (libVM != null)
                {
                    var libPath = FullDiskPath(libVM.FullItemPath);
                    if (libPath != null)
                    {
                        if (_assetLibraryGate != null)
                        {
                            _editorInterop.StopTextEditing();
                            _assetLibraryGate.CreateAssetFromSelection(libPath, libName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Suggests a name for the new asset: empty when nothing is selected, the media's display
        /// name for a single item, or the group resource string for several. The predicate passed
        /// in reports whether a candidate collides with a child of the selected library, and the
        /// creator appends a number to get around that.
        /// </summary>
        private string GetInitialAssetNameFromSelection()
        {
            List<ObjectId> mediaIds = new List<ObjectId>();
            string baseName = string.Empty;
            mediaIds = _assetLibraryGate.GetMediaIdsFromSelection();
            if (mediaIds == null || !mediaIds.Any())
                return baseName;

            if (mediaIds.Count == 1)
                baseName = _mediaProvider.MediaFromId(mediaIds.First()).DisplayName;
            else
                baseName = Resources.IDS_Media_Group;

            Func<string, bool> isUniquePredicate = adjustedName => SelectedLibrary.NewNameCollisionExistsWithChildren(adjustedName);
            try
            {
                baseName = _uniqueNameCreator.GetUniqueNameByAppendingNumber(baseName, isUniquePredicate, true);
            }
            catch (ArgumentNullException)
            {
                baseName = string.Empty;
            }
            return baseName;
        }

        public override void CreateAssetFromFiles(List<string> mediaFilenames)
        {
            AddFilesToLibrary(mediaFilenames);
        }

        private ICommand _RemoveSelectedItemsCommand;
        public ICommand RemoveSelectedItemsCommand
        {
            get { return _RemoveSelectedItemsCommand ?? (_RemoveSelectedItemsCommand = new RelayCommand(RemoveSelectedItems, () => CanRemoveSelectedItems)); }
        }

        /// <summary>
        /// Deletes the selected items that belong to user libraries, after one confirmation; other
        /// selected items are ignored. The preview window is closed first. Descendants are pruned
        /// so that a selected folder and selected files inside it are deleted only once, through
        /// the folder.
        /// </summary>
        public override void RemoveSelectedItems()
        {
            if (!SelectedItems.Any(item => item.InUserLibrary))
                return;

            if (!_libraryDialogDisplayer.ShowDeleteAssetConfirmation())
                return;

            _previewWindowManager.ClosePreviewWindow();


            var deletedAssetVms = new List<AssetViewModel>();
            var failedDeletionAssetVms = new List<AssetViewModel>();
            var libraryItemsToRemove = SelectedItems.Where(item => item.InUserLibrary).ToList();
            PruneDescendants(libraryItemsToRemove);

            foreach (var itemToBeRemoved in libraryItemsToRemove)
            {
                // The file manager sorts each visited node into the deleted list or the failed
                // list. Only nodes it reports as deleted are removed from the view below.
                _libraryFileManager.DeleteLibraryItemRecursive(itemToBeRemoved, deletedAssetVms, failedDeletionAssetVms);
            }

            if (deletedAssetVms.Any())
            {
                var deletedPaths = deletedAssetVms.Select(s => s.FullItemPath).ToList();
                RemoveAssetsFromTree(deletedPaths);
            }

            if (failedDeletionAssetVms.Any())
            {
                // The failure dialog lists only non-folder entries, by their user-facing paths.
                var unsuccessfulDeletions = failedDeletionAssetVms.Where((vm) => !vm.IsFolder)?.Select((vm) => vm.UserFacingItemPath).ToList();
                _libraryDialogDisplayer.FailedFilesErrorDialog(unsuccessfulDeletions, Resources.IDS_Asset_Deletion_Failure);
            }

            NotifySelectionChanged();
        }

        /// <summary>
        /// For each path, removes the matching node from its parent's Children and from
        /// SearchResults. A path not found in one of the two is skipped there.
        /// </summary>
        public void RemoveAssetsFromTree(List<string> removedAssetPaths)
        {
            foreach (var removedAssetPath in removedAssetPaths)
            {
                var removedAssetVm = _assetFinder.FindAssetWithPath(Items, removedAssetPath);
                if (removedAssetVm != null)
                    removedAssetVm.Parent.Children.Remove(removedAssetVm);

                removedAssetVm = _assetFinder.FindAssetWithPath(SearchResults, removedAssetPath);
                if (removedAssetVm != null)
                    SearchResults.Remove(removedAssetVm);
            }
        }

        /// <summary>
        /// Restores the sort settings, casting the stored integer back to SortTypes, and reselects
        /// the saved library by path, ignoring case. If no saved path matches, the first library is
        /// used, so Libraries must not be empty here.
        /// </summary>
        private void GetLibrarySettings()
        {
            LibrarySorter.SortType = (SortTypes)Config.LibraryConfig.AssetSort;
            LibrarySorter.IsReverseOrder = Config.LibraryConfig.SortIsReversed;

            var persistedSelectedLibrary = Config.LibraryConfig.SelectedLibrary;
            var selectedLibrary = _libraryItemsViewModel.Libraries.FirstOrDefault(lib => lib.FullItemPath.Equals(persistedSelectedLibrary, StringComparison.CurrentCultureIgnoreCase)) ?? _libraryItemsViewModel.Libraries.First();
            SetSelectedLibrary(selectedLibrary);
        }

        private void PersistSelectedLibrary()
        {
            if (SelectedLibrary != null)
            {
                Config.LibraryConfig.SelectedLibrary = SelectedLibrary.FullItemPath;
            }
        }

        private void PersistSortSettings()
        {
            Config.LibraryConfig.AssetSort = (int)LibrarySorter.SortType;
            Config.LibraryConfig.SortIsReversed = LibrarySorter.IsReverseOrder;
        }

        /// <summary>
        /// Both helpers sort a copy of the category list, so the items view model's own collections
        /// keep their order.
        /// </summary>
        private ObservableCollection<AssetViewModel> GetSortedCamtasiaCategoryLibraries()
        {
            var camtasiaCategoryLibraries = new ObservableCollection<AssetViewModel>(_libraryItemsViewModel.CamtasiaCategoryLibraries);

            LibrarySorter.SortLibraryItems(camtasiaCategoryLibraries);
            return camtasiaCategoryLibraries;
        }

        private ObservableCollection<AssetViewModel> GetSortedUserCategoryLibraries()
        {
            var userCategoryLibraries = new ObservableCollection<AssetViewModel>(_libraryItemsViewModel.UserCategoryLibraries);

            LibrarySorter.SortLibraryItems(userCategoryLibraries);
            return userCategoryLibraries;
        }

        private LibraryMenuItem _SelectedLibraryMenuItem;
        public LibraryMenuItem SelectedLibraryMenuItem
        {
            get
            {
                return _SelectedLibraryMenuItem;
            }

            // SetProperty returns true only on a real change, so picking the current library again
            // does not persist or reset the view.
            set
            {
                if (SetProperty(ref _SelectedLibraryMenuItem, value, nameof(SelectedLibraryMenuItem)))
                {
                    OnPropertyChanged(nameof(SelectedLibrary));
                    OnPropertyChanged(nameof(SelectedLibraryIsEmpty));
                    OnPropertyChanged(nameof(CanShowUserLibraryEmptyTip));
                    OnPropertyChanged(nameof(CanRenameLibrary));
                    PersistSelectedLibrary();
                    // This resets selection and search after any library change, which is why
                    // callers that select new assets do so after SetSelectedLibrary.
                    RefreshSelectedLibraryView();
                }
            }
        }

        /// <summary>
        /// Reads through the menu item, so it throws until a library menu item has been selected;
        /// LoadLibrary takes care of that.
        /// </summary>
        public AssetViewModel SelectedLibrary
        {
            get { return SelectedLibraryMenuItem.AssetViewModel; }
        }

        /// <summary>
        /// Marks only the library whose path matches the selection (ignoring case) as selected and
        /// expanded, and collapses the others. It then updates InSelectedLibrary on every
        /// descendant and clears the search text.
        /// </summary>
        private void RefreshSelectedLibraryView()
        {
            ClearSelectedItems();
            foreach (var assetVm in _libraryItemsViewModel.Libraries)
            {
                var inSelectedLib = String.Equals(SelectedLibrary.FullItemPath, assetVm.FullItemPath, StringComparison.CurrentCultureIgnoreCase);
                assetVm.IsASelectedLibrary = inSelectedLib;
                assetVm.IsExpanded = inSelectedLib;
                RefreshLibraryItemVisibilityRecursive(assetVm, inSelectedLib);
            }
            SearchText = string.Empty;
        }

        /// <summary>
        /// Categories and libraries keep their own InSelectedLibrary value; only folders and assets
        /// below them receive the flag.
        /// </summary>
        private void RefreshLibraryItemVisibilityRecursive(AssetViewModel assetVM, bool inSelectedLibrary)
        {
            if (assetVM == null)
                return;

            if (!assetVM.IsACategory && !assetVM.IsALibrary)
            {
                assetVM.InSelectedLibrary = inSelectedLibrary;
            }

            if (assetVM.Children == null || !assetVM.Children.Any())
                return;

            foreach (var child in assetVM.Children)
            {
                RefreshLibraryItemVisibilityRecursive(child, inSelectedLibrary);
            }
        }

        /// <summary>
        /// Renames on disk first and changes ItemName only on success. The catch order matters:
        /// ArgumentException must be caught before SystemException, its base type. An IOException
        /// gets the in-use message only when one of the affected assets is open in the editor;
        /// every other failure shows the general rename error.
        /// </summary>
        public override void RequestRenameSelection(BinItemViewModel itemToRename, string newText)
        {
            var itemToRenameAsAVM = itemToRename as AssetViewModel;

            if (itemToRenameAsAVM == null)
            {
                return;
            }

            newText = newText.Trim();
            try
            {
                _libraryFileManager.RenameAssetFolder(itemToRenameAsAVM.FullItemName, newText);
            }
            catch (ArgumentException)
            {
                _libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
                return;
            }
            catch (Exceptions.LibraryRenamePathTooLongException)
            {
                _libraryDialogDisplayer.ShowMaxPathErrorDialog();
                return;
            }
            catch (System.IO.IOException)
            {
                if (AssetInUseByCamasia(itemToRenameAsAVM))
                {
                    _libraryDialogDisplayer.FailedFilesErrorDialog(new List<string> { itemToRenameAsAVM.ItemName }, Resources.IDS_Rename_In_Use_Asset_Error);
                    return;
                }
                _libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
                return;
            }
            catch (SystemException)
            {
                _libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
                return;
            }

            itemToRenameAsAVM.ItemName = newText;
            // During a search the results are rebuilt without scrolling; otherwise the tree is
            // re-sorted and the renamed node brought into view.
            if (SearchInProgress) // We don't really want to be re-sorting your search.  It's jarring.
            {
                FindAsset(SearchText, false);
            }
            else
            {
                SortTree();
                LibraryHelper.BringAssetIntoView(itemToRenameAsAVM);
            }
        }

        /// <summary>
        /// Asks the gate about a file's own id, or for a folder about the ids of its non-folder
        /// descendants. It returns true at the first one in use, and a folder with no files gives
        /// false.
        /// </summary>
        private bool AssetInUseByCamasia(AssetViewModel asset)
        {
            var assetIds = new List<string>();

            if (!asset.IsFolder)
            {
                assetIds.Add(asset.AssetId.ToString());
            }
            else
            {
                assetIds = asset.Descendants.Where(item => !item.IsFolder).Select(item => item.AssetId.ToString()).ToList();
            }

            foreach (var assetId in assetIds)
            {
                if (_assetLibraryGate.AssetInUseByCamtasia(assetId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the check above, this collects the root and every descendant, folders included,
        /// that the gate reports as in use. Callers get the matching view models rather than a
        /// single yes or no.
        /// </summary>
        public List<AssetViewModel> GetAssetsInUseByCamtasiaForViewModel(AssetViewModel root)
        {
            var assets = new List<AssetViewModel> { root };

            if (root.IsFolder)
            {
                assets.AddRange(root.Descendants);
            }

            var assetsInUse = assets.Where((asset) => _assetLibraryGate.AssetInUseByCamtasia(asset.AssetId.ToString())).ToList();

            return assetsInUse;
        }

        public bool CanCreateNewFolder
        {
            // Needs no search text, a selection of at most one item, and a user library as the
            // target.
            get { return !SearchInProgress && (!SelectedItems.Any() || IsSingleItemSelected) && SelectedLibrary.InUserLibrary; }
        }

        public void CreateNewFolder()
        {
            // With nothing selected the new folder goes in the library; with a folder selected it
            // goes in that folder; with a file selected it goes in the file's parent.
            var destinationFolder = SelectedItems.Count == 0
                ? SelectedLibrary
                : (SelectedItems[0].IsFolder ? SelectedItems[0] : SelectedItems[0].Parent);

            var folderName = Resources.IDS_Asset_New_Folder;
            var newFolder = new AssetViewModel(this, _dragState) { ItemPath = "", IsFolder = true, Category = LibraryDefines.UserLibrariesCategory, InSelectedLibrary = true };
            var newFolderFullPath = destinationFolder.FullItemName;

            var success = false;
            // Tries the plain resource name first, then the name followed by "(1)", "(2)" and so
            // on. For example, if the plain name and "(1)" exist, the third try creates "(2)". At
            // most 999 names are tried, up to "(998)". Exceptions end the attempt with an error
            // dialog; a false return means try the next name.
            for (var i = 1; i < 1000; i++)
            {
                newFolder.ItemName = folderName;
                try
                {
                    success = _libraryFileManager.CreateNewFolder(newFolderFullPath, folderName);
                }
                catch (PathTooLongException)
                {
                    _libraryDialogDisplayer.ShowMaxPathErrorDialog();
                    return;
                }
                catch (SystemException)
                {
                    _libraryDialogDisplayer.ShowFolderCreationErrorDialog();
                    return;
                }

                if (success)
                    break;

                folderName = Resources.IDS_Asset_New_Folder + string.Format(NeverTranslateClass.NeverTranslate("({0})"), i);
            }

            if (!success)
            {
                _libraryDialogDisplayer.ShowFolderCreationErrorDialog();
                return;
            }

            // The view node is attached only after the disk folder exists. It is then selected and
            // put into rename mode so the user can name it at once.
            AddAssetToTree(destinationFolder, newFolder);


            SortTree();

            // ClearSelectedItems runs after SortTree and before the new folder is selected, so the
            // new folder ends up as the only selected item.
            ClearSelectedItems();
            newFolder.IsSelected = true;
            newFolder.IsRenamingInTreeView = true;
            newFolder.Parent.IsExpanded = true;
            LibraryHelper.BringAssetIntoView(newFolder);
        }

        /// <summary>
        /// Opens the file dialog at the last import folder and, when files were chosen, remembers
        /// the directory of the first one for next time. Callers treat an empty array as cancelled.
        /// </summary>
        private string[] GetFilesToImport()
        {
            var files = _libraryDialogDisplayer.ShowOpenFileDialog(Config.GeneralConfig.MRUImportPath);
            if (files.Any())
            {
                Config.GeneralConfig.MRUImportPath = Path.GetDirectoryName(files[0]);
            }
            return files;
        }

        /// <summary>
        /// Asks which user library to use, starting on the selected library if it is a user library
        /// and otherwise on the default library. The gate then creates the assets; the new nodes
        /// arrive later through AssetAddedHandler.
        /// </summary>
        private void AddFilesToLibrary(List<string> filesToAdd)
        {
            AssetViewModel selectedOrDefaultLibrary = SelectedLibrary.InUserLibrary
                               ? SelectedLibrary
                               : _libraryItemsViewModel.DefaultLibrary;

            var libraryChoice = _libraryDialogDisplayer.ShowAddToLibraryDialog(GetSortedUserCategoryLibraries(), selectedOrDefaultLibrary, null);

            if (libraryChoice.Result)
            {
                _assetLibraryGate.CreateRemarkableAssetFromFiles(filesToAdd, libraryChoice.LibraryVM.FullItemPath);
            }
        }

        public void ImportMediaWithLibrarySelection()
        {
            var files = GetFilesToImport();
            if (!files.Any())
                return;

            AddFilesToLibrary(files.ToList());
        }

        /// <summary>
        /// Uses the given node only if it is a folder, and otherwise the selected library. As with
        /// AddFilesToLibrary, the tree updates when the gate reports the added assets.
        /// </summary>
        public void ImportMediaToFolder(AssetViewModel destinationFolder)
        {
            var files = GetFilesToImport();

            if (!files.Any())
                return;

            AssetViewModel libraryPath = destinationFolder != null && destinationFolder.IsFolder
                               ? destinationFolder
                               : SelectedLibrary;

            _assetLibraryGate.CreateRemarkableAssetFromFiles(files.ToList(), libraryPath.FullItemPath);
        }

        /// <summary>
        /// Dropping is ignored during search. A drop target that is not an AssetViewModel becomes
        /// null, which MoveSelectedAssetsToFolder replaces with the selected library.
        /// </summary>
        public override void DropSelectedOntoItem(BinItemViewModel item)
        {
            if (SearchInProgress)
                return;

            MoveSelectedAssetsToFolder(item as AssetViewModel);
        }

        /// <summary>
        /// Moves one node into a destination folder on disk and in the tree. A name clash is found
        /// by comparing ItemNameOnDisk without case. Because the choice is passed by ref, an "apply
        /// to all" answer given once is reused for later items without asking again.
        /// </summary>
        private void MoveAsset(AssetViewModel sourceAssetVM, AssetViewModel destinationAssetVM, ref DuplicateAssetChoice duplicateAssetChoice)
        {
            CopyOption copyOption;
            var overwriteAssetName = sourceAssetVM.ItemName;
            var assetCollision = destinationAssetVM.Children.FirstOrDefault((item) => item.ItemNameOnDisk.Equals(sourceAssetVM.ItemNameOnDisk, StringComparison.CurrentCultureIgnoreCase));
            if (assetCollision != null)
            {
                if (!duplicateAssetChoice.ApplyToAll)
                {
                    duplicateAssetChoice = _libraryDialogDisplayer.ShowDuplicateAssetDialog(overwriteAssetName, !assetCollision.IsFolder);
                }
                copyOption = duplicateAssetChoice.Option;
            }
            else
            {
                copyOption = CopyOption.NoDuplication;
            }

            // The file manager is called even when the choice is CancelCopy; the tree is left
            // alone in that case. With KeepBoth, the returned name is the one the asset got on
            // disk, and the node takes it.
            overwriteAssetName = _libraryFileManager.MoveAssetIntoFolder(sourceAssetVM.FullItemName, destinationAssetVM.FullItemName, copyOption);
            
            if (copyOption == CopyOption.CancelCopy)
                return;

            if (copyOption == CopyOption.Overwrite)
            {
                //This executes after the asset has been moved and overwritten on disk.
                destinationAssetVM.Children.Remove(assetCollision);
            }

            // The node is detached from its old parent before it is re-parented, so it never sits
            // in two Children collections.
            sourceAssetVM.Parent.Children.Remove(sourceAssetVM);
            sourceAssetVM.Parent = destinationAssetVM;
            destinationAssetVM.Children.Add(sourceAssetVM);
            if (copyOption == CopyOption.KeepBoth)
            {
                sourceAssetVM.ItemName = overwriteAssetName;
            }
        }

        /// <summary>
        /// Moves the pruned, user-library part of the selection into the destination, or into the
        /// selected library when destination is null. It returns the items whose move did not
        /// throw. Failures are grouped into path-too-long, in-use and other, and each group gets
        /// its own dialog, in that order, after sorting.
        /// </summary>
        public List<AssetViewModel> MoveSelectedAssetsToFolder(AssetViewModel destination, DuplicateAssetChoice duplicateAssetChoice = null)
        {
            if (destination == null)
            {
                destination = SelectedLibrary;
            }

            var libraryItemsToMove = PruneSelectedItems(destination);
            var commonAssetMoveDelegate = new List<AssetViewModel>();
            libraryItemsToMove = libraryItemsToMove.Where(item => item.InUserLibrary).ToList();

            if (!libraryItemsToMove.Any())
                return commonAssetMoveDelegate;

            var failedMoveList = new List<string>();
            var failedLongPathMoveList = new List<string>();
            var failedInUseAssetMoveList = new List<string>();
            if (duplicateAssetChoice == null)
                duplicateAssetChoice = new DuplicateAssetChoice { ApplyToAll = false, Option = CopyOption.NoDuplication };
            foreach (var assetVM in libraryItemsToMove)
            {
                try
                {
                    MoveAsset(assetVM, destination, ref duplicateAssetChoice);
                    commonAssetMoveDelegate.Add(assetVM);
                }
                catch (PathTooLongException)
                {
                    failedLongPathMoveList.Add(assetVM.ItemName);
                }
                catch (SystemException ex)
                {
                    // After a failed overwrite, the clashing node is dropped from the view if its
                    // files are no longer on disk, so the tree does not show an asset that is
                    // gone.
                    if (duplicateAssetChoice.Option == CopyOption.Overwrite)
                    {
                        var overwriteAsset = destination.Children.FirstOrDefault((item) => item.ItemNameOnDisk.Equals(assetVM.ItemNameOnDisk, StringComparison.CurrentCultureIgnoreCase));
                        if (overwriteAsset != null && !_libraryFileManager.AssetExistOnDisk(overwriteAsset.FullItemName))
                        {
                            destination.Children.Remove(overwriteAsset);
                        }
                    }

                    if (ex is IOException && AssetInUseByCamasia(assetVM))
                        failedInUseAssetMoveList.Add(assetVM.ItemName);
                    else
                        failedMoveList.Add(assetVM.ItemName);
                }
            }

            SortTree();

            destination.IsExpanded = true;
            // libraryItemsToMove is not empty at this point because of the early return above, so
            // First cannot throw.
            LibraryHelper.BringAssetIntoView(libraryItemsToMove.First());

            if (failedLongPathMoveList.Any())
            {
                _libraryDialogDisplayer.FailedFilesErrorDialog(failedLongPathMoveList, Resources.IDS_Library_Move_MaxPath_Failure);
            }

            if (failedInUseAssetMoveList.Any())
            {
                _libraryDialogDisplayer.FailedFilesErrorDialog(failedInUseAssetMoveList, Resources.IDS_Move_In_Use_Asset_Error);
            }

            if (failedMoveList.Any())
            {
                _libraryDialogDisplayer.FailedFilesErrorDialog(failedMoveList, Resources.IDS_Library_Move_Failure);
            }

            return commonAssetMoveDelegate;
        }

        /// <summary>
        /// Removes items that would contain the destination, items already covered by a selected
        /// ancestor, and the destination itself. By default it also removes items whose parent is
        /// already the destination. Copying passes false so items already in the target library are
        /// still copied.
        /// </summary>
        private List<AssetViewModel> PruneSelectedItems(AssetViewModel destination, bool pruneWhenDestinationIsParent = true)
        {
            var filteredItems = SelectedItems.ToList();
            PruneParentsOfDestination(filteredItems, destination);
            PruneDescendants(filteredItems);
            return filteredItems.Where(item => item != destination && (item.Parent != destination || !pruneWhenDestinationIsParent)).ToList();
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift the items still to be visited. It drops each
        /// item for which IsAnAncestor(destination) holds, keeping a folder from being moved into
        /// its own subtree.
        /// </summary>
        private void PruneParentsOfDestination(List<AssetViewModel> items, AssetViewModel destination)
        {
            for (var i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].IsAnAncestor(destination))
                {
                    items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Drops each item for which IsAnAncestor holds on some earlier entry in the list. With [F,
        /// F/a, b], F/a goes and [F, b] remains. The backward outer loop keeps the remaining
        /// indices valid after RemoveAt.
        /// </summary>
        private void PruneDescendants(List<AssetViewModel> items)
        {
            for (var i = items.Count - 1; i >= 0; i--)
            {
                for (var j = 0; j < i; j++)
                {
                    if (items[j].IsAnAncestor(items[i]))
                    {
                        items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        private bool _SearchAllLibraries;
        public bool SearchAllLibraries
        {
            get { return _SearchAllLibraries; }
            set
            {
                // Changing the scope re-runs an active search at once so the results match the new
                // setting.
                if (SetProperty(ref _SearchAllLibraries, value, nameof(SearchAllLibraries)))
                {
                    if (SearchInProgress)
                    {
                        FindAsset(SearchText);
                    }
                }
            }
        }

        private ICommand _SetSearchModeCommand;
        public ICommand SetSearchModeCommand
        {
            get
            {
                return _SetSearchModeCommand ??
                       (_SetSearchModeCommand = new RelayCommand<bool>(SetSearchMode, _ => true));
            }
        }

        private void SetSearchMode(bool searchAllLibraries)
        {
            SearchAllLibraries = searchAllLibraries;
        }

        /// <summary>
        /// Every relative-to-disk path conversion in this class goes through the file manager;
        /// callers check for a null result in several places.
        /// </summary>
        private string FullDiskPath(string fullNodePath)
        {
            return _libraryFileManager.FullDiskPath(fullNodePath);
        }

        public void IsAssetDraggingChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsRemarkableAssetDragDrop");
            OnPropertyChanged("LibraryAllowDrop");
        }

        public bool LibraryAllowDrop
        {
            get
            {
                // With no search text, drops are always allowed. During a search they are allowed
                // only while neither an asset nor an asset folder is being dragged, because &&
                // binds tighter than ||.
                return (!_dragState.IsAssetDragging && !_dragState.IsAssetFolderDragging && SearchInProgress || !SearchInProgress);
            }
        }

        private bool _IsRemarkableDragOverLibrary;
        public bool IsRemarkableDragOverLibrary
        {
            get { return _IsRemarkableDragOverLibrary; }
            set
            {
                if (SetProperty(ref _IsRemarkableDragOverLibrary, value,
                                nameof(IsRemarkableDragOverLibrary)))
                {
                    OnPropertyChanged("IsRemarkableAssetDragDrop");
                }
            }
        }

        /// <summary>
        /// Beyond a check on the selected library's category, this needs some drag to be under way:
        /// an asset, an asset folder, an Explorer drag over the window, or the drag-over-library
        /// flag.
        /// </summary>
        public bool IsRemarkableAssetDragDrop
        {
            get
            {
                return !SelectedLibrary.InCamtasiaLibrary && (_dragState != null && (_dragState.IsAssetDragging || _dragState.IsExplorerDragOverWindow || _dragState.IsAssetFolderDragging || IsRemarkableDragOverLibrary));
            }
        }

        private ICommand _CreateNewLibraryCommand;
        public ICommand CreateNewLibraryCommand
        {
            get
            {
                return _CreateNewLibraryCommand ??
                       (_CreateNewLibraryCommand = new RelayCommand(() => CreateNewLibrary(), () => true));
            }
        }

        /// <summary>
        /// The dialog gets the menu entries without the upgrade entry. A confirmed dialog creates
        /// the library, either blank or copied from the chosen source; a cancelled one returns
        /// null.
        /// </summary>
        public AssetViewModel CreateNewLibrary()
        {
            var chosenDetails = _libraryDialogDisplayer.ShowCreateNewLibraryDialog(MenuLibraries.Except(new List<LibraryMenuItem>() { _upgrade30LibraryMenuItem }).ToList());
            return chosenDetails.Result ? CreateNewLibrary(chosenDetails.LibraryVM, chosenDetails.Name) : null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="SystemException comes from the file system.")]
        public AssetViewModel CreateNewLibrary(AssetViewModel sourceLibraryVM, string newLibraryName)
        {
            // Creates a library folder with a unique name, either blank or copied from the source
            // library, then loads and selects it. Any failure shows a dialog and returns null.
            // Where a folder may have been half created, it is cleaned up. The two custom
            // exceptions are caught after SystemException, so C# requires that they do not derive
            // from it.
            if (string.IsNullOrEmpty(newLibraryName))
            {
                _libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
                return null;
            }

            var newLibraryFolder = _libraryFileManager.NewLibraryPath(newLibraryName);
            if (string.IsNullOrEmpty(newLibraryFolder))
            {
                _libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
                return null;
            }

            try
            {
                newLibraryFolder = _uniqueNameCreator.GetUniqueDirectory(newLibraryFolder);
                // The final name is the last segment of the unique folder, so it can differ from
                // what the user typed if that name was already taken.
                newLibraryName = Path.GetFileName(newLibraryFolder);

                if (sourceLibraryVM == null)
                    _libraryFileManager.CreateNewBlankLibrary(newLibraryFolder);
                else
                    _libraryFileManager.CreateNewLibrary(newLibraryName, FullDiskPath(sourceLibraryVM?.FullItemPath));
            }
            catch (ArgumentNullException)
            {
                _libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
                return null;
            }
            catch (PathTooLongException)
            {
                _libraryDialogDisplayer.ShowMaxPathErrorDialog();
                _libraryFileManager.CleanUpInvalidUserLibrary(newLibraryName);
                return null;
            }
            catch (SystemException)
            {
                _libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
                _libraryFileManager.CleanUpInvalidUserLibrary(newLibraryName);
                return null;
            }
            catch (Exceptions.LibraryCopyPathTooLongException e)
            {
                _libraryDialogDisplayer.ShowMaxPathErrorDialog();
                _libraryFileManager.CleanUpInvalidUserLibrary(e.RootCopyPath);
                return null;
            }
            catch (Exceptions.LibraryCopyFailedException e)
            {
                _libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
                _libraryFileManager.CleanUpInvalidUserLibrary(e.RootCopyPath);
                return null;
            }

            // After loading, the library lists are refreshed and the menu rebuilt before the new
            // library is selected; SetSelectedLibrary only finds libraries that already have a
            // menu entry.
            var newLibrary = _libraryFileManager.LoadAssetFolder(newLibraryFolder);
            OnPropertyChanged("Libraries");
            OnPropertyChanged(nameof(CopyOrMoveToTargetLibraries));
            LoadLibraryMenu();
            SortTree();
            SetSelectedLibrary(newLibrary);
            return newLibrary;
        }

        /// <summary>
        /// Built fresh and sorted on each read, so bindings only see changes after the
        /// property-changed notifications raised when libraries are created or deleted.
        /// </summary>
        public ObservableCollection<AssetViewModel> CopyOrMoveToTargetLibraries
        {
            get { return GetSortedUserCategoryLibraries(); }
        }

        private ICommand _copySelectedAssetsToAnotherLibraryCommand;
        public ICommand CopySelectedAssetsToAnotherLibraryCommand
        {
            get
            {
                return _copySelectedAssetsToAnotherLibraryCommand ??
                       (_copySelectedAssetsToAnotherLibraryCommand =
                           new RelayCommand<AssetViewModel>(CopySelectedAssetsToAnotherLibrary, _ => true));
            }
        }

        /// <summary>
        /// Copies the pruned selection into the chosen library, keeping items already there. Each
        /// copy is loaded into the tree from the path the file manager returns. An empty path, a
        /// failed load or a copy exception puts the item on a failure list. Cleanup errors after a
        /// failed copy are swallowed so one item cannot stop the rest.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This function cleans up and displays an error for all exceptions.")]
        private void CopySelectedAssetsToAnotherLibrary(AssetViewModel selectedLibrary)
        {
            var selectedLibraryPath = selectedLibrary.FullItemPath;
            if (string.IsNullOrEmpty(selectedLibraryPath))
            {
                _libraryDialogDisplayer.ShowCopyingAssetErrorDialog();
                return;
            }

            var libraryItemsToCopy = PruneSelectedItems(selectedLibrary, false);
            var copiedAssets = new List<AssetViewModel>();
            if (!libraryItemsToCopy.Any())
            {
                _libraryDialogDisplayer.ShowCopyingAssetErrorDialog();
                return;
            }

            var failedCopiedList = new List<string>();
            var failLongPathCopyList = new List<string>();
            foreach (var assetVM in libraryItemsToCopy)
            {
                var assetFullDiskPath = FullDiskPath(assetVM.FullItemName);
                // The library's disk path is looked up again for every item; it does not change
                // inside the loop.
                var libFullDiskPath = FullDiskPath(selectedLibraryPath);

                string newAssetFullDiskPath;
                try
                {
                    newAssetFullDiskPath = _libraryFileManager.CopyAssetToLibrary(assetFullDiskPath, libFullDiskPath);
                }
                catch (Exceptions.LibraryCopyPathTooLongException e)
                {
                    failLongPathCopyList.Add(assetVM.ItemName);
                    try
                    {
                        _libraryFileManager.CleanUpUnfinishedAssetCopy(e.RootCopyPath);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                catch (Exceptions.LibraryCopyFailedException e)
                {
                    failedCopiedList.Add(assetVM.ItemName);
                    try
                    {
                        _libraryFileManager.CleanUpUnfinishedAssetCopy(e.RootCopyPath);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                catch (ArgumentNullException)
                {
                    failedCopiedList.Add(assetVM.ItemName);
                    continue;
                }

                if (string.IsNullOrEmpty(newAssetFullDiskPath))
                {
                    failedCopiedList.Add(assetVM.ItemName);
                    continue;
                }

                var newAssetViewModel = _libraryFileManager.LoadAssetFolder(newAssetFullDiskPath);
                if (newAssetViewModel == null)
                {
                    failedCopiedList.Add(assetVM.ItemName);
                    continue;
                }
                copiedAssets.Add(newAssetViewModel);
            }

            // Clearing search and switching library both reset the selection, so the copies are
            // flagged visible and selected only after those steps.
            if (copiedAssets.Any())
            {
                OnPropertyChanged("Libraries");
                SortTree();
                ClearSearch();
                SetSelectedLibrary(selectedLibrary);
                ClearSelectedItems();
                foreach (var newAsset in copiedAssets)
                {
                    RefreshLibraryItemVisibilityRecursive(newAsset, true);
                    newAsset.IsSelected = true;
                }
                LibraryHelper.BringAssetIntoView(copiedAssets.First());
            }

            if (failLongPathCopyList.Any())
            {
                _libraryDialogDisplayer.FailedFilesErrorDialog(failLongPathCopyList, Resources.IDS_Library_Copy_MaxPath_Failure);
            }

            if (failedCopiedList.Any())
            {
                _libraryDialogDisplayer.FailedFilesErrorDialog(failedCopiedList, Resources.IDS_Library_Copy_Failure);
            }
        }

        private ICommand _moveSelectedAssetsToAnotherLibraryCommand;
        public ICommand MoveSelectedAssetsToAnotherLibraryCommand
        {
            get
            {
                return _moveSelectedAssetsToAnotherLibraryCommand ??
                       (_moveSelectedAssetsToAnotherLibraryCommand =
                           new RelayCommand<AssetViewModel>(MoveSelectedAssetsToAnotherLibrary,
                                                            (AssetViewModel _) => CanMoveSelectedAssetsToAnotherLibrary));
            }
        }

        /// <summary>
        /// Moves with KeepBoth applied to all, so clashes in the target library are kept under new
        /// names without a dialog. If anything moved, it switches to that library and selects the
        /// moved items.
        /// </summary>
        private void MoveSelectedAssetsToAnotherLibrary(AssetViewModel selectedLibrary)
        {
            var movedAssetVms = MoveSelectedAssetsToFolder(selectedLibrary, new DuplicateAssetChoice { ApplyToAll = true, Option = CopyOption.KeepBoth });
            if (movedAssetVms.Any())
            {
                ClearSearch();
                SetSelectedLibrary(selectedLibrary);

                foreach (var newAsset in movedAssetVms)
                {
                    RefreshLibraryItemVisibilityRecursive(newAsset, true);
                    newAsset.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the drop-down from scratch: a header for the other category only if it has
        /// libraries, then those libraries sorted, then the user header (always), then the upgrade
        /// entry when the checker asks for it, then the sorted user libraries. Headers have no
        /// asset, and the menu items are new objects after each rebuild.
        /// </summary>
        public void LoadLibraryMenu()
        {
            MenuLibraries.Clear();

            var camtasiaCategoryLibraries = GetSortedCamtasiaCategoryLibraries();
            if (camtasiaCategoryLibraries != null && camtasiaCategoryLibraries.Any())
            {
                MenuLibraries.Add(new LibraryMenuItem(null, true, Resources.IDS_Library_DropDownHeader_CamtasiaCategory));
            }

            foreach (var libAVM in camtasiaCategoryLibraries)
            {
                MenuLibraries.Add(new LibraryMenuItem(libAVM, SetSelectedLibrary, false, libAVM.ItemName, true));
            }

            MenuLibraries.Add(new LibraryMenuItem(null, true, Resources.IDS_Library_DropDownHeader_UserCategory));

            if (_oldLibraryChecker.ShouldPromptToUpgradeOldLibrary(LibraryDefines.Last30LibraryCamtasiaVersionName))
            {
                string upgradeLibraryName = string.Format(Resources.IDS_Upgrade_Library_Format, Resources.IDS_Last_30_Library_Camtasia_Minor_Version, Resources.IDS_Library_NeedsUpgrade);
                _upgrade30LibraryMenuItem = new LibraryMenuItem(null, Upgrade30Library, false, upgradeLibraryName, true);
                MenuLibraries.Add(_upgrade30LibraryMenuItem);
            }

            foreach (var libAVM in GetSortedUserCategoryLibraries())
            {
                MenuLibraries.Add(new LibraryMenuItem(libAVM, SetSelectedLibrary, false, libAVM.ItemName, true));
            }
        }

        /// <summary>
        /// Does nothing for a library with no non-header menu entry, such as one created before
        /// LoadLibraryMenu was run again.
        /// </summary>
        public void SetSelectedLibrary(AssetViewModel selectedLibrary)
        {
            var menuItem = FindLibraryMenuItem(selectedLibrary);
            if (menuItem != null)
                SetSelectedLibrary(menuItem);
        }

        /// <summary>
        /// Checks every entry whose asset is the same as the target's and unchecks the rest. If
        /// several match, the last matching entry becomes the selection.
        /// </summary>
        private void SetSelectedLibrary(LibraryMenuItem selectedLibrary)
        {
            foreach (var menuItem in MenuLibraries)
            {
                menuItem.IsChecked = selectedLibrary.AssetViewModel == menuItem.AssetViewModel;

                if (menuItem.IsChecked)
                {
                    SelectedLibraryMenuItem = menuItem;
                }
            }
        }

        /// <summary>
        /// Runs when the upgrade entry is picked. "Now" starts the migrator, whose events update
        /// the menu later. "Later" unchecks the entry. "Never" turns off future prompts in Config
        /// and removes the entry, but only after a second confirmation; otherwise the entry is
        /// unchecked.
        /// </summary>
        private void Upgrade30Library(LibraryMenuItem selectedLibrary)
        {
            var upgradeLibraryChoice = _libraryDialogDisplayer.ShowUpgradeLibraryDialog();

            switch (upgradeLibraryChoice)
            {
                case UpgradeLibraryChoice.UpgradeNow:
                    var camtasiaProgressDialog = new CamtasiaProgressDialog();
                    _library30Migrator.Upgrade30Library(camtasiaProgressDialog);
                    break;
                case UpgradeLibraryChoice.UpgradeLater:
                    UncheckUpgradeLibrary(this, EventArgs.Empty);
                    break;
                case UpgradeLibraryChoice.UpgradeNever:
                    if (_libraryDialogDisplayer.ShowNeverUpgradeLibraryConfirmationDialog())
                    {
                        Config.LibraryConfig.ContinueAskingForLibraryUpgrade = false;
                        MenuLibraries.Remove(_upgrade30LibraryMenuItem);
                    }
                    else
                        UncheckUpgradeLibrary(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Loads the upgraded library and inserts its entry at the upgrade entry's position before
        /// removing that entry, so the new library takes its place in the menu. The new library is
        /// then selected.
        /// </summary>
        private void ReplaceUpgradeMenuOption(object sender, string newLibraryFolder)
        {
            if (_upgrade30LibraryMenuItem != null)
            {
                var newLibAvm = _libraryFileManager.LoadAssetFolder(newLibraryFolder);
                MenuLibraries.Insert(MenuLibraries.IndexOf(_upgrade30LibraryMenuItem), new LibraryMenuItem(newLibAvm, SetSelectedLibrary, false, newLibAvm.ItemName, true));
                MenuLibraries.Remove(_upgrade30LibraryMenuItem);
                SetSelectedLibrary(newLibAvm);
            }
        }

        private void UncheckUpgradeLibrary(object sender, EventArgs e)
        {
            if (_upgrade30LibraryMenuItem != null)
            {
                _upgrade30LibraryMenuItem.IsChecked = false;
            }
        }

        /// <summary>
        /// Matches by reference against non-header entries; returns null when the asset has no
        /// entry.
        /// </summary>
        public LibraryMenuItem FindLibraryMenuItem(AssetViewModel assetVM)
        {
            foreach (var item in MenuLibraries)
            {
                if (!item.IsHeader && assetVM == item.AssetViewModel)
                {
                    return item;
                }
            }
            return null;
        }

        public ObservableCollection<LibraryMenuItem> MenuLibraries { get; private set; } = new ObservableCollection<LibraryMenuItem>();

        private bool _IsDropZoneHighlightVisible;
        public bool IsDropZoneHighlightVisible
        {
            get { return _IsDropZoneHighlightVisible; }
            set
            {
                SetProperty(ref _IsDropZoneHighlightVisible, value,
                 nameof(IsDropZoneHighlightVisible));
            }
        }

        public bool IsRenaming()
        {
            return IsRenaming(Items);
        }

        /// <summary>
        /// Depth-first; returns at the first node in rename mode in either view.
        /// </summary>
        private bool IsRenaming(ObservableCollection<AssetViewModel> items)
        {
            foreach (var item in items)
            {
                if (item.IsRenamingInSearchView || item.IsRenamingInTreeView)
                    return true;
                if (IsRenaming(item.Children))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// During a search only the visible results are selected. Otherwise every descendant of the
        /// selected library is selected, folders included.
        /// </summary>
        public void SelectAllItems()
        {
            if (SearchInProgress)
            {
                SelectAllSearchResult();
            }
            else
            {
                SelectAllItems(SelectedLibrary);
            }
        }

        private void SelectAllSearchResult()
        {
            foreach (var searchResult in SearchResults)
            {
                searchResult.IsSelected = true;
            }
        }

        public void SelectAllItems(AssetViewModel parent)
        {
            if (parent == null) return;
            foreach (var items in parent.Children)
            {
                items.IsSelected = true;
                SelectAllItems(items);
            }
        }

        private ICommand _ShowDetailsDialogCommand;
        public ICommand ShowDetailsDialogCommand
        {
            get
            {
                return _ShowDetailsDialogCommand ??
                       (_ShowDetailsDialogCommand = new RelayCommand(() => ShowDetailsDialog(SelectedItems.FirstOrDefault()), () => CanShowDetailsDialog));
            }
        }

        private void ShowDetailsDialog(AssetViewModel assetViewModel)
        {
            ReusableDialog.ShowModal(new AssetDetailDialog(assetViewModel));
        }

        private ICommand _ExportSelectedItemsCommand;
        public ICommand ExportSelectedItemsCommand
        {
            get
            {
                return _ExportSelectedItemsCommand ?? (_ExportSelectedItemsCommand = new RelayCommand(ExportSelectedItems, () => true));
            }
        }

        private ICommand _ExportLibraryCommand;
        public ICommand ExportLibraryCommand
        {
            get
            {
                return _ExportLibraryCommand ?? (_ExportLibraryCommand = new RelayCommand(ExportLibrary, () => !SelectedLibraryIsEmpty));
            }
        }

        /// <summary>
        /// Leaves out items that have a selected ancestor, so a folder's contents are not exported
        /// twice. The true argument separates this from whole-library export.
        /// </summary>
        public void ExportSelectedItems()
        {
            var strPaths = (
                from item in SelectedItems where !item.AncestorSelected() select item.FullItemName).ToList();

            _libraryExportManager.ExportSelectedAssetAsZip(strPaths, true);
        }

        /// <summary>
        /// Sends the library's own path with false for whole-library export, then signals the
        /// export event through the editor's event gate.
        /// </summary>
        public void ExportLibrary()
        {
            var strPaths = new List<string>() { SelectedLibrary.FullItemPath };
            _libraryExportManager.ExportSelectedAssetAsZip(strPaths, false);
            _editorInterop.GetTrackerbirdGate().SignalTrackerbirdEvent(TrackerbirdEventTypes.ExportedRemarkableLibrary);
        }

        private ICommand _SortViewCommand;
        public ICommand SortViewCommand
        {
            get
            {
                return _SortViewCommand ??
                       (_SortViewCommand = new RelayCommand<SortTypes>(UpdateSortType, unused => true));
            }
        }

        /// <summary>
        /// Both sort commands persist the change before re-sorting, so the setting survives even if
        /// sorting fails.
        /// </summary>
        private void UpdateSortType(SortTypes type)
        {
            LibrarySorter.SortType = type;
            PersistSortSettings();
            SortTree();
        }

        private ICommand _reverseSortOrderCommand;
        public ICommand ReverseSortOrderCommand
        {
            get
            {
                return _reverseSortOrderCommand ??
                       (_reverseSortOrderCommand = new RelayCommand(ReverseSortOrder, () => true));
            }
        }

        private void ReverseSortOrder()
        {
            LibrarySorter.ReverseSortOrder();
            PersistSortSettings();
            SortTree();
        }

        /// <summary>
        /// Date info on every category is refreshed before sorting, so date-based sorts see current
        /// values. Search results are re-sorted only while a search is active.
        /// </summary>
        public void SortTree()
        {
            UpdateDateInfo();
            LibrarySorter.SortTree(Items);
            if (SearchInProgress)
            {
                LibrarySorter.SortTree(SearchResults);
            }
        }

        private void UpdateDateInfo()
        {
            foreach (var itemVm in _libraryItemsViewModel.Categories)
            {
                LibraryHelper.UpdateDateInfo(itemVm);
            }
        }

        public void ClearAllDropZoneBorders()
        {
            IsDropZoneHighlightVisible = false;
            ClearAllDropZoneBordersRecursive(SelectedLibrary);
        }

        /// <summary>
        /// Recurses through the whole subtree, so it needs every node's Children to be non-null.
        /// </summary>
        private void ClearAllDropZoneBordersRecursive(AssetViewModel assetViewModel)
        {
            assetViewModel.IsDropZoneHighlightVisible = false;
            foreach (var child in assetViewModel.Children)
            {
                ClearAllDropZoneBordersRecursive(child);
            }
        }

        /// <summary>
        /// Searches the whole tree, not only the selected library, and returns the disk path, or an
        /// empty string when no asset has that id.
        /// </summary>
        public string FindAssetPathWithAssetId(Guid assetId)
        {
            var matchedAsset = _assetFinder.FindAssetWithAssetId(Items, assetId);

            if (matchedAsset != null)
            {
                return _libraryFileManager.FullDiskPath(matchedAsset.FullItemName);
            }

            return string.Empty;
        }


        /// <summary>
        /// Rejects names taken by other user libraries; the current name is excluded by an exact,
        /// case-sensitive Equals. A cancelled dialog or a blank name does nothing.
        /// </summary>
        private void RenameLibrary(AssetViewModel libraryToRename)
        {
            var takenNames =
                _libraryItemsViewModel.UserCategoryLibraries.Select(l => l.ItemName).Where(l => !l.Equals(libraryToRename.ItemName));

            var libraryChoice = _libraryDialogDisplayer.ShowRenameLibraryDialog(takenNames, libraryToRename.ItemName);
            if (!(libraryChoice.Result && !String.IsNullOrWhiteSpace(libraryChoice.Name)))
                return;

            try
            {
                _libraryFileManager.RenameLibrary(libraryToRename.FullItemPath, libraryChoice.Name);
                libraryToRename.ItemName = libraryChoice.Name;
                LoadLibraryMenu();
                // This hook is kind of sneaky, but it is also pretty nice, because even when you rename the library it keeps the selected library.
                SelectedLibraryMenuItem = FindLibraryMenuItem(libraryToRename);
            }
            catch (Exceptions.LibraryRenamePathTooLongException)
            {
                _libraryDialogDisplayer.ShowMaxPathErrorDialog();
            }
            catch (Exceptions.LibraryRenameFailedException)
            {
                // On a general rename failure, assets open in the editor are listed by user-facing
                // path when there are any; otherwise the plain rename error is shown.
                var inUseAssets = GetAssetsInUseByCamtasiaForViewModel(libraryToRename);
                if(inUseAssets.Any())
                {
                    _libraryDialogDisplayer.FailedFilesErrorDialog(UserFacingPathsForAssets(inUseAssets), Resources.IDS_Library_Rename_AssetsInUse);
                    return;
                }

                _libraryDialogDisplayer.ShowLibraryRenameFailedErrorDialog();
            }
        }

        private bool ConfirmLibraryDeletion(string libraryName)
        {
            return _libraryDialogDisplayer.ShowDeleteLibraryConfirmation(libraryName);
        }


        /// <summary>
        /// Libraries in the built-in category are never deleted. Confirmation is asked only when
        /// the library holds something other than folders, so empty libraries or folder-only
        /// libraries go without a prompt.
        /// </summary>
        private void DeleteLibrary(AssetViewModel library)
        {
            if(library.Category == LibraryDefines.CamtasiaLibrariesCategory)
                return;

            bool filesConsideredOkToDelete = library.Descendants.Count == 0 || library.Descendants.All((d) => d.IsFolder == true) || ConfirmLibraryDeletion(library.ItemName);

            if(!filesConsideredOkToDelete)
                return;

            var librariesRemoved = library.Descendants;
            librariesRemoved.Add(library); //include library in list removed.
            //Set an item that we can still see regardless of what we delete.
            var libToSelectOnFailure = _libraryItemsViewModel.UserCategoryLibraries.First((u) => !u.Equals(library));
            try
            {
                _libraryFileManager.DeleteLibrary(library);
            }
            catch (Exceptions.LibraryDeleteFailedException libraryDeleteFailedException)
            {
                // On partial failure, nodes that could not be deleted stay in the tree and the
                // library itself stays selected.
                if(libraryDeleteFailedException.UnsuccessfulDeletions.Any())
                {
                    var unsuccessfulDeletions = UserFacingPathsForAssets(libraryDeleteFailedException.UnsuccessfulDeletions);
                    _libraryDialogDisplayer.FailedFilesErrorDialog(unsuccessfulDeletions, Resources.IDS_Asset_Deletion_Failure);
                    librariesRemoved = librariesRemoved.Where((s)=>!libraryDeleteFailedException.UnsuccessfulDeletions.Contains(s)).ToList();
                    libToSelectOnFailure = library;
                }
            }

            RemoveAssetsFromTree(librariesRemoved.Select(s=>s.FullItemPath).ToList());

            OnPropertyChanged("Libraries");
            OnPropertyChanged(nameof(CopyOrMoveToTargetLibraries));
            LoadLibraryMenu();
            SortTree();
            SetSelectedLibrary(libToSelectOnFailure);
            NotifySelectionChanged();
        }

        //
        // libzip import handler methods...
        //
        private void libzipImporter_ImportSucceeded(object sender, LibraryImportSuccessfulEventArgs e)
        {
            SetSelectedLibrary(e.RootAssetViewModel);
            _libraryFileManager.LoadNewlyAddedAssetsToTree(e.LibzipAssets, e.RootAssetViewModel);
            SortTree();
        }

        private void libraryFileManager_AddAssetToTree(object sender, AddAssetToTreeEventArgs e)
        {
            // The file manager raises this for each asset it loads, and uses the node returned in
            // e.Result.
            e.Result = AddAssetToTree(e.AssetBasicProperty, e.RootAsset);
        }

        private void libzipImporter_CreateNewLibrary(object sender, CreateNewLibraryEventArgs e)
        {
            // Lets the importer create its destination library through the same path the
            // create-library command uses; null in CreatedLib means creation failed.
            e.CreatedLib = CreateNewLibrary(e.SourceLib, e.LibraryName);
        }

        private static List<string> UserFacingPathsForAssets(IEnumerable<AssetViewModel> assets)
        {
            return assets.Where((vm)=>!vm.IsFolder).Select((vm) => vm.UserFacingItemPath).ToList();
        }

        private void libzipImporter_CleanupLeftOverLibrary(object sender, LibraryImportAbortedEventArgs e)
        {
            // After a cancelled or failed import, the destination library is deleted only if
            // nothing was added to it, which leaves a partly filled library in place.
            if (!e.DestinationLibrary.Children.Any())
                DeleteLibrary(e.DestinationLibrary);
        }
    }
}
