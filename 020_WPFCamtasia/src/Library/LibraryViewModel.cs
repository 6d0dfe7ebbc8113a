/*
 * Presents the asset library as a tree of AssetViewModel nodes that mirrors library folders on
 * disk, and exposes the selection flags, commands and search state the library view binds to. The
 * tree and the selection are owned by the injected items view model; this class reads and edits
 * them and asks the file manager, libzip importer and asset library gate to do the disk work. The
 * constructor subscribes to events from those collaborators, so added, used, downloaded, imported
 * and team assets flow back into tree edits, sorting and selection. The current library is held by
 * SelectedLibraryMenuItem, so LoadLibraryMenu has to run and a menu item has to be selected before
 * SelectedLibrary and the flags built on it can be read. A non-empty SearchText switches the view
 * to the flat SearchResults list, which is filled from the tree.
 */
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using Prism.Events;
using SharedManagedTypes;
using SharedManagedTypes.SupportedFileExtensions;
using SharedManagedTypes.Zip;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.Library.Exceptions;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library;
using WPFCommonFiles.Library.CloudTeamLibrary;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.Preview;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Extensions;
using WPFTimeline.Interfaces;
using static WPFCommonFiles.Library.LibraryDefines;
using AssetType = InteropDependencies.AssetLibrary.AssetType;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using ILibraryAssetBasicProperty = InteropDependencies.AssetLibrary.ILibraryAssetBasicProperty;
using ReplaceMediaOptions = InteropDependencies.ReplaceMediaOptions;

namespace WPFCamtasia.Library
{
	/// <summary>
	/// Also acts as a file drop target: dropped files go through ImportFiles, which hands them all
	/// to the libzip import path.
	/// </summary>
	public class LibraryViewModel : BinViewModelBase<AssetViewModel>, ILibraryViewModel, WPFCommonFiles.Drags.IFileDropTarget, IDisposable
	{
		/// <summary>
		/// Collaborators injected through the constructor; none of them is reassigned after
		/// construction.
		/// </summary>
		readonly IAssetLibraryGate _assetLibraryGate;
		readonly InteropDependencies.ExternalWebAccess.IUrlLauncherGate _urlLauncherGate;
		readonly ILibraryFileManager _libraryFileManager;
		readonly IPreviewWindowManager _previewWindowManager;
		readonly ILibraryDialogDisplayer _libraryDialogDisplayer;
		readonly ILibraryExportManager _libraryExportManager;
		readonly IUniqueNameCreator _uniqueNameCreator;
		readonly ILibzipImporter _libzipImporter;
		readonly IDragState _dragState;
		readonly IMediaProvider _mediaProvider;
		readonly ILibraryItemsViewModel _libraryItemsViewModel;
		readonly IAssetFinder _assetFinder;
		readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
		readonly IToolSwitcher _toolSwitcher;
		readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
		readonly IOpenFileDialogWrapper _openFileDialogWrapper;
		readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
		readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;
		readonly IAssetCreator _assetCreator;
		readonly ILibraryMediaImporter _libraryMediaImporter;
		readonly ILibraryAssetsMediator _libraryAssetsMediator;
		readonly ILibzipMediator _libzipMediator;
		readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
		readonly ITeamLibraryRetriever _teamLibraryRetriever;
		readonly ITeamLibraryManager _teamLibraryManager;

		/// <summary>
		/// Every dependency is null-checked and stored, except the event aggregator, which is used
		/// only to subscribe to the project reset event. The base class receives the editing
		/// analytics tracker and exposes it as EditingAnalyticsEventTracker.
		/// </summary>
		public LibraryViewModel(IDragState dragState,
								IEditorConfig config,
								IPreviewWindowManager previewWindowManager,
								IMediaProvider mediaProvider,
								IUniqueNameCreator uniqueNameCreator,
								IAssetServiceDownloadMediator assetServiceDownloadMediator,
								IToolSwitcher toolSwitcher,
								ILibraryItemsViewModel libraryItemsViewModel,
								ILibraryExportManager libraryExportManager,
								ILibzipImporter libzipImporter,
								IAssetFinder assetFinder,
								ILibraryFileManager libraryFileManager,
								ILibrarySorter librarySorter,
								IAssetLibraryGate assetLibraryGate,
								InteropDependencies.ExternalWebAccess.IUrlLauncherGate urlLauncherGate,
								ILibraryDialogDisplayer libraryDialogDisplayer,
								IOpenFileDialogWrapper openFileDialogWrapper,
								IProjectAnalyticsEventTracker projectAnalyticsEventTracker,
								IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
								IImportedAnalyticsEventTracker importedAnalyticsEventTracker,
								IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
								IAssetCreator assetCreator,
								ILibraryMediaImporter libraryMediaImporter,
								ILibraryAssetsMediator libraryAssetsMediator,
								ILibzipMediator libzipMediator,
								IEventAggregator eventAggregator,
								ITeamLibraryRetriever teamLibraryRetriever,
								ITeamLibraryManager teamLibraryManager,
								ITeamLibraryFileManager teamLibraryFileManager,
								ISupportedFileExtensionChecker supportedFileExtensionChecker)
			: base(editingAnalyticsEventTrackerTracker)
		{
			_libraryItemsViewModel = libraryItemsViewModel ?? throw new ArgumentNullException(nameof(libraryItemsViewModel));
			_assetFinder = assetFinder ?? throw new ArgumentNullException(nameof(assetFinder));
			_assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
			_previewWindowManager = previewWindowManager ?? throw new ArgumentNullException(nameof(previewWindowManager));
			_uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
			_dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
			Config = config ?? throw new ArgumentNullException("config");
			_libraryFileManager = libraryFileManager ?? throw new ArgumentNullException(nameof(libraryFileManager));
			_libraryExportManager = libraryExportManager ?? throw new ArgumentNullException(nameof(libraryExportManager));
			_libraryDialogDisplayer = libraryDialogDisplayer ?? throw new ArgumentNullException(nameof(libraryDialogDisplayer));
			LibrarySorter = librarySorter ?? throw new ArgumentNullException(nameof(librarySorter));
			_libzipImporter = libzipImporter ?? throw new ArgumentNullException(nameof(libzipImporter));
			_assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
			_mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
			_toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
			_exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
			_openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
			_projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
			_importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
			_assetCreator = assetCreator ?? throw new ArgumentNullException(nameof(assetCreator));
			_libraryMediaImporter = libraryMediaImporter ?? throw new ArgumentNullException(nameof(libraryMediaImporter));
			_libraryAssetsMediator = libraryAssetsMediator ?? throw new ArgumentNullException(nameof(libraryAssetsMediator));
			_libzipMediator = libzipMediator ?? throw new ArgumentNullException(nameof(libzipMediator));
			_teamLibraryRetriever = teamLibraryRetriever ?? throw new ArgumentNullException(nameof(teamLibraryRetriever));
			_teamLibraryManager = teamLibraryManager ?? throw new ArgumentNullException(nameof(teamLibraryManager));
			TeamLibraryFileManager = teamLibraryFileManager ?? throw new ArgumentNullException(nameof(teamLibraryFileManager));
			_supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));

			// Checked separately because it is not kept in a field; it is used once, below, for
			// the reset subscription.
			if (eventAggregator == null)
				throw new ArgumentNullException(nameof(eventAggregator));


			// The drag state changes feed IsAssetDragDrop and LibraryAllowDrop, which are computed
			// from it and need their change notifications raised again.
			_dragState.IsAssetDraggingChanged += IsAssetDraggingChanged;
			_dragState.IsExplorerDragOverWindowChanged += IsExplorerDragOverWindowChanged;

			// The file manager raises this while loading folders, and the handler creates the node
			// and hands it back through the event args.
			_libraryFileManager.AddAssetToTree += libraryFileManager_AddAssetToTree;

			_assetLibraryGate.AssetAdded += AssetAddedHandler;
			_assetLibraryGate.AssetUsed += AssetUsedHandler;
			_assetLibraryGate.AssetFailedToBeAdded += _assetLibraryGate_AssetFailedToBeAdded;
			// The gate raises this to ask for a disk path by asset id; the handler writes the
			// answer into args.Result before it returns.
			_assetLibraryGate.FindAssetPathWithAssetId += FindAssetPathWithAssetIdHandler;

			_libzipImporter.ImportSucceeded += libzipImporter_ImportSucceeded;
			_libzipImporter.CreateNewLibrary += libzipImporter_CreateNewLibrary;
			// Cancelled and failed libzip imports share one handler, which removes an empty
			// destination library and reports any exception.
			_libzipImporter.ImportCanceled += libzipImporter_HandleAbortedImport;
			_libzipImporter.ImportFailed += libzipImporter_HandleAbortedImport;

			_assetServiceDownloadMediator.LibraryAssetDownloaded += _assetServiceDownloadMediator_LibraryAssetDownloaded;
			_assetServiceDownloadMediator.LocateLibraryRequested += _assetServiceDownloadMediator_LocateLibraryRequested;

			// These mediator requests are wired to lambdas, so they stay attached for the life of
			// the mediators.
			_libraryAssetsMediator.AddSelectedMediaOnTimelineToLibraryRequested += (_, __) => CreateAssetFromSelection();
			_libzipMediator.ImportLibzipsRequested += (object? sender, ImportLibzipsEventArgs args) => ImportLibzips(args.LibzipFiles);
			_libzipMediator.DefaultLibraryLoaded += _libzipMediator_DefaultLibraryLoaded;

			// The retriever reads e.Result after raising the event, so the created node is passed
			// back to it this way.
			_teamLibraryRetriever.AssetAdded += (_, e) => e.Result = AddAssetToTree(e.AssetBasicProperty, e.RootAsset);
			_teamLibraryRetriever.TeamLibraryCategoryUpdated += (_, e) => TeamLibraryUpdatedHandler(e);

			// A project reset clears the library selection; the flag the event carries does not
			// matter here.
			eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe((isNewEmptyProject) => ClearSelectedItems());
		}

		public ITeamLibraryFileManager TeamLibraryFileManager { get; }

		/// <summary>
		/// A plain settable flag with no logic of its own in this class.
		/// </summary>
		public bool StartupComplete { get; set; }

		/// <summary>
		/// Once the library folders are loaded, the default library is requested, which builds the
		/// library menu and selects the library the settings keep.
		/// </summary>
		public async void LoadLibrary(string cultureCode)
		{
			await _libraryFileManager.LoadLibraryAsync(cultureCode);
			// Requested only after the await completes, so the folder tree is in place before the
			// menu is built from it.
			_libzipMediator.RequestLoadDefaultLibrary();
		}

		/// <summary>
		/// Handles a team library change. On removal, selection first moves to the default library
		/// if a team library was selected, so SelectedLibrary never points at the removed node. For
		/// every update type, a running search is run again without scrolling, the selection flags
		/// are raised, and the menu is rebuilt so team entries appear or disappear.
		/// </summary>
		private void TeamLibraryUpdatedHandler(TeamLibraryUpdatedEventArgs e)
		{
			if (e.UpdateType == TeamLibraryUpdateType.Removed)
			{
				// Null-safe chain: no selected menu item, or no view model behind it, counts as
				// not being in a team library.
				if (SelectedLibraryMenuItem?.AssetViewModel?.InTeamLibrary ?? false)
				{
					SetSelectedLibrary(_libraryItemsViewModel.DefaultLibrary);
				}

				// Only ever clears the team library category
				Items.Remove(_libraryItemsViewModel.TeamLibraryCategory);
			}

			if (SearchInProgress)
			{
				FindAsset(SearchText, shouldScroll: false);
			}

			NotifySelectionChanged();
			LoadLibraryMenu();
		}

		private void _assetLibraryGate_AssetFailedToBeAdded(object sender, LibraryAssetFailedToBeAddedEventArgs libraryAssetFailedToBeAddedEventArgs)
		{
			// Reports the download behind ImportId as failed, naming the first file, or null when
			// the list is empty.
			_assetServiceDownloadMediator.ImportFinished(libraryAssetFailedToBeAddedEventArgs.ImportId, Downloads.DownloadStatus.Failed, libraryAssetFailedToBeAddedEventArgs.FileNames.FirstOrDefault());
		}

		/// <summary>
		/// Files downloaded from the asset service go into the user library named by
		/// IDS_Download_Library_Name, which is created on first use. The download GUID goes along
		/// so the import result can be matched to the download.
		/// </summary>
		private async void _assetServiceDownloadMediator_LibraryAssetDownloaded(object sender, WPFCommonFiles.DownloadAssets.AssetStoreDownloadBaseEventArgs assetStoreDownloadBaseEventArgs)
		{
			await ImportDownloadsToLibraryAsync(new[] { assetStoreDownloadBaseEventArgs.DownloadFileName }, Resources.IDS_Download_Library_Name, assetStoreDownloadBaseEventArgs.Guid);
		}

		private void _assetServiceDownloadMediator_LocateLibraryRequested(object sender, WPFCommonFiles.DownloadAssets.LocateLibraryEventArgs e)
		{
			// Does nothing when no user library has that exact name.
			SelectLibraryByName(e.LibraryName);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Standard dispose pattern. It detaches the named handlers registered on the drag state,
		/// the gate (added, used and failed) and the download mediator.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_dragState.IsAssetDraggingChanged -= IsAssetDraggingChanged;
				_dragState.IsExplorerDragOverWindowChanged -= IsExplorerDragOverWindowChanged;

				if (_assetLibraryGate != null)
				{
					_assetLibraryGate.AssetAdded -= AssetAddedHandler;
					_assetLibraryGate.AssetUsed -= AssetUsedHandler;
					_assetLibraryGate.AssetFailedToBeAdded -= _assetLibraryGate_AssetFailedToBeAdded;
				}

				_assetServiceDownloadMediator.LibraryAssetDownloaded -= _assetServiceDownloadMediator_LibraryAssetDownloaded;
				_assetServiceDownloadMediator.LocateLibraryRequested -= _assetServiceDownloadMediator_LocateLibraryRequested;
			}
		}

		public IEditorConfig Config { get; private set; }

		// Selection States
		public bool AreItemsSelected => SelectedItems.Any();
		/// <summary>
		/// Folders alone count as empty. The library is empty when FindNonFolderAsset finds nothing
		/// among the selected library's children.
		/// </summary>
		public bool SelectedLibraryIsEmpty => _assetFinder.FindNonFolderAsset(SelectedLibrary.Children) == null;
		public bool AreAnyFolderAssetsSelected => SelectedItems.Any(avm => avm.IsFolder);
		/// <summary>
		/// Exactly one item is selected and it is not a folder; for example, a single folder gives
		/// false.
		/// </summary>
		public bool IsSingleNonFolderAssetSelected => (SelectedItems.Count == 1) && (!SelectedItems.First().IsFolder);
		public bool IsSingleFolderAssetSelected => IsSingleItemSelected && SelectedItems.First().IsFolder;
		/// <summary>
		/// Reads the items view model's SelectedItems, which is the same collection the
		/// SelectedItems override returns.
		/// </summary>
		public bool AreAnyAssetsSelected => _assetFinder.FindNonFolderAsset(_libraryItemsViewModel.SelectedItems) != null;

		// Selection Action Allowed
		public bool CanAddSelectedItemsToTimeline => (SelectedItems.Any() && (!AreAnyFolderAssetsSelected));
		/// <summary>
		/// Needs exactly one non-folder library item and exactly one timeline media that is not
		/// IsInternalRevMedia. For example, one library clip with two clips selected on the
		/// timeline gives false.
		/// </summary>
		public bool CanReplaceSelectedMediaOnTimeline
		{
			get
			{
				var selectedItems = _mediaProvider.SelectedMedia();
				return (SelectedItems.Count == 1) && !AreAnyFolderAssetsSelected && selectedItems.Count == 1 && !selectedItems.First().IsInternalRevMedia;
			}
		}

		public override bool CanPreviewSelectedItem => IsSingleNonFolderAssetSelected;

		/// <summary>
		/// True when at least one selected item lives in a user library; removal and moves work
		/// only on those items.
		/// </summary>
		public bool HasUserLibraryItemsSelected => SelectedItems.Any(item => item.InUserLibrary);

		public bool CanRemoveSelectedItems => HasUserLibraryItemsSelected;
		public bool CanRenameSelectedItem => (IsSingleItemSelected && SelectedItems.First().InUserLibrary);
		public bool CanShowDetailsDialog => IsSingleNonFolderAssetSelected;

		/// <summary>
		/// Importing into a folder needs one selected folder inside a user library; otherwise an
		/// import targets the library itself (CanImportToLibrary). Non-user libraries allow
		/// neither.
		/// </summary>
		public bool CanImportToFolder => IsSingleFolderAssetSelected && SelectedLibrary.InUserLibrary;
		public bool CanImportToLibrary => !IsSingleFolderAssetSelected && SelectedLibrary.InUserLibrary;
		/// <summary>
		/// The whole library can be exported only outside search, with nothing selected, and with
		/// at least one non-folder asset in it.
		/// </summary>
		public bool CanExportEntireLibrary => !SearchInProgress && (!SelectedItems.Any() && (!SelectedLibraryIsEmpty));
		/// <summary>
		/// Multi-asset export and single-asset export never apply together: a selection of exactly
		/// one non-folder asset uses CanExportSelectedAsset.
		/// </summary>
		public bool CanExportSelectedAssets => AreAnyAssetsSelected && !IsSingleNonFolderAssetSelected;
		public bool CanExportSelectedAsset => IsSingleNonFolderAssetSelected;
		public bool ContextMenuCanImportLibzip => SelectedLibrary.InUserLibrary;
		/// <summary>
		/// The empty-library tip is for an empty user library only, and it is hidden while
		/// searching, because an empty results list has other causes.
		/// </summary>
		public bool CanShowUserLibraryEmptyTip => SelectedLibrary.InUserLibrary && SelectedLibrary.Children.Count <= 0 && !SearchInProgress;
		public bool CanCopySelectedAssetsToAnotherLibrary => AreItemsSelected;
		public bool CanMoveSelectedAssetsToAnotherLibrary => HasUserLibraryItemsSelected;
		public bool CanCopyOrMoveSelectedAssetsToAnotherLibrary => AreItemsSelected;
		/// <summary>
		/// Only libraries in the user category can be renamed.
		/// </summary>
		public bool CanRenameLibrary => _libraryItemsViewModel.UserCategoryLibraries.Contains(SelectedLibrary);
		/// <summary>
		/// DeleteLibrary checks this so at least one user library always remains.
		/// </summary>
		public bool IsNotLastUserLibrary => _libraryItemsViewModel.UserCategoryLibraries.Count() > 1;

		// Actions
		ICommand _ImportMediaToFolderCommand;
		ICommand _ImportMediaToCurrentLibraryCommand;
		ICommand _ImportMediaWithLibrarySelectionCommand;
		ICommand _CreateNewFolderCommand;
		ICommand _SelectAllItemsCommand;
		ICommand _AddSelectedItemsToTimelineCommand;
		ICommand _PreviewSelectedItemCommand;
		ICommand _RenameSelectedItemCommand;
		ICommand _ImportLibzipCommand;
		ICommand _renameLibraryCommand;
		ICommand _deleteLibraryCommand;
		ICommand _replaceSelectedMediaOnTimelineCommand;
		ICommand _searchCommand;
		ICommand _clearSearchCommand;

		public ICommand ImportMediaToFolderCommand => _ImportMediaToFolderCommand ??= new RelayCommand(() => _libraryMediaImporter.ImportMediaToFolder(SelectedItems.FirstOrDefault(), SelectedLibrary), () => CanImportToFolder);
		/// <summary>
		/// A null folder argument tells the importer to target the root of the selected library.
		/// </summary>
		public ICommand ImportMediaToCurrentLibraryCommand => _ImportMediaToCurrentLibraryCommand ??= new RelayCommand(() => _libraryMediaImporter.ImportMediaToFolder(null, SelectedLibrary), () => true);
		public ICommand ImportMediaWithLibrarySelectionCommand => _ImportMediaWithLibrarySelectionCommand ??= new RelayCommand(() => _libraryMediaImporter.ImportMediaWithLibrarySelection(SelectedLibrary), () => true);
		public ICommand CreateNewFolderCommand => _CreateNewFolderCommand ??= new RelayCommand(CreateNewFolder, () => CanCreateNewFolder);
		public ICommand SelectAllItemsCommand => _SelectAllItemsCommand ??= new RelayCommand(SelectAllItems, () => true);
		public ICommand AddSelectedItemsToTimelineCommand => _AddSelectedItemsToTimelineCommand ??= new RelayCommand(AddSelectedToTimeline, () => CanAddSelectedItemsToTimeline);
		public ICommand PreviewSelectedItemCommand => _PreviewSelectedItemCommand ??= new RelayCommand(PreviewSelectedItem, () => CanPreviewSelectedItem);
		public ICommand RenameSelectedItemCommand => _RenameSelectedItemCommand ??= new RelayCommand(RenameSelectedItem, () => CanRenameSelectedItem);
		/// <summary>
		/// Binds to the parameterless overload, which first shows the file picker.
		/// </summary>
		public ICommand ImportLibzipCommand => _ImportLibzipCommand ??= new RelayCommand(ImportLibzips, () => true);
		public ICommand RenameLibraryCommand => _renameLibraryCommand ??= new WPFCommonViewModel.Command.RelayCommand<AssetViewModel>(RenameLibrary, _ => true);
		public ICommand DeleteLibraryCommand => _deleteLibraryCommand ??= new WPFCommonViewModel.Command.RelayCommand<AssetViewModel>(DeleteLibrary, _ => true);
		public ICommand ReplaceSelectedMediaOnTimelineCommand => _replaceSelectedMediaOnTimelineCommand ??= new WPFCommonViewModel.Command.RelayCommand<ReplaceMediaOptions>(ReplaceSelectedMediaOnTimeline, _ => CanReplaceSelectedMediaOnTimeline);
		/// <summary>
		/// Runs a search on the command's text without assigning SearchText, so SearchInProgress is
		/// not changed by it.
		/// </summary>
		public ICommand SearchCommand => _searchCommand ??= new WPFCommonViewModel.Command.RelayCommand<string>(searchText => FindAsset(searchText), _ => true);
		public ICommand ClearSearchCommand => _clearSearchCommand ??= new RelayCommand(ClearSearch, () => true);

		public void IsExplorerDragOverWindowChanged(object sender, EventArgs e)
		{
			// IsAssetDragDrop reads the explorer drag flag, so the view needs it raised again.
			OnPropertyChanged("IsAssetDragDrop");
		}

		/// <summary>
		/// Lower-cases the name before taking the extension, so "Clip.MP4" is checked as ".mp4". A
		/// null name gives a null extension, which is passed to the checker as it is.
		/// </summary>
		public bool IsValidAssetFileExtension(string fileName)
		{
			string extension = Path.GetExtension(fileName?.ToLower());
			return _supportedFileExtensionChecker.IsVideoExtensionSupported(extension) || _supportedFileExtensionChecker.IsImageExtensionSupported(extension) || _supportedFileExtensionChecker.IsAudioExtensionSupported(extension);
		}

		/// <summary>
		/// Runs on the UI thread. It loads each added folder through the file manager, skips those
		/// that return null, and uses the last one loaded to choose the library and the scroll
		/// target. A visible import switches to the library tool, clears search and selects the
		/// containing library; a silent import only refreshes the empty-library flags. The download
		/// is reported finished at the end. When nothing loads, or when no parent library is found,
		/// the method returns before that report.
		/// </summary>
		public void AssetAddedHandler(LibraryAssetAddedEventArgs args)
		{
			var newAssetViewModels = new List<AssetViewModel>();
			foreach (var assetFolder in args.AssetFolderList)
			{
				AssetViewModel newAsset = _libraryFileManager.LoadAssetFolder(assetFolder);
				if (newAsset != null)
				{
					newAssetViewModels.Add(newAsset);
				}
			}

			// The last successfully loaded asset decides which library is selected and what is
			// scrolled into view.
			var newAssetViewModel = newAssetViewModels.LastOrDefault();
			if (newAssetViewModel == null)
			{
				return;
			}

			// Clearing search and selection here is what lets the loop below mark the new assets
			// as the only selection.
			if (!args.IsSilentImport)
			{
				_toolSwitcher.ShowToolMode(InteropDependencies.ToolMode.Library, ToolModeChangeRequest.CreateMedia);

				ClearSearch();

				AssetViewModel parentLibrary = GetParentLibrary(newAssetViewModel);
				if (parentLibrary == null)
				{
					return;
				}

				SetSelectedLibrary(parentLibrary);
				ClearSelectedItems();
			}
			else
			{
				RaisePropertyChangesForEmptyLibrary();
			}

			// Sorted before the flags are set and before scrolling, so the scroll target is at its
			// final position.
			SortTree();

			foreach (AssetViewModel newAsset in newAssetViewModels)
			{
				// Each new asset is shown only if it sits under the selected library, and it is
				// selected only for a visible import.
				newAsset.InSelectedLibrary = SelectedLibrary.IsAnAncestor(newAsset);
				if (!args.IsSilentImport && newAsset.InSelectedLibrary)
				{
					newAsset.IsSelected = true;
				}
			}

			if (!args.IsSilentImport)
			{
				LibraryHelper.BringAssetIntoView(newAssetViewModel);
			}

			_assetServiceDownloadMediator.ImportFinished(args.ImportId, Downloads.DownloadStatus.Finished, args.FileNames.FirstOrDefault());
		}

		/// <summary>
		/// Folders are dropped, so failure dialogs list asset files only.
		/// </summary>
		private static List<string> UserFacingPathsForAssets(IEnumerable<AssetViewModel> assets)
		{
			return assets
				.Where(vm => !vm.IsFolder)
				.Select(vm => vm.UserFacingItemPath)
				.ToList();
		}

		/// <summary>
		/// The gate's raw event. Null or empty payloads are ignored, and the work is queued on the
		/// application dispatcher with BeginInvoke, so tree changes run on the UI thread without
		/// making the raiser wait.
		/// </summary>
		private void AssetAddedHandler(object sender, LibraryAssetAddedEventArgs args)
		{
			if (args == null || args.AssetFolderList.Count <= 0)
			{
				return;
			}

			_ = Application.Current.Dispatcher.BeginInvoke(delegate ()
			{
				AssetAddedHandler(args);
			});
		}

		/// <summary>
		/// Only the selected library's subtree is searched. The first non-folder node whose disk
		/// path equals args.AssetFolder, ignoring case, gets the new last-used date; assets in
		/// other libraries are left alone.
		/// </summary>
		private void AssetUsedHandler(object sender, LibraryAssetUsedEventArgs args)
		{
			var assetVM = _assetFinder.FindFirstAssetRecursive(SelectedLibrary.Children, GetViewModelsForUsedAsset);
			if (assetVM == null)
			{
				return;
			}

			AssetsUsedHandler(new[] { assetVM }, args.LastUsedDate);

			bool GetViewModelsForUsedAsset(AssetViewModel assetVM)
			{
				if (assetVM.IsFolder)
				{
					return false;
				}

				string fullDiskPath = FullDiskPath(assetVM.FullItemName);

				return String.Compare(args.AssetFolder, fullDiskPath, StringComparison.CurrentCultureIgnoreCase) == 0;
			}
		}

		/// <summary>
		/// Sets the date on each asset. The tree is re-sorted and scrolled only when the current
		/// sort is by date used, because no other order depends on it.
		/// </summary>
		private void AssetsUsedHandler(IEnumerable<AssetViewModel> assetsToUpdate, DateTime lastUsedDate)
		{
			foreach (AssetViewModel assetVM in assetsToUpdate)
			{
				assetVM.LastUsedDate = lastUsedDate;
			}

			if (LibrarySorter.SortType == SortTypes.DateUsed)
			{
				SortTree();
				LibraryHelper.BringAssetIntoView(assetsToUpdate.FirstOrDefault());
			}
		}

		/// <summary>
		/// Null or empty ids answer an empty string at once. Dispatcher.Invoke is synchronous, so
		/// args.Result is set before this handler returns to the gate that reads it.
		/// </summary>
		private void FindAssetPathWithAssetIdHandler(object sender, FindAssetPathWithAssetIdEventArgs args)
		{
			if (String.IsNullOrEmpty(args.AssetId))
			{
				args.Result = string.Empty;
				return;
			}

			// This must perform the action on the main GUI thread
			_ = Application.Current.Dispatcher.Invoke((Delegate)delegate ()
			  {
				  FindAssetPathWithAssetIdHandlerDispatched(args);
			  });
		}

		private void FindAssetPathWithAssetIdHandlerDispatched(FindAssetPathWithAssetIdEventArgs args)
		{
			// The Guid string constructor throws FormatException for a malformed id; no handler
			// here catches it.
			var uuid = new Guid(args.AssetId);
			args.Result = FindAssetPathWithAssetId(uuid);
		}

		/// <summary>
		/// Walks up the parent chain until a parent is one of the libraries. For Lib/FolderA/clip:
		/// FolderA is not a library, so the call recurses; FolderA's parent is Lib, which matches.
		/// A node with no parent, such as a category, returns null.
		/// </summary>
		public AssetViewModel GetParentLibrary(AssetViewModel assetVM)
		{
			if (assetVM.Parent == null)
			{
				return null;
			}

			foreach (AssetViewModel library in _libraryItemsViewModel.Libraries)
			{
				if (assetVM.Parent == library)
				{
					return library;
				}
			}

			return GetParentLibrary(assetVM.Parent);
		}

		/// <summary>
		/// Only flags the first selected item for inline editing; the rename itself happens in
		/// RequestRenameSelection when the edit is committed. The flag used depends on whether the
		/// search list or the tree is showing.
		/// </summary>
		void RenameSelectedItem()
		{
			AssetViewModel assetToRename = SelectedItems.FirstOrDefault();
			if (SearchInProgress)
			{
				assetToRename.IsRenamingInSearchView = true;
			}
			else
			{
				assetToRename.IsRenamingInTreeView = true;
			}
		}

		/// <summary>
		/// Previews the first selected item from its disk path. The path is mapped from the node
		/// path, so a null mapping skips the preview; the audio flag comes from the asset type.
		/// </summary>
		public override void PreviewSelectedItem()
		{
			if (!CanPreviewSelectedItem)
			{
				return;
			}

			AssetViewModel firstItem = SelectedItems.FirstOrDefault();

			string filePath = FullDiskPath(firstItem.FullItemPath);
			if (filePath != null)
			{
				_previewWindowManager.ShowPreviewWindow(filePath, firstItem.ItemName, firstItem.AssetType == AssetType.Audio, true);
			}
		}

		/// <summary>
		/// Passes null to the base overload.
		/// </summary>
		public void ClearSelectedItems() => ClearSelectedItems(null);

		/// <summary>
		/// The dialog wrapper is shared, so it is configured fresh here and reset afterwards
		/// whether or not the user confirmed.
		/// </summary>
		public void ImportLibzips()
		{
			ClearSelectedItems();
			_openFileDialogWrapper.CreateFileDialog();
			_openFileDialogWrapper.Multiselect = true;
			_openFileDialogWrapper.Filter = WPFElementsRes.Properties.Resources.IDS_Libzip_Export_Filter;
			_openFileDialogWrapper.FilterIndex = 0;

			if (_openFileDialogWrapper.ShowDialog())
			{
				string[] libzipFiles = _openFileDialogWrapper.FileNames;
				ImportLibzips(libzipFiles);
			}
			_openFileDialogWrapper.ResetFileDialog();
		}

		/// <summary>
		/// A dialog result of false means cancel and gives null. A confirmed dialog with no library
		/// chosen means "new library", named after the first libzip file; for example,
		/// Intros.libzip gives "Intros".
		/// </summary>
		AssetViewModel ChooseLibraryToImportTo(string libraryName)
		{
			var library = _libraryDialogDisplayer.ShowImportToLibraryDialog(_libraryItemsViewModel.UserCategoryLibraries);
			if (library.Result == false)
			{
				return null;
			}

			if (library.LibraryVM == null)
			{
				return CreateNewLibrary(null, libraryName);
			}
			else
			{
				return library.LibraryVM;
			}
		}

		/// <summary>
		/// Empty input gives a null name from Path.GetFileNameWithoutExtension. If the user picks
		/// "new library", CreateNewLibrary then shows its error and returns null, and no import
		/// starts. Analytics are recorded only after the import is handed to the importer.
		/// </summary>
		public void ImportLibzips(IEnumerable<string> libzipFiles)
		{
			ClearSelectedItems();
			AssetViewModel assetVM = ChooseLibraryToImportTo(Path.GetFileNameWithoutExtension(libzipFiles.FirstOrDefault()));

			if (assetVM == null)
				return;

			_libzipImporter.ImportLibzips(libzipFiles, assetVM);
			_importedAnalyticsEventTracker.ImportedLibrary();
		}

		/// <summary>
		/// Reuses the user library whose name equals libraryName exactly (case-sensitive) or
		/// creates it; a failed creation ends the import. Each libzip is unzipped silently, and a
		/// failure there reports the download as failed and shows the import error. Any other file
		/// goes to the gate as a silent import carrying the download id, and its result comes back
		/// through the gate's added and failed events.
		/// </summary>
		public async Task ImportDownloadsToLibraryAsync(IEnumerable<string> importFiles, string libraryName, Guid downloadId)
		{
			var userLibrary = _libraryItemsViewModel.UserCategoryLibraries.FirstOrDefault(lib => lib.ItemName == libraryName);

			userLibrary ??= CreateNewLibrary(null, libraryName);

			if (userLibrary == null)
			{
				return;
			}
			string file;
			foreach (var importFile in importFiles)
			{
				file = importFile;
				if (LibraryHelper.HasValidLibzipExtension(file))
				{
					try
					{
						await _libzipImporter.UnzipLibraryAsync(userLibrary, file, new SilentProgress(), downloadId, isSilentImport: true);
					}
					catch (Exception e)
					{
						_assetServiceDownloadMediator.ImportFinished(in downloadId, Downloads.DownloadStatus.Failed, file);
						HandleLibraryImportException(e);
					}
				}
				else
				{
					AddFilesToLibrary(new[] { file }, userLibrary.FullItemPath, true, in downloadId);
				}
			}
		}

		/// <summary>
		/// Refreshes the items view model's selection first, because every flag below reads it,
		/// then raises each flag the view binds to. A new selection-dependent property has to be
		/// added to this list or its binding will not update.
		/// </summary>
		public override void NotifySelectionChanged()
		{
			_libraryItemsViewModel.UpdatedSelectedItems();

			OnPropertyChanged("CanAddSelectedItemsToTimeline");
			OnPropertyChanged("CanPreviewSelectedItem");
			OnPropertyChanged("CanRenameSelectedItem");
			OnPropertyChanged("CanRemoveSelectedItems");
			OnPropertyChanged("CanCreateNewFolder");
			OnPropertyChanged("CanImportToLibrary");
			OnPropertyChanged("CanImportToFolder");
			OnPropertyChanged("CanShowDetailsDialog");
			OnPropertyChanged("CanExportEntireLibrary");
			OnPropertyChanged("CanExportSelectedAssets");
			OnPropertyChanged("AreAnyAssetsSelected");
			OnPropertyChanged("AreAnyFolderAssetsSelected");
			OnPropertyChanged("CanExportSelectedAsset");
			OnPropertyChanged("ContextMenuCanImportLibzip");
			OnPropertyChanged("SelectedLibraryIsEmpty");
			OnPropertyChanged("CanShowUserLibraryEmptyTip");
			OnPropertyChanged("IsSingleNonFolderAssetSelected");
			OnPropertyChanged("IsSingleItemSelected");
			OnPropertyChanged("CanMoveSelectedAssetsToAnotherLibrary");
			OnPropertyChanged("CanCopySelectedAssetsToAnotherLibrary");
			OnPropertyChanged("CanCopyOrMoveSelectedAssetsToAnotherLibrary");
			OnPropertyChanged("IsNotLastUserLibrary");
			OnPropertyChanged("ShouldShowSingleReplaceMediaOption");
			OnPropertyChanged("ShouldShowMultipleReplaceMediaOptions");
			OnPropertyChanged("HasGroupMediaSelected");
		}

		/// <summary>
		/// Folders are skipped. Team library assets go through the team manager, and their
		/// last-used date is set to now here. Local assets are passed to the gate as disk paths,
		/// and the gate is also asked to update their last-used dates. Except uses default
		/// equality, so each asset lands in exactly one of the two groups.
		/// </summary>
		public override void AddSelectedToTimeline()
		{
			IEnumerable<AssetViewModel> assetsToAdd = SelectedItems.Where(item => !item.IsFolder);
			IEnumerable<AssetViewModel> teamLibraryAssets = assetsToAdd.Where(item => item.InTeamLibrary);
			IEnumerable<AssetViewModel> localAssets = assetsToAdd.Except(teamLibraryAssets);

			if (teamLibraryAssets.Any())
			{
				_teamLibraryManager.AddAssetsToTimeline(teamLibraryAssets);
				AssetsUsedHandler(teamLibraryAssets, DateTime.Now);
			}

			if (localAssets.Any())
			{
				var localAssetPaths = localAssets.Select(item => FullDiskPath(item.FullItemPath)).ToList();
				_assetLibraryGate.AddAssetsToTimeline(localAssetPaths);
				_assetLibraryGate.UpdateLastUsedDateForAssets(localAssetPaths);
				base.EditingAnalyticsEventTracker.AddedLibraryItemToTimeline();
			}
		}

		public override List<string> GetSelectedItemFilePathsForDragAndDrop()
		{
			// Folders are included as their own disk paths; their contents are not expanded.
			return SelectedItems.Select(item => FullDiskPath(item.FullItemPath)).ToList();
		}

		/// <summary>
		/// Expands each selected folder by one level: only its direct children are added, not
		/// deeper descendants. Union drops duplicates, so selecting clip A together with folder F
		/// that holds A and B gives the disk paths of A and B once each.
		/// </summary>
		public List<string> GetSelectedItemPathsAndFolderContents()
		{
			var selectedFolders = SelectedItems.Where(item => item.IsFolder).ToList();
			var selectedAssets = SelectedItems.Where(item => !item.IsFolder).Select(item => FullDiskPath(item.FullItemPath)).ToList();

			return selectedFolders
				.Aggregate(selectedAssets, (current, folder) => current
				.Union(folder.Children.Select(child => FullDiskPath(child.FullItemPath)))
				.ToList());
		}

		/// <summary>
		/// Both collections are owned by the items view model; these overrides only expose them to
		/// the base class.
		/// </summary>
		public override ReadOnlyCollection<AssetViewModel> SelectedItems
		{
			get { return _libraryItemsViewModel.SelectedItems; }
		}

		public override ObservableCollection<AssetViewModel> Items
		{
			get { return _libraryItemsViewModel.Items; }
		}

		/// <summary>
		/// A single long-lived instance, so bindings keep working; UpdateSearchResults changes its
		/// contents in place.
		/// </summary>
		public ObservableCollection<AssetViewModel> SearchResults { get; } = new ObservableCollection<AssetViewModel>();

		public bool SearchInProgress
		{
			get { return !String.IsNullOrEmpty(SearchText); }
		}

		/// <summary>
		/// Starts empty rather than null, so the setter's Any() call on the old value always has a
		/// string to read.
		/// </summary>
		string _searchText = String.Empty;
		/// <summary>
		/// Selection is cleared only when entering or leaving search: "" to "a" clears it, "a" to
		/// "ab" keeps it. The new value must not be null, because Any() is called on it. An empty
		/// value leaves SearchResults as they were; FindAsset runs only for non-empty text.
		/// </summary>
		public string SearchText
		{
			get { return _searchText; }
			set
			{
				if (_searchText == value)
				{
					return;
				}

				if ((_searchText.Any() && !value.Any()) || (!_searchText.Any() && value.Any()))
				{
					ClearSelectedItems();
				}

				_searchText = value;
				if (!String.IsNullOrEmpty(_searchText))
				{
					FindAsset(SearchText);
				}

				OnPropertyChanged("SearchText");
				OnPropertyChanged("SearchInProgress");
				OnPropertyChanged("LibraryAllowDrop");
				OnPropertyChanged("CanShowUserLibraryEmptyTip");
				OnPropertyChanged("CanExportEntireLibrary");
			}
		}

		/// <summary>
		/// Compares the new results with the current list by count and then by FullItemName in
		/// order, ignoring case. The bound collection is cleared and refilled only when they
		/// differ, so an unchanged search does not reset the list.
		/// </summary>
		public void UpdateSearchResults(IEnumerable<AssetViewModel> searchResults)
		{
			bool unchanged = SearchResults.Count == searchResults.Count();

			if (unchanged)
			{
				for (int i = 0; i < SearchResults.Count; ++i)
				{
					if (!SearchResults[i].FullItemName.Equals(searchResults.ElementAt(i).FullItemName, StringComparison.CurrentCultureIgnoreCase))
					{
						unchanged = false;
						break;
					}
				}
			}

			if (!unchanged)
			{
				SearchResults.Clear();
				IListExtension.AddRange<AssetViewModel>(SearchResults, searchResults);
			}
		}

		/// <summary>
		/// Builds the results into a new collection, sorts them with the library sorter, and merges
		/// them in. shouldScroll is false when a search is re-run in the background, so the view
		/// stays where it is.
		/// </summary>
		void FindAsset(string searchText, bool shouldScroll = true)
		{
			var searchResults = new ObservableCollection<AssetViewModel>();
			FindAssetRecursive(searchText, Items, searchResults);
			LibrarySorter.SortTree(searchResults);

			UpdateSearchResults(searchResults);

			if (shouldScroll)
			{
				LibraryHelper.ScrollLibraryView(true, true);
			}
		}

		/// <summary>
		/// Splits the text on whitespace, and every non-empty term must appear in the asset's name,
		/// ignoring case. For example, "intro blue" matches "Blue Intro 02" but not "Intro Red".
		/// Unless all libraries are searched, the asset must also be InSelectedLibrary. A
		/// non-matching node is deselected so hidden items do not stay selected, and folders are
		/// then searched recursively. Text made only of whitespace matches nothing.
		/// </summary>
		void FindAssetRecursive(string searchText, ObservableCollection<AssetViewModel> items, ObservableCollection<AssetViewModel> results)
		{
			foreach (AssetViewModel asset in items)
			{
				// Folders for now won't be included in search terms
				bool matched = false;
				foreach (string searchTerm in searchText.Split())
				{
					if (!String.IsNullOrEmpty(searchTerm))
					{
						matched = !asset.IsFolder && asset.ItemName.Contains(searchTerm, System.StringComparison.CurrentCultureIgnoreCase);
						if (!SearchAllLibraries)
						{
							matched &= asset.InSelectedLibrary;
						}

						if (!matched)
						{
							break;
						}
					}
				}

				if (matched)
				{
					results.Add(asset);
				}
				else
				{
					asset.IsSelected = false;
				}
			}

			foreach (AssetViewModel folder in items.Where(item => item.IsFolder))
			{
				FindAssetRecursive(searchText, folder.Children, results);
			}
		}

		void ClearSearch()
		{
			// Goes through the setter, so the change notifications and the selection clear both
			// happen.
			SearchText = String.Empty;
		}

		/// <summary>
		/// The menu is built first because GetLibrarySettings selects the library by looking it up
		/// in the menu. Sorting and the flag notifications follow once a library is selected.
		/// </summary>
		void _libzipMediator_DefaultLibraryLoaded(object? sender, EventArgs e)
		{
			LoadLibraryMenu();
			GetLibrarySettings();
			SortTree();
			NotifySelectionChanged();
		}

		/// <summary>
		/// Uses the given parent, or else the folder whose disk path equals the property's
		/// ParentFolder. When neither exists the node becomes a top-level category. The node is
		/// returned so event handlers can pass it back to whoever raised the event.
		/// </summary>
		public AssetViewModel AddAssetToTree(ILibraryAssetBasicProperty assetProp, AssetViewModel parentAsset)
		{
			var parentViewModel = parentAsset ?? FindLibraryFolderByPath(Items, assetProp.ParentFolder);
			var assetVM = CreateAssetFromProperty(assetProp, parentViewModel);
			AddAssetToTree(parentViewModel, assetVM);
			return assetVM;
		}

		/// <summary>
		/// The position in the tree sets the role: no parent makes a category, and a parent that
		/// has no parent itself makes a library. A null AssetId becomes Guid.Empty. Dimension text
		/// uses the raw values, so 1920 and 1080 give "1920 x 1080"; size text divides Size by 1024
		/// and appends " KB".
		/// </summary>
		private AssetViewModel CreateAssetFromProperty(ILibraryAssetBasicProperty assetProp, AssetViewModel parentAsset)
		{
			return new AssetViewModel(this, _dragState)
			{
				IsACategory = (parentAsset == null),
				IsALibrary = ((parentAsset != null) && (parentAsset?.Parent == null)),
				Category = assetProp.Category,
				ItemPath = assetProp.Path,
				ItemName = assetProp.DisplayName,
				ThumbnailBitmap = assetProp.ThumbnailBitmap,
				ThumbnailUri = assetProp.ThumbnailUri,
				IsOnline = true, // Synchronous while loading, so the asset is online
				IsExpanded = (parentAsset == null), // Open the libraries expanded
				AssetType = assetProp.ItemType,
				IsFolder = assetProp.IsFolder,
				AssetId = (assetProp.AssetId == null) ? Guid.Empty : new Guid(assetProp.AssetId),
				AssetHash = assetProp.AssetHash,
				VersionId = assetProp.VersionId,
				Creator = assetProp.Creator,
				CreatedDate = assetProp.CreatedDate,
				LastUsedDate = assetProp.LastUsedDate,
				ItemDimensions = new Tuple<int, int>(assetProp.Width, assetProp.Height),
				ItemSize = assetProp.Size,
				ItemDuration = assetProp.Duration,
				FrameRate = assetProp.EditRate,
				StrDimensions = String.Format(NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0:D} x {1:D}"), assetProp.Width, assetProp.Height),
				StrSize = (assetProp.Size / 1024).ToString("N0", CultureInfo.CurrentCulture) + NeverTranslateNS.NeverTranslateClass.NeverTranslate(" KB"),
				StrDuration = WPFCommonFiles.Helpers.TimeHelper.DurationStringFromFrameObject(assetProp.Duration, null, CultureInfo.CurrentCulture, (int)assetProp.EditRate)
			};
		}

		/// <summary>
		/// A null parent means a top-level entry. Otherwise Parent is set before the node is added,
		/// so code that reacts to the Children change sees the link. No sorting happens here.
		/// </summary>
		void AddAssetToTree(AssetViewModel parent, AssetViewModel child)
		{
			if (parent == null)
			{
				// Add our loaded asset to the library
				Items.Add(child);
			}
			else
			{
				child.Parent = parent;
				parent.Children.Add(child);
			}
		}

		/// <summary>
		/// Depth-first search over folder nodes only, comparing each folder's disk path with
		/// folderPath while ignoring case. A null or empty path returns null straight away, and so
		/// does a search with no match.
		/// </summary>
		public AssetViewModel FindLibraryFolderByPath(ObservableCollection<AssetViewModel> items, string folderPath)
		{
			if (string.IsNullOrEmpty(folderPath))
			{
				return null;
			}

			foreach (AssetViewModel asset in items.Where(item => item.IsFolder))
			{
				var path = FullDiskPath(asset.FullItemPath);
				if (path != null && path.Equals(folderPath, System.StringComparison.CurrentCultureIgnoreCase))
				{
					return asset;
				}

				var result = FindLibraryFolderByPath(asset.Children, folderPath);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		ICommand _AddTimelineSelectionToLibraryCommand;
		public ICommand AddTimelineSelectionToLibraryCommand
		{
			get
			{
				// CanExecute is false when the gate reports that the current timeline selection
				// cannot be added.
				return _AddTimelineSelectionToLibraryCommand ??= new RelayCommand(CreateAssetFromSelection, () => _assetLibraryGate?.CanAddSelectionToLibrary() ?? false);
			}
		}

		void CreateAssetFromSelection()
		{
			// Writes into the selected library only when it is a user library; otherwise the
			// default library receives the new asset.
			var libraryVM = SelectedLibrary.InUserLibrary ? SelectedLibrary : _libraryItemsViewModel.DefaultLibrary;
			_assetCreator.CreateAssetFromSelection(libraryVM, GetSortedUserCategoryLibraries());
		}

		public void CreateAssetFromFiles(List<string> mediaFilenames)
		{
			// Always imports into the currently selected library.
			_libraryMediaImporter.AddFilesToLibrary(mediaFilenames, SelectedLibrary);
		}

		ICommand _RemoveSelectedItemsCommand;
		public ICommand RemoveSelectedItemsCommand
		{
			get
			{
				return _RemoveSelectedItemsCommand ??= new RelayCommand(RemoveSelectedItems, () => CanRemoveSelectedItems);
			}
		}

		/// <summary>
		/// Removes user library items only, after confirmation, and closes the preview first.
		/// PruneDescendants makes sure each subtree is deleted once, through its topmost selected
		/// node. The file manager fills the deleted and failed lists. Deleted nodes then leave the
		/// tree and the search results, and failed files (folders left out) are listed in one
		/// dialog.
		/// </summary>
		public override void RemoveSelectedItems()
		{
			if (!SelectedItems.Any(item => item.InUserLibrary))
			{
				return;
			}

			// On User confirmation, continue the delete
			if (_libraryDialogDisplayer.ShowDeleteAssetConfirmation())
			{
				_previewWindowManager.ClosePreviewWindow();
				var deletedAssets = new List<AssetViewModel>();
				var failedDeletions = new List<AssetViewModel>();

				var localUserItems = SelectedItems
					.Where(item => item.InUserLibrary)
					.ToList();

				// If an ancestor is selected, we don't need to attempt to delete children
				PruneDescendants(localUserItems);
				foreach (AssetViewModel asset in localUserItems)
				{
					_libraryFileManager.DeleteLibraryItemRecursive(asset, deletedAssets, failedDeletions);
				}

				if (deletedAssets.Any())
				{
					var deletedAssetPaths = deletedAssets.Select(s => s.FullItemPath).ToList();
					RemoveAssetsFromTree(deletedAssetPaths);
				}

				if (failedDeletions.Any())
				{
					// Map the view model instances to the user-facing paths
					var failedDeletionPaths = failedDeletions
						.Where(vm => !vm.IsFolder)
						.Select(vm => vm.UserFacingItemPath)
						.ToList();
					_libraryDialogDisplayer.FailedFilesErrorDialog(failedDeletionPaths, Resources.IDS_Asset_Deletion_Failure);
				}

				NotifySelectionChanged();
			}
		}

		/// <summary>
		/// Looks up each node path separately in the tree and in the search results and removes it
		/// from both. A node found in the tree is expected to have a parent, because it is removed
		/// through Parent.Children.
		/// </summary>
		public void RemoveAssetsFromTree(List<string> removedAssetPaths)
		{
			foreach (var assetPath in removedAssetPaths)
			{
				var assetVM = _assetFinder.FindAssetWithPath(Items, assetPath);
				assetVM?.Parent.Children.Remove(assetVM);

				assetVM = _assetFinder.FindAssetWithPath(SearchResults, assetPath);
				if (assetVM != null)
				{
					SearchResults.Remove(assetVM);
				}
			}
		}

		/// <summary>
		/// Restores the sort type and direction from config, then selects the library whose path
		/// equals the saved one, ignoring case, or else the first library. Libraries must not be
		/// empty here, because First throws on an empty sequence.
		/// </summary>
		void GetLibrarySettings()
		{
			LibrarySorter.SortType = (SortTypes)Config.LibraryConfig.AssetSort;
			LibrarySorter.IsReverseOrder = Config.LibraryConfig.SortIsReversed;

			var persistedSelectedLibrary = Config.LibraryConfig.SelectedLibrary;
			var selectedLib = _libraryItemsViewModel.Libraries.FirstOrDefault(
				lib => lib.FullItemPath.Equals(persistedSelectedLibrary, StringComparison.CurrentCultureIgnoreCase)) ??
				_libraryItemsViewModel.Libraries.First();

			SetSelectedLibrary(selectedLib);
		}

		void PersistSelectedLibrary()
		{
			if (SelectedLibrary != null)
			{
				// Stores the node path, which GetLibrarySettings compares against FullItemPath on
				// the next load.
				Config.LibraryConfig.SelectedLibrary = SelectedLibrary.FullItemPath;
			}
		}

		void PersistSortSettings()
		{
			// The enum is stored as an int and cast back in GetLibrarySettings.
			Config.LibraryConfig.AssetSort = (int)LibrarySorter.SortType;
			Config.LibraryConfig.SortIsReversed = LibrarySorter.IsReverseOrder;
		}

		/// <summary>
		/// Sorts a copy, so the items view model's own collection keeps its order.
		/// </summary>
		ObservableCollection<AssetViewModel> GetSortedCamtasiaCategoryLibraries()
		{
			var items = new ObservableCollection<AssetViewModel>(_libraryItemsViewModel.CamtasiaCategoryLibraries);
			LibrarySorter.SortLibraryItems(items);
			return items;
		}

		IEnumerable<AssetViewModel> GetSortedUserCategoryLibraries()
		{
			var items = new ObservableCollection<AssetViewModel>(_libraryItemsViewModel.UserCategoryLibraries);
			LibrarySorter.SortLibraryItems(items);
			return items;
		}

		LibraryMenuItem _SelectedLibraryMenuItem;
		/// <summary>
		/// Acts only when the value actually changes. The order is: notify, persist the new library
		/// path, then RefreshSelectedLibraryView, which clears the selection and the search for the
		/// newly selected library.
		/// </summary>
		public LibraryMenuItem SelectedLibraryMenuItem
		{
			get { return _SelectedLibraryMenuItem; }
			set
			{
				if (SetProperty(ref _SelectedLibraryMenuItem, value))
				{
					OnPropertyChanged("SelectedLibrary");
					RaisePropertyChangesForEmptyLibrary();
					OnPropertyChanged("CanRenameLibrary");
					PersistSelectedLibrary();
					RefreshSelectedLibraryView();
				}
			}
		}

		private void RaisePropertyChangesForEmptyLibrary()
		{
			OnPropertyChanged("SelectedLibraryIsEmpty");
			OnPropertyChanged("CanShowUserLibraryEmptyTip");
		}

		/// <summary>
		/// Reads through the selected menu item, so it throws while no menu item is selected.
		/// </summary>
		public AssetViewModel SelectedLibrary
		{
			get { return SelectedLibraryMenuItem.AssetViewModel; }
		}

		/// <summary>
		/// Marks and expands only the library whose path matches the selection, ignoring case, and
		/// collapses the others. Their descendants' InSelectedLibrary flags are set to match. The
		/// search is cleared last so results from the previous library do not stay on screen.
		/// </summary>
		private void RefreshSelectedLibraryView()
		{
			ClearSelectedItems();
			foreach (var item in _libraryItemsViewModel.Libraries)
			{
				var selected = String.Equals(SelectedLibrary.FullItemPath, item.FullItemPath, StringComparison.CurrentCultureIgnoreCase);
				item.IsASelectedLibrary = selected;
				item.IsExpanded = selected;
				RefreshLibraryItemVisibilityRecursive(item, selected);
			}
			SearchText = String.Empty;
		}

		/// <summary>
		/// Categories and libraries keep their own flags; only folders and assets below them are
		/// marked.
		/// </summary>
		void RefreshLibraryItemVisibilityRecursive(AssetViewModel assetVM, bool inSelectedLibrary)
		{
			if (assetVM == null)
			{
				return;
			}

			if (!assetVM.IsACategory && !assetVM.IsALibrary)
			{
				assetVM.InSelectedLibrary = inSelectedLibrary;

			}

			if (assetVM.Children == null || !(assetVM.Children.Any()))
			{
				return;
			}

			foreach (AssetViewModel child in assetVM.Children)
			{
				RefreshLibraryItemVisibilityRecursive(child, inSelectedLibrary);
			}
		}

		/// <summary>
		/// Renames on disk first and changes the node's name only if that succeeds, so the tree
		/// never shows a name the disk lacks. Each failure type maps to its own dialog. After
		/// success, a running search is refreshed in place; otherwise the tree is re-sorted and
		/// scrolled to the item.
		/// </summary>
		public override void RequestRenameSelection(BinItemViewModel itemToRename, string newText)
		{
			AssetViewModel assetToRename = itemToRename as AssetViewModel;
			if (assetToRename == null)
			{
				return;
			}

			newText = newText.Trim();
			try
			{
				_libraryFileManager.RenameAssetFolder(assetToRename.FullItemName, newText);
			}
			catch (ArgumentException)
			{
				// Likely due to an invalid character in the rename
				_libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
				return;
			}
			catch (LibraryRenamePathTooLongException)
			{
				_libraryDialogDisplayer.ShowMaxPathErrorDialog();
				return;
			}
			catch (LibraryRenameFailedException)
			{
				// A failed rename is blamed on use in the open project when any affected asset id
				// is reported in use; otherwise the general error is shown.
				if (AssetInUseByCamasia(assetToRename))
				{
					_libraryDialogDisplayer.FailedFilesErrorDialog(new List<string> { assetToRename.ItemName }, Resources.IDS_Rename_In_Use_Asset_Error);
					return;
				}

				_libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
				return;
			}
			catch (Exception)
			{
				_libraryDialogDisplayer.ShowGeneralRenameFailedErrorDialog();
				return;
			}

			// The trimmed text is applied only here, after the disk rename has succeeded.
			assetToRename.ItemName = newText;
			if (SearchInProgress)
			{
				FindAsset(SearchText, shouldScroll: false);
			}
			else
			{
				// Renaming an item can alter its sorted location
				SortTree();
				LibraryHelper.BringAssetIntoView(assetToRename);
			}
		}

		/// <summary>
		/// A folder is checked through all its non-folder descendants and a single asset through
		/// its own id. The check stops at the first id the gate reports as in use.
		/// </summary>
		private bool AssetInUseByCamasia(AssetViewModel asset)
		{
			var assetIds = asset.IsFolder ?
				asset.Descendants.Where(item => !item.IsFolder).Select(item => item.AssetId.ToString()).ToList() :
				new List<string> { asset.AssetId.ToString() };

			foreach (string id in assetIds)
			{
				if (_assetLibraryGate.AssetInUseByCamtasia(id))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks the root and, for a folder, every descendant, folders included, and returns each
		/// one whose id the gate reports as in use.
		/// </summary>
		public List<AssetViewModel> GetAssetsInUseByCamtasiaForViewModel(AssetViewModel root)
		{
			var assets = new List<AssetViewModel> { root };
			if (root.IsFolder)
			{
				assets.AddRange(root.Descendants);
			}

			return assets.Where(asset => _assetLibraryGate.AssetInUseByCamtasia(asset.AssetId.ToString())).ToList();
		}

		/// <summary>
		/// A new folder can be made outside search when zero or one item is selected in a user
		/// library.
		/// </summary>
		public bool CanCreateNewFolder
		{
			get
			{
				if (SearchInProgress)
					return false;
				return ((!SelectedItems.Any() || IsSingleItemSelected) && SelectedLibrary.InUserLibrary);
			}
		}

		/// <summary>
		/// The destination is the library when nothing is selected, the selected folder, or else
		/// the parent of the selected asset; a selected clip in FolderA gives a new folder in
		/// FolderA. The node is built first and gets its name on each attempt, so it ends up with
		/// the name that was created on disk.
		/// </summary>
		public void CreateNewFolder()
		{
			var destination = SelectedItems.Count == 0 ? SelectedLibrary :
						(SelectedItems[0].IsFolder ? SelectedItems[0] : SelectedItems[0].Parent);

			string newFolderName = Resources.IDS_Asset_New_Folder;
			var assetVM = new AssetViewModel(this, _dragState)
			{
				ItemPath = string.Empty,
				IsFolder = true,
				Category = LibraryDefines.UserLibrariesCategory,
				InSelectedLibrary = true,
			};

			string destinationFolderPath = destination.FullItemName;
			bool folderCreated = false;

			// because windows explorer limits the amount of _copy_xxx to 999, we will also
			for (int i = 1; i < 1000; ++i)
			{
				// Set before each attempt, so when the loop breaks the node carries the name that
				// was just created.
				assetVM.ItemName = newFolderName;
				try
				{
					// When this returns false the loop tries the next numbered name; file system
					// errors end the operation with a dialog.
					folderCreated = _libraryFileManager.CreateNewFolder(destinationFolderPath, newFolderName);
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

				if (folderCreated)
				{
					break;
				}

				// Later attempts append "(1)", "(2)" and so on to the resource name; 999 attempts
				// cover the plain name and "(1)" through "(998)".
				newFolderName = Resources.IDS_Asset_New_Folder + String.Format(NeverTranslateNS.NeverTranslateClass.NeverTranslate("({0})"), i);
			}

			// Every name in the range was refused, so no node is added.
			if (!folderCreated)
			{
				// we tried to make this file more than 999 times, THE USER IS ON THEIR OWN!
				_libraryDialogDisplayer.ShowFolderCreationErrorDialog();
				return;
			}

			// Added, sorted, then selected and put into inline rename, with its parent expanded so
			// the edit box can be seen.
			AddAssetToTree(destination, assetVM);
			SortTree();

			ClearSelectedItems();
			assetVM.IsSelected = true;
			assetVM.IsRenamingInTreeView = true;
			assetVM.Parent.IsExpanded = true;
			LibraryHelper.BringAssetIntoView(assetVM);
		}

		void AddFilesToLibrary(IEnumerable<string> filesToAdd, string fullItemPath, bool isSilentImport, in Guid importId)
		{
			// Results do not come back from this call; the gate reports them later through its
			// AssetAdded and AssetFailedToBeAdded events.
			_assetLibraryGate.CreateAssetFromFiles(filesToAdd, fullItemPath, isSilentImport, importId);
		}

		/// <summary>
		/// Drops are ignored while searching. A target that is not an AssetViewModel becomes null,
		/// which MoveSelectedAssetsToFolder turns into the selected library root.
		/// </summary>
		public override void DropSelectedOntoItem(BinItemViewModel item)
		{
			if (SearchInProgress)
			{
				return;
			}

			MoveSelectedAssetsToFolder(item as AssetViewModel);
		}

		/// <summary>
		/// A duplicate is a direct child whose on-disk name matches, ignoring case. The dialog is
		/// shown unless an earlier answer was marked ApplyToAll; the choice is passed by ref, so
		/// that answer carries over to later assets. The file manager does the disk move and
		/// returns the final name, and only then is the tree updated.
		/// </summary>
		void MoveAsset(AssetViewModel sourceAssetVM, AssetViewModel destinationAssetVM, ref DuplicateAssetChoice duplicateAssetChoice)
		{
			string destinationFileName = sourceAssetVM.ItemName;
			CopyOption duplicationOption;

			var duplicatedAssetVM = destinationAssetVM.Children.FirstOrDefault(item =>
				item.ItemNameOnDisk.Equals(sourceAssetVM.ItemNameOnDisk, StringComparison.CurrentCultureIgnoreCase));

			if (duplicatedAssetVM != null)
			{
				if (!duplicateAssetChoice.ApplyToAll)
				{
					// The second argument is true when the existing duplicate is a file rather
					// than a folder.
					duplicateAssetChoice = _libraryDialogDisplayer.ShowDuplicateAssetDialog(destinationFileName, duplicatedAssetVM.IsFolder ? false : true);
				}

				duplicationOption = duplicateAssetChoice.Option;
			}
			else
			{
				duplicationOption = CopyOption.NoDuplication;
			}

			// Called with the chosen option even when it is CancelCopy; in that case the tree is
			// left unchanged below.
			destinationFileName = _libraryFileManager.MoveAssetIntoFolder(sourceAssetVM.FullItemName, destinationAssetVM.FullItemName, duplicationOption);

			if (duplicationOption == CopyOption.CancelCopy)
			{
				return;
			}
			else if (duplicationOption == CopyOption.Overwrite)
			{
				// ModelItemVM already moved in filesystem, time to update nodes on tree
				destinationAssetVM.Children.Remove(duplicatedAssetVM);
			}

			sourceAssetVM.Parent.Children.Remove(sourceAssetVM);
			sourceAssetVM.Parent = destinationAssetVM;
			destinationAssetVM.Children.Add(sourceAssetVM);

			// KeepBoth may have stored the item under a new name on disk, so the node takes the
			// returned name.
			if (duplicationOption == CopyOption.KeepBoth)
			{
				sourceAssetVM.ItemName = destinationFileName;
			}
		}

		/// <summary>
		/// A null destination means the selected library. The selection is pruned, and only user
		/// library items are moved. Without a caller-supplied choice, duplicates prompt per item
		/// until the user picks apply-to-all. Errors are collected per kind and shown as up to
		/// three dialogs after the loop, so one bad item does not stop the rest.
		/// </summary>
		public List<AssetViewModel> MoveSelectedAssetsToFolder(AssetViewModel destination, DuplicateAssetChoice duplicateAssetChoice = null)
		{
			destination ??= SelectedLibrary;
			var filteredItems = PruneSelectedItems(destination);
			var movedAssets = new List<AssetViewModel>();

			// Keep only items in user libraries
			filteredItems = filteredItems.Where(item => item.InUserLibrary).ToList();
			if (!filteredItems.Any())
			{
				return movedAssets;
			}

			var failedCopies = new List<string>();
			var tooLongOperations = new List<string>();
			var assetInUseByCamasiaOperations = new List<string>();

			duplicateAssetChoice ??= new DuplicateAssetChoice
			{
				ApplyToAll = false,
				Option = CopyOption.NoDuplication
			};

			foreach (AssetViewModel assetVM in filteredItems)
			{
				try
				{
					MoveAsset(assetVM, destination, ref duplicateAssetChoice);
					movedAssets.Add(assetVM);
				}
				catch (PathTooLongException)
				{
					// The file system APIs are limited to 260 characters.
					tooLongOperations.Add(assetVM.ItemName);
				}
				catch (SystemException e)
				{
					if (duplicateAssetChoice.Option == CopyOption.Overwrite)
					{
						// Copy likely failed because of a lack of permission--assets need to be removed from the tree and that can't be handled by the
						// AssetLibrary. Handle the removal of assets in AssetViewModel. So if we overwrite the last moved asset and it isn't in use, we need to
						// remove it from the tree.
						var sameNameAsset = destination.Children.FirstOrDefault(item => item.ItemNameOnDisk.Equals(assetVM.ItemNameOnDisk, StringComparison.CurrentCultureIgnoreCase));
						if (sameNameAsset != null && !_libraryFileManager.AssetExistOnDisk(sameNameAsset.FullItemName))
						{
							destination.Children.Remove(sameNameAsset);
						}
					}

					// An IOException on an asset the gate reports as in use gets its own message;
					// any other system error counts as a plain failure.
					if (e is System.IO.IOException && AssetInUseByCamasia(assetVM))
					{
						assetInUseByCamasiaOperations.Add(assetVM.ItemName);
					}
					else
					{
						failedCopies.Add(assetVM.ItemName);
					}
				}
			}

			// Sorts, expands the destination and scrolls to the first filtered item, whatever the
			// outcome of its move.
			SortTree();
			destination.IsExpanded = true;
			LibraryHelper.BringAssetIntoView(filteredItems.First());

			if (tooLongOperations.Any())
			{
				_libraryDialogDisplayer.FailedFilesErrorDialog(tooLongOperations, Resources.IDS_Library_Move_MaxPath_Failure);
			}

			if (assetInUseByCamasiaOperations.Any())
			{
				_libraryDialogDisplayer.FailedFilesErrorDialog(assetInUseByCamasiaOperations, Resources.IDS_Move_In_Use_Asset_Error);
			}

			if (failedCopies.Any())
			{
				_libraryDialogDisplayer.FailedFilesErrorDialog(failedCopies, Resources.IDS_Library_Move_Failure);
			}

			return movedAssets;
		}

		/// <summary>
		/// pruneWhenDestinationIsParent is false for copies, so an item whose parent is already the
		/// destination library is kept: copying from LibA's root into LibA is allowed, while moving
		/// there is skipped.
		/// </summary>
		List<AssetViewModel> PruneSelectedItems(AssetViewModel destination, bool pruneWhenDestinationIsParent = true)
		{
			// copy the list so we aren't messing with the collection changed
			List<AssetViewModel> selectedItems = SelectedItems.ToList();

			// Prevent moving folders into any child folder
			PruneParentsOfDestination(selectedItems, destination);


			// For operations on multiple assets from the selection
			PruneDescendants(selectedItems);

			// Filter out any assets whose parent is te destination, since the move would be a no-op
			return selectedItems.Where(item => item != destination && (item.Parent != destination || !pruneWhenDestinationIsParent)).ToList();
		}

		/// <summary>
		/// Removes each item that is an ancestor of the destination, so a folder cannot be moved
		/// into its own subfolder. Walking backwards keeps RemoveAt from shifting indices not yet
		/// visited.
		/// </summary>
		void PruneParentsOfDestination(List<AssetViewModel> items, AssetViewModel destination)
		{
			for (int i = items.Count - 1; i >= 0; --i)
			{
				if (items[i].IsAnAncestor(destination))
				{
					items.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Drops an item when any earlier item in the list is its ancestor. For [Folder,
		/// Folder/clip], index 1 is removed because Folder is its ancestor. Iterating i downwards
		/// keeps removals from disturbing the items still to check.
		/// </summary>
		void PruneDescendants(List<AssetViewModel> items)
		{
			for (int i = items.Count - 1; i >= 0; --i)
			{
				for (int j = 0; j < i; ++j)
				{
					if (items[j].IsAnAncestor(items[i]))
					{
						items.RemoveAt(i);
						break;
					}
				}
			}
		}

		bool _SearchAllLibraries;
		/// <summary>
		/// Changing the scope re-runs the current search, but only when the value changed and a
		/// search is active.
		/// </summary>
		public bool SearchAllLibraries
		{
			get { return _SearchAllLibraries; }
			set
			{
				if (SetProperty(ref _SearchAllLibraries, value) && SearchInProgress)
				{
					FindAsset(SearchText);
				}
			}
		}

		ICommand _SetSearchModeCommand;
		public ICommand SetSearchModeCommand
		{
			get
			{
				return _SetSearchModeCommand ??= new RelayCommand<bool>(SetSearchMode, _ => true);
			}
		}

		private void SetSearchMode(bool searchAllLibraries)
		{
			SearchAllLibraries = searchAllLibraries;
		}

		/// <summary>
		/// Maps a node path to its disk path through the file manager. The result can be null,
		/// which PreviewSelectedItem and FindLibraryFolderByPath check for.
		/// </summary>
		string FullDiskPath(string fullNodePath)
		{
			return _libraryFileManager.FullDiskPath(fullNodePath);
		}

		public void IsAssetDraggingChanged(object sender, EventArgs e)
		{
			// Visibility or our LibraryAllowDrop changes is toggled when we are the ItemsDraggedOver
			OnPropertyChanged("IsAssetDragDrop");

			// If the search drop zone is visible or hidden, we need this updated
			OnPropertyChanged("LibraryAllowDrop");
		}

		/// <summary>
		/// Drops are always allowed outside search. During search they are refused while an asset
		/// or asset folder is being dragged from inside the library.
		/// </summary>
		public bool LibraryAllowDrop
		{
			get
			{
				return ((!_dragState.IsAssetDragging && !_dragState.IsAssetFolderDragging && SearchInProgress) || !SearchInProgress);
			}
		}

		bool _IsDragOverLibrary;
		public bool IsDragOverLibrary
		{
			get { return _IsDragOverLibrary; }
			set
			{
				// IsAssetDragDrop reads this flag, so it is raised again whenever the value
				// changes.
				if (SetProperty(ref _IsDragOverLibrary, value))
				{
					OnPropertyChanged("IsAssetDragDrop");
				}
			}
		}

		public bool IsAssetDragDrop
		{
			get
			{
				// Never true for a library whose InCamtasiaLibrary flag is set. Otherwise any kind
				// of drag in progress, or the pointer over the library, turns it on.
				return !SelectedLibrary.InCamtasiaLibrary && _dragState != null && (_dragState.IsAssetDragging || _dragState.IsExplorerDragOverWindow || _dragState.IsAssetFolderDragging || IsDragOverLibrary);
			}
		}

		ICommand _CreateNewLibraryCommand;
		public ICommand CreateNewLibraryCommand
		{
			get { return _CreateNewLibraryCommand ??= new RelayCommand(() => CreateNewLibrary(), () => true); }
		}

		/// <summary>
		/// Shows the create dialog with the current menu entries. A library picked in the dialog is
		/// copied; otherwise the new library is blank. The result is selected, and if creation
		/// fails SetSelectedLibrary finds no menu item for null and changes nothing.
		/// </summary>
		public AssetViewModel CreateNewLibrary()
		{
			var result = _libraryDialogDisplayer.ShowCreateNewLibraryDialog(MenuLibraries);
			if (result.Result == true)
			{
				var createdLibraryAsset = CreateNewLibrary(result.LibraryVM, result.Name);
				SetSelectedLibrary(createdLibraryAsset);
				return createdLibraryAsset;
			}

			return null;
		}

		/// <summary>
		/// Rejects an empty name or a path the file manager cannot form. The path is then made
		/// unique and the name is re-read from its last segment, so the node's name and the
		/// folder's name agree. Each failure shows a dialog, cleans up a partial library by name or
		/// copy root, and returns null. On success the folder is loaded into the tree and the menu
		/// is rebuilt.
		/// </summary>
		public AssetViewModel CreateNewLibrary(AssetViewModel sourceLibraryVM, string newLibraryName)
		{
			// Unable to handle null or empty string
			if (String.IsNullOrEmpty(newLibraryName))
			{
				_libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
				return null;
			}

			string newLibraryPath = _libraryFileManager.NewLibraryPath(newLibraryName);
			if (String.IsNullOrEmpty(newLibraryPath))
			{
				_libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
				return null;
			}

			try
			{
				newLibraryPath = _uniqueNameCreator.GetUniqueDirectory(newLibraryPath);
				// Takes the name from the unique path, because GetUniqueDirectory may have changed
				// the last segment.
				newLibraryName = Path.GetFileName(newLibraryPath);

				if (sourceLibraryVM == null)
				{
					_libraryFileManager.CreateNewBlankLibrary(newLibraryPath);
				}
				else
				{
					_libraryFileManager.CreateNewLibrary(newLibraryName, FullDiskPath(sourceLibraryVM?.FullItemPath));
				}
				_projectAnalyticsEventTracker.NewLibrary();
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
			catch (LibraryCopyPathTooLongException exception)
			{
				_libraryDialogDisplayer.ShowMaxPathErrorDialog();
				_libraryFileManager.CleanUpInvalidUserLibrary(exception.RootCopyPath);
				return null;
			}
			catch (LibraryCopyFailedException exception)
			{
				_libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
				_libraryFileManager.CleanUpInvalidUserLibrary(exception.RootCopyPath);
				return null;
			}
			catch (SystemException)
			{
				_libraryDialogDisplayer.ShowGeneralLibraryCreationFailedErrorDialog();
				_libraryFileManager.CleanUpInvalidUserLibrary(newLibraryName);
				return null;
			}

			var libraryVM = _libraryFileManager.LoadAssetFolder(newLibraryPath);
			// Raised for bindings that read these names, after the new folder is in the tree.
			OnPropertyChanged("Libraries");
			OnPropertyChanged("CopyOrMoveToTargetLibraries");
			LoadLibraryMenu();
			SortTree();
			return libraryVM;
		}

		public IEnumerable<AssetViewModel> CopyOrMoveToTargetLibraries
		{
			// A fresh sorted copy of the user libraries on every read.
			get { return GetSortedUserCategoryLibraries(); }
		}

		ICommand _copySelectedAssetsToAnotherLibraryCommand;
		public ICommand CopySelectedAssetsToAnotherLibraryCommand
		{
			get
			{
				return _copySelectedAssetsToAnotherLibraryCommand ??= new WPFCommonViewModel.Command.RelayCommand<AssetViewModel>(CopySelectedAssetsToAnotherLibrary, (AssetViewModel _) => true);
			}
		}

		/// <summary>
		/// Copies the pruned selection into the chosen library through disk paths. Failed copies
		/// have their partial output removed, and errors from that cleanup are ignored. An empty
		/// returned path, or a copy that fails to load, also counts as failed. After at least one
		/// success the target library is selected and the copies are selected and scrolled into
		/// view; failures are reported in up to two dialogs.
		/// </summary>
		private void CopySelectedAssetsToAnotherLibrary(AssetViewModel selectedLibrary)
		{
			string destinationLibraryPath = selectedLibrary.FullItemPath;
			if (String.IsNullOrEmpty(destinationLibraryPath))
			{
				_libraryDialogDisplayer.ShowCopyingAssetErrorDialog();
				return;
			}
			var filteredItems = PruneSelectedItems(selectedLibrary, false);
			var copiedAssets = new List<AssetViewModel>();

			if (!filteredItems.Any())
			{
				_libraryDialogDisplayer.ShowCopyingAssetErrorDialog();
				return;
			}

			var failedCopies = new List<string>();
			var tooLongCopies = new List<string>();

			foreach (var assetVM in filteredItems)
			{
				string copiedPath = string.Empty;
				try
				{
					copiedPath = _libraryFileManager.CopyAssetToLibrary(FullDiskPath(assetVM.FullItemName), FullDiskPath(destinationLibraryPath));
				}
				catch (LibraryCopyPathTooLongException copyPathTooLongException)
				{
					tooLongCopies.Add(assetVM.ItemName);

					try
					{
						_libraryFileManager.CleanUpUnfinishedAssetCopy(copyPathTooLongException.RootCopyPath);
					}
					catch
					{
						// CleanUpUnfinishedAssetCopy throws System.ArgumentNullException and System.IO.IOException, both of which we wish to ignore
					}
					continue;
				}
				catch (LibraryCopyFailedException copyFailedException)
				{
					failedCopies.Add(assetVM.ItemName);

					try
					{
						_libraryFileManager.CleanUpUnfinishedAssetCopy(copyFailedException.RootCopyPath);
					}
					catch
					{
						// CleanUpUnfinishedAssetCopy throws System.ArgumentNullException and System.IO.IOException, both of which we wish to ignore
					}
					continue;
				}
				catch (ArgumentNullException)
				{
					failedCopies.Add(assetVM.ItemName);
					continue;
				}

				if (String.IsNullOrEmpty(copiedPath))
				{
					failedCopies.Add(assetVM.ItemName);
				}
				else
				{
					var copiedAsset = _libraryFileManager.LoadAssetFolder(copiedPath);
					if (copiedAsset == null)
					{
						failedCopies.Add(assetVM.ItemName);
					}
					else
					{
						copiedAssets.Add(copiedAsset);
					}
				}
			}

			if (copiedAssets.Any())
			{
				_toolSwitcher.ShowToolMode(InteropDependencies.ToolMode.Library, ToolModeChangeRequest.CreateMedia);
				OnPropertyChanged("Libraries");
				SortTree();
				ClearSearch(); // must be after the sort because the selectionchanged event will reset the sorting
				SetSelectedLibrary(selectedLibrary);
				ClearSelectedItems();
				foreach (var copiedAsset in copiedAssets)
				{
					// The copies are new nodes, so their InSelectedLibrary flags are set here
					// before they are selected.
					RefreshLibraryItemVisibilityRecursive(copiedAsset, true);
					copiedAsset.IsSelected = true;
				}
				LibraryHelper.BringAssetIntoView(copiedAssets.First());
			}

			if (tooLongCopies.Any())
			{
				_libraryDialogDisplayer.FailedFilesErrorDialog(tooLongCopies, Resources.IDS_Library_Copy_MaxPath_Failure);
			}

			if (failedCopies.Any())
			{
				_libraryDialogDisplayer.FailedFilesErrorDialog(failedCopies, Resources.IDS_Library_Copy_Failure);
			}
		}

		ICommand _moveSelectedAssetsToAnotherLibraryCommand;
		public ICommand MoveSelectedAssetsToAnotherLibraryCommand
		{
			get
			{
				return _moveSelectedAssetsToAnotherLibraryCommand ??= new WPFCommonViewModel.Command.RelayCommand<AssetViewModel>(MoveSelectedAssetsToAnotherLibrary, _ => CanMoveSelectedAssetsToAnotherLibrary);
			}
		}

		/// <summary>
		/// Moves with KeepBoth applied to all, so name clashes are renamed without asking. Moved
		/// items are then selected in the target library.
		/// </summary>
		private void MoveSelectedAssetsToAnotherLibrary(AssetViewModel selectedLibrary)
		{
			var movedAssets = MoveSelectedAssetsToFolder(selectedLibrary, new DuplicateAssetChoice() { ApplyToAll = true, Option = CopyOption.KeepBoth });
			if (movedAssets.Any())
			{
				ClearSearch();
				SetSelectedLibrary(selectedLibrary);
				foreach (var movedAsset in movedAssets)
				{
					RefreshLibraryItemVisibilityRecursive(movedAsset, true);
					movedAsset.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds the menu as three sections: sorted built-in libraries, sorted user libraries,
		/// then team libraries in their stored order. The first and last headers appear only when
		/// their section has entries, while the user header is always added. SetSelectedLibrary and
		/// FindLibraryMenuItem search this list, so a new library can only be selected after a
		/// rebuild.
		/// </summary>
		public void LoadLibraryMenu()
		{
			_MenuLibraries.Clear();

			ObservableCollection<AssetViewModel> sortedCamtasiaCategoryLibraries = GetSortedCamtasiaCategoryLibraries();
			if (sortedCamtasiaCategoryLibraries != null && sortedCamtasiaCategoryLibraries.Any())
			{
				// Header entries carry no view model and are skipped by FindLibraryMenuItem.
				_MenuLibraries.Add(new LibraryMenuItem(null, true, String.Format(Resources.IDS_Library_DropDownHeader_CamtasiaCategory, "Camtasia")));
			}
			foreach (AssetViewModel item in sortedCamtasiaCategoryLibraries)
			{
				_MenuLibraries.Add(new LibraryMenuItem(item, SetSelectedLibrary, false, item.ItemName, true));
			}

			_MenuLibraries.Add(new LibraryMenuItem(null, true, Resources.IDS_Library_DropDownHeader_UserCategory));
			foreach (AssetViewModel item in GetSortedUserCategoryLibraries())
			{
				_MenuLibraries.Add(new LibraryMenuItem(item, SetSelectedLibrary, false, item.ItemName, true));
			}

			if (_libraryItemsViewModel.TeamCategoryLibraries.Any())
			{
				_MenuLibraries.Add(new LibraryMenuItem(null, true, Resources.IDS_Library_DropDownHeader_TeamCategory));
			}
			foreach (var item in _libraryItemsViewModel.TeamCategoryLibraries)
			{
				_MenuLibraries.Add(new LibraryMenuItem(item, SetSelectedLibrary, false, item.ItemName, true));
			}

		}

		/// <summary>
		/// Does nothing for a library that has no menu entry, for example before the menu has been
		/// built or when the argument is null.
		/// </summary>
		public void SetSelectedLibrary(AssetViewModel selectedLibrary)
		{
			var libraryMenuItem = FindLibraryMenuItem(selectedLibrary);
			if (libraryMenuItem != null)
			{
				SetSelectedLibrary(libraryMenuItem);
			}
		}

		/// <summary>
		/// Checks the matching entry and unchecks the others. Setting SelectedLibraryMenuItem on
		/// the match runs persistence and the view refresh.
		/// </summary>
		void SetSelectedLibrary(LibraryMenuItem selectedLibrary)
		{
			foreach (var item in MenuLibraries)
			{
				item.IsChecked = (selectedLibrary.AssetViewModel == item.AssetViewModel);
				if (item.IsChecked)
				{
					SelectedLibraryMenuItem = item;
				}
			}
		}

		/// <summary>
		/// Skips headers and compares view models with ==, returning the first match or null.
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

		ObservableCollection<LibraryMenuItem> _MenuLibraries = new ObservableCollection<LibraryMenuItem>();
		public ObservableCollection<LibraryMenuItem> MenuLibraries
		{
			get { return _MenuLibraries; }
		}

		public ILibrarySorter LibrarySorter { get; private set; }

		bool _IsDropZoneHighlightVisible;
		public bool IsDropZoneHighlightVisible
		{
			get { return _IsDropZoneHighlightVisible; }
			set
			{
				SetProperty(ref _IsDropZoneHighlightVisible, value);
			}
		}

		public bool IsRenaming()
		{
			return IsRenaming(Items);
		}

		/// <summary>
		/// Depth-first: true as soon as any node is being renamed in either the tree or the search
		/// view.
		/// </summary>
		private bool IsRenaming(ObservableCollection<AssetViewModel> items)
		{
			foreach (AssetViewModel assetVM in items)
			{
				if (assetVM.IsRenamingInSearchView || assetVM.IsRenamingInTreeView)
				{
					return true;
				}

				if (IsRenaming(assetVM.Children))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// During search only the visible results are selected; otherwise every descendant of the
		/// selected library is selected, folders included, at every depth.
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
			foreach (AssetViewModel assetVM in SearchResults)
			{
				assetVM.IsSelected = true;
			}

		}

		public void SelectAllItems(AssetViewModel parent)
		{
			if (parent == null)
			{
				return;
			}

			foreach (AssetViewModel child in parent.Children)
			{
				child.IsSelected = true;
				SelectAllItems(child);
			}
		}

		ICommand _ShowDetailsDialogCommand;
		public ICommand ShowDetailsDialogCommand
		{
			get
			{
				return _ShowDetailsDialogCommand ??= new RelayCommand(() => ShowDetailsDialog(SelectedItems.FirstOrDefault()), () => CanShowDetailsDialog);
			}
		}

		void ShowDetailsDialog(AssetViewModel assetViewModel)
		{
			// Shown modally, so the call blocks until the dialog closes.
			ReusableDialog.ShowModal(new AssetDetailDialog(assetViewModel));
		}

		ICommand _ExportSelectedItemsCommand;
		public ICommand ExportSelectedItemsCommand
		{
			get
			{
				return _ExportSelectedItemsCommand ??= new RelayCommand(ExportSelectedItems);
			}
		}

		ICommand _ExportLibraryCommand;
		public ICommand ExportLibraryCommand
		{
			get
			{
				return _ExportLibraryCommand ??= new RelayCommand(ExportLibrary, () => !SelectedLibraryIsEmpty);
			}
		}

		public void ExportSelectedItems()
		{
			// Skips items that have a selected ancestor, so each subtree is exported once. Node
			// paths (FullItemName) are passed, not disk paths.
			var selectedAssetPaths = SelectedItems.Where(item => !item.AncestorSelected()).Select(item => item.FullItemName).ToList();
			_libraryExportManager.ExportAssets(selectedAssetPaths);
			_exportedAnalyticsEventTracker.ExportedAsset();
		}

		public void ExportLibrary()
		{
			// Exports the library's direct children, folders included.
			var selectedAssetPaths = SelectedLibrary.Children.Select(item => item.FullItemName).ToList();
			_libraryExportManager.ExportAssets(selectedAssetPaths);
			_exportedAnalyticsEventTracker.ExportedLibrary();
		}

		ICommand _SortViewCommand;
		public ICommand SortViewCommand
		{
			get
			{
				return _SortViewCommand ??= new RelayCommand<SortTypes>(UpdateSortType, _ => true);
			}
		}

		/// <summary>
		/// The setting is persisted before the tree is re-sorted with the new order.
		/// </summary>
		private void UpdateSortType(SortTypes type)
		{
			LibrarySorter.SortType = type;
			PersistSortSettings();
			SortTree();
		}

		ICommand _reverseSortOrderCommand;
		public ICommand ReverseSortOrderCommand
		{
			get
			{
				return _reverseSortOrderCommand ??= new RelayCommand(ReverseSortOrder, () => true);
			}
		}

		private void ReverseSortOrder()
		{
			// Flips the sorter's direction, saves it, and re-sorts.
			LibrarySorter.ReverseSortOrder();
			PersistSortSettings();
			SortTree();
		}

		/// <summary>
		/// Date information is refreshed on each category before sorting. Search results are a flat
		/// list separate from the tree, so they are sorted on their own.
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
			foreach (AssetViewModel categoryVM in _libraryItemsViewModel.Categories)
			{
				LibraryHelper.UpdateDateInfo(categoryVM);
			}
		}

		public void ClearAllDropZoneBorders()
		{
			IsDropZoneHighlightVisible = false;
			// Only the selected library's subtree is walked; other libraries keep their highlight
			// flags.
			ClearAllDropZoneBordersRecursive(SelectedLibrary);
		}

		private void ClearAllDropZoneBordersRecursive(AssetViewModel assetViewModel)
		{
			assetViewModel.IsDropZoneHighlightVisible = false;

			foreach (var child in assetViewModel.Children)
			{
				ClearAllDropZoneBordersRecursive(child);
			}
		}

		/// <summary>
		/// Returns an empty string when no node has the id, which is also what the gate's event
		/// handler answers for an empty id.
		/// </summary>
		public string FindAssetPathWithAssetId(Guid assetId)
		{
			var foundAssetPath = _assetFinder.FindAssetWithAssetId(Items, assetId);
			if (foundAssetPath != null)
			{
				return _libraryFileManager.FullDiskPath(foundAssetPath.FullItemName);
			}
			return string.Empty;
		}

		/// <summary>
		/// takenNames leaves out the library's current name so it is not rejected as a clash with
		/// itself. Cancel or a blank name does nothing. The disk rename goes first, then the node
		/// name. After the menu is rebuilt the new entry is selected, which persists it and
		/// refreshes the view. A failed rename lists in-use assets when there are any.
		/// </summary>
		private void RenameLibrary(AssetViewModel libraryToRename)
		{
			var takenNames = _libraryItemsViewModel.UserCategoryLibraries.Select(l => l.ItemName).Where(l => !l.Equals(libraryToRename.ItemName));

			var result = _libraryDialogDisplayer.ShowRenameLibraryDialog(takenNames, libraryToRename.ItemName);
			if (!result.Result || String.IsNullOrWhiteSpace(result.Name))
			{
				return;
			}

			try
			{
				_libraryFileManager.RenameLibrary(libraryToRename.FullItemPath, result.Name);
				libraryToRename.ItemName = result.Name;
				LoadLibraryMenu();
				SelectedLibraryMenuItem = FindLibraryMenuItem(libraryToRename);
			}
			catch (LibraryRenamePathTooLongException)
			{
				_libraryDialogDisplayer.ShowMaxPathErrorDialog();
			}
			catch (LibraryRenameFailedException)
			{
				var assetsInUseByCamasia = GetAssetsInUseByCamtasiaForViewModel(libraryToRename);
				if (assetsInUseByCamasia.Any())
				{
					_libraryDialogDisplayer.FailedFilesErrorDialog(UserFacingPathsForAssets(assetsInUseByCamasia), Resources.IDS_Library_Rename_AssetsInUse);
				}
				else
				{
					_libraryDialogDisplayer.ShowLibraryRenameFailedErrorDialog();
				}
			}
		}

		bool ConfirmLibraryDeletion(string libraryName)
		{
			return _libraryDialogDisplayer.ShowDeleteLibraryConfirmation(libraryName);
		}

		/// <summary>
		/// The category check and the last-user-library check return quietly. Confirmation is asked
		/// only when the library holds some non-folder asset, so an empty or folder-only library is
		/// deleted at once. Afterwards another user library is selected, or the same library when
		/// some deletions failed, and only the nodes actually deleted leave the tree.
		/// </summary>
		private void DeleteLibrary(AssetViewModel library)
		{
			// Might catch a case of library deletion while in the menu
			if (library.Category == CamtasiaLibrariesCategory)
			{
				return;
			}

			// No deleting the last user library
			if (!IsNotLastUserLibrary)
			{
				return;
			}

			bool confirmed;
			if (!library.Descendants.Any() || library.Descendants.All(d => d.IsFolder))
			{
				confirmed = true;
			}
			else
			{
				confirmed = ConfirmLibraryDeletion(library.ItemName);
			}

			if (confirmed)
			{
				var deletedAssets = library.Descendants;
				deletedAssets.Add(library);

				// The last-library check above means another user library exists, so First finds
				// one.
				var assetVM = _libraryItemsViewModel.UserCategoryLibraries.First(u => !u.Equals(library));
				try
				{
					_libraryFileManager.DeleteLibrary(library);
				}
				catch (LibraryDeleteFailedException exception)
				{
					if (exception.UnsuccessfulDeletions.Any())
					{
						var failedDeletionPaths = UserFacingPathsForAssets(exception.UnsuccessfulDeletions);
						_libraryDialogDisplayer.FailedFilesErrorDialog(failedDeletionPaths, Resources.IDS_Asset_Deletion_Failure);
						// Nodes that could not be deleted stay in the tree, and the library stays
						// selected because it still exists.
						deletedAssets = deletedAssets.Where(s => !exception.UnsuccessfulDeletions.Contains(s)).ToList();
						assetVM = library;
					}
				}

				RemoveAssetsFromTree(deletedAssets.Select(s => s.FullItemPath).ToList());

				OnPropertyChanged("Libraries");
				OnPropertyChanged("CopyOrMoveToTargetLibraries");
				LoadLibraryMenu();
				SortTree();
				SetSelectedLibrary(assetVM);
				NotifySelectionChanged();
			}
		}

		/// <summary>
		/// A visible import switches to the library tool and selects the target library before the
		/// new entries are loaded, so they can appear selected. The tree is re-sorted and the
		/// download reported finished.
		/// </summary>
		private void libzipImporter_ImportSucceeded(object sender, LibraryImportSuccessfulEventArgs e)
		{
			if (!e.IsSilentImport)
			{
				_toolSwitcher.ShowToolMode(InteropDependencies.ToolMode.Library, ToolModeChangeRequest.CreateMedia);
				SetSelectedLibrary(e.RootAssetViewModel);
			}
			_libraryFileManager.LoadNewlyAddedAssetsToTree(e.LibzipAssets, e.RootAssetViewModel, !e.IsSilentImport);
			SortTree();

			_assetServiceDownloadMediator.ImportFinished(e.ImportId, Downloads.DownloadStatus.Finished, e.FileName);

			RaisePropertyChangesForEmptyLibrary();
		}

		private void libraryFileManager_AddAssetToTree(object sender, AddAssetToTreeEventArgs e)
		{
			// The file manager reads e.Result after raising the event, so the created node is
			// handed back through it.
			e.Result = AddAssetToTree(e.AssetBasicProperty, e.RootAsset);
		}

		private void libzipImporter_CreateNewLibrary(object sender, CreateNewLibraryEventArgs e)
		{
			// May set null when creation fails; SetSelectedLibrary then finds no menu item and
			// changes nothing.
			e.CreatedLib = CreateNewLibrary(e.SourceLib, e.LibraryName);
			SetSelectedLibrary(e.CreatedLib);
		}

		/// <summary>
		/// A cancelled or failed import leaves an empty destination behind. If it has no children
		/// it goes through DeleteLibrary, which still refuses the last user library. Any exception
		/// is then reported.
		/// </summary>
		private void libzipImporter_HandleAbortedImport(object sender, LibraryImportAbortedEventArgs e)
		{
			if (!e.DestinationLibrary.Children.Any())
			{
				DeleteLibrary(e.DestinationLibrary);
			}

			if (e.Exception != null)
			{
				HandleLibraryImportException(e.Exception);
			}
		}
		/// <summary>
		/// An unsupported libzip version and a failed asset each get their own message; any other
		/// exception gets the general import error.
		/// </summary>
		private void HandleLibraryImportException(Exception exception)
		{
			if (exception is WPFCommonFiles.Library.Exceptions.LibraryUnsupportedVersionException)
			{
				_libraryDialogDisplayer.ShowLibraryImportErrorDialog(String.Format(Resources.IDS_Library_Import_Error_Unsupported_Libzip, "Camtasia Editor"));
			}
			else if (exception is WPFCommonFiles.Library.Exceptions.AssetIOException assetIoEx)
			{
				var errorMsg = String.Format(Resources.IDS_Library_Import_Asset_Failed, assetIoEx.AssetDisplayName);
				_libraryDialogDisplayer.ShowLibraryImportErrorDialog(errorMsg);
			}
			else
			{
				_libraryDialogDisplayer.ShowLibraryImportErrorDialog(Resources.IDS_Library_Import_Error_Message);
			}
		}

		/// <summary>
		/// Matches user libraries only, by exact name, and clears search before selecting so the
		/// library view shows.
		/// </summary>
		public void SelectLibraryByName(string libraryName)
		{
			var newSelectedLibrary = _libraryItemsViewModel.UserCategoryLibraries.FirstOrDefault(lib => lib.ItemName == libraryName);
			if (newSelectedLibrary != null)
			{
				ClearSearch();
				SetSelectedLibrary(newSelectedLibrary);
			}
		}

		ICommand _launchHelpWithLibraryCommand;

		public ICommand LaunchHelpWithLibraryCommand
		{
			get
			{
				return _launchHelpWithLibraryCommand ??= new RelayCommand(LaunchHelpWithLibrary, () => true);
			}
		}

		private void LaunchHelpWithLibrary()
		{
			// Opens the online help topic for the asset library through the launcher gate.
			_urlLauncherGate.LaunchOnlineHelp(InteropDependencies.ExternalWebAccess.HelpTopics.AssetLibrary);
		}

		/// <summary>
		/// CanExecute guarantees exactly one non-folder item, so First here is that item.
		/// </summary>
		private void ReplaceSelectedMediaOnTimeline(ReplaceMediaOptions replaceMediaOption)
		{
			// The path is a diskpath, not a nodepath
			_assetLibraryGate.ReplaceSelectedMediaOnTimeline(FullDiskPath(SelectedItems.First().FullItemPath), replaceMediaOption);
			base.EditingAnalyticsEventTracker.AddedLibraryItemToTimeline();
		}

		public void ImportFiles(IEnumerable<string> files)
		{
			// Every dropped file is treated as a libzip import.
			ImportLibzips(files);
		}

		/// <summary>
		/// While the selection can be added to the timeline, this and the next property are
		/// complementary: any video or still selected gives the single option, and none gives the
		/// multiple options. Both are false when the selection cannot be added.
		/// </summary>
		public bool ShouldShowSingleReplaceMediaOption
		{
			get { return CanAddSelectedItemsToTimeline ? SelectedItems.FirstOrDefault(i => i.AssetType == AssetType.Video || i.AssetType == AssetType.Still) != null : false; }
		}

		public bool ShouldShowMultipleReplaceMediaOptions
		{
			get { return CanAddSelectedItemsToTimeline ? SelectedItems.FirstOrDefault(i => i.AssetType == AssetType.Video || i.AssetType == AssetType.Still) == null : false; }
		}

		public bool HasGroupMediaSelected
		{
			get
			{
				// True when any selected item is a recording group or a template group.
				return SelectedItems.FirstOrDefault(i => i.AssetType == AssetType.RecordingGroup || i.AssetType == AssetType.TemplateGroup) != null;
			}
		}
	}
}
