/*
 * Keeps a bindable list of media bin item view models in step with events from a media bin gate,
 * and exposes the commands, enabled-state flags and view settings the bin's UI binds to. Gate
 * events flow through UpdateBinItemHandler: a transfer first appears as a placeholder carrying a
 * TransferID, progress events update it, and AddMedia later fills that same entry in place when
 * the file is ready. Thumbnails may arrive before or after their item, so early ones wait in
 * CachedThumbnails until AddMedia claims them. Column and sort settings are read from the editor
 * config in the constructor and written back by CleanUp, and Dispose detaches the event handlers
 * attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.MediaBin;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Preview;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Features;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using InteropDependencies.Proxy;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using ReplaceMediaOptions = InteropDependencies.ReplaceMediaOptions;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.OldMediaBin
{
	public class MediaBinViewModel : BinViewModelBase<MediaSourceViewModel>, IMediaBinViewModel, IDisposable
	{
		public event EventHandler<EventArgs> SortChanged;
		public event EventHandler BinSelectionChanged;

		private readonly IMediaBinGate _mediaBinGate;
		private readonly IPreviewWindowManager _previewWindowManager;
		private readonly IMediaProvider _mediaProvider;
		private readonly IProxySourceGate _proxySourceGate;
		private readonly IFrameGrabberManager _frameGrabberManager;
		private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
		private readonly ITimelineCommandProvider _timelineCommandProvider;
		public IFeatureSwitchAppContext FeatureSwitchAppContext { get; }
		private readonly IToolSwitcher _toolSwitcher;
		private readonly ShowGoogleDriveImportDialogFunction _showGoogleDriveImportDialogFunction;
		/// <summary>
		/// Insertion counter handed out as AddedPosition to each newly created entry, whether
		/// transfer or media. It only grows: ClearMediaBin does not reset it, and a transfer
		/// completed in place keeps the number it got when it was added.
		/// </summary>
		private int _itemAddCounter;
		private readonly Action<List<string>> _createAssetFromFilesFunction;

		/// <summary>
		/// Thumbnails keyed by item path that arrived while no item with that path was in Items.
		/// AddMedia moves an entry onto the new item and removes it from this map.
		/// </summary>
		private Dictionary<string, BitmapSource> _cachedThumbnails;
		private bool _showListView;
		/// <summary>
		/// Size is shown by default until LoadSettings replaces the value from the config.
		/// </summary>
		private bool _listDisplaySize = true;
		private bool _listDisplayDimensions;
		private bool _listDisplayDuration;
		private bool _listDisplayRecent;
		/// <summary>
		/// A null direction means the bin is not sorted by that column. ApplySort leaves at most
		/// one of the six non-null, but LoadSettings can set several if the saved flag has several
		/// bits.
		/// </summary>
		private ListSortDirection? _sortName;
		private ListSortDirection? _sortMediaType;
		private ListSortDirection? _sortSize;
		private ListSortDirection? _sortDimensions;
		private ListSortDirection? _sortDuration;
		private ListSortDirection? _sortRecent;
		private ICommand _AddSelectedItemsToTimelineCommand;
		private ICommand _AddSelectedItemsToLibraryCommand;
		private ICommand _PreviewSelectedItemCommand;
		private ICommand _UpdateSelectedMediaCommand;
		private ICommand _RemoveSelectedItemsCommand;
		private ICommand _RemoveUnusedItemsCommand;
		private ICommand _ExtractSelectedCamrecsCommand;
		private ICommand _OpenFileLocationCommand;
		private ICommand _ShowDetailsDialogCommand;
		private ICommand _ImportMediaFromGoogleDriveCommand;
		private ICommand _ShowMediaBinListViewCommand;
		private ICommand _SortViewCommand;
		private ICommand _SelectAllItemsCommand;
		private ICommand _selectUnusedItemsCommand;
		private ICommand _replaceMediaOnTimelineCommand;

		/// <summary>
		/// Only four dependencies are null-checked. The media bin gate may be null: the event
		/// subscriptions, CanRemoveUnusedItems and RemoveUnusedItems test for that. Config must be
		/// assigned before LoadSettings runs at the end, because LoadSettings reads it.
		/// </summary>
		public MediaBinViewModel(IMediaBinGate mediaBinGate, IEditorConfig config, IMainWindowCommandProvider mainWindowCommandProvider, 
			IEnabledState enabledState, IPreviewWindowManager previewWindowManager, IMediaProvider mediaProvider, 
			IFeatureSwitchAppContext featureSwitchAppContext, IToolSwitcher toolSwitcher, Action<List<string>> createAssetFromFilesFunction,
			ShowGoogleDriveImportDialogFunction showGoogleDriveImportDialogFunction,
			IEditingAnalyticsEventTracker editingAnalyticsEventTracker, IProxySourceGate proxySourceGate, IFrameGrabberManager frameGrabberManager,
			ITimelineTabContainerViewModel timelineTabContainerViewModel, ITimelineCommandProvider timelineCommandProvider)
			: base(editingAnalyticsEventTracker)
		{
			_proxySourceGate = proxySourceGate;
			_frameGrabberManager = frameGrabberManager;
			_timelineTabContainerViewModel = timelineTabContainerViewModel;
			_mediaBinGate = mediaBinGate;
			_previewWindowManager = previewWindowManager;
			_mediaProvider = mediaProvider;
			FeatureSwitchAppContext = featureSwitchAppContext;
			_createAssetFromFilesFunction = createAssetFromFilesFunction ?? throw new ArgumentNullException(nameof(createAssetFromFilesFunction));
			_toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
			_showGoogleDriveImportDialogFunction = showGoogleDriveImportDialogFunction ?? throw new ArgumentNullException(nameof(showGoogleDriveImportDialogFunction));
			_timelineCommandProvider = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
			MainWindowCommandProvider = mainWindowCommandProvider;
			Config = config;
			EnabledState = enabledState;
			CachedThumbnails = new Dictionary<string, BitmapSource>();
			ThumbViewMultiSelectRectangleManager = new MultiSelectRectangleManagerBase();
			ListViewMultiSelectRectangleManager = new MultiSelectRectangleManagerBase();
			// Every add, remove or clear of Items runs OnBinItemsChanged, which refreshes
			// IsMediaBinEmpty.
			Items.CollectionChanged += OnBinItemsChanged;

			if (_mediaBinGate != null)
			{
				_mediaBinGate.UpdateBinItems += UpdateBinItemHandler;
				_mediaBinGate.BinThumbLoaded += BinThumbLoadedHandler;
			}
			_timelineCommandProvider.SelectInMediaBinClicked += SelectInMediaBinHandler;

			LoadSettings();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Detaches from the gate's and the timeline command provider's events so neither holds a
		/// reference to this view model any longer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timelineCommandProvider.SelectInMediaBinClicked -= SelectInMediaBinHandler;
			}
			if (disposing && _mediaBinGate != null)
			{
				_mediaBinGate.UpdateBinItems -= UpdateBinItemHandler;
				_mediaBinGate.BinThumbLoaded -= BinThumbLoadedHandler;
			}
		}

		public override void AddSelectedToTimeline()
		{
			// Sends the selected non-transfer file paths to the mixer of the timeline tab's active
			// media host.
			_mediaBinGate.AddMediaToTimeline(_timelineTabContainerViewModel.ActiveMediaHost.MixerId, GetSelectedFilePathsExcludingTransfer());
		}

		public void ExtractSelectedCamrecContents()
		{
			// Only selected items flagged as recordings are passed on. The config's MRU import
			// path is handed to the gate together with them.
			var extractableCamrecs = SelectedItems.Where(item => item.IsRecording).Select(item => item.ItemPath).ToList();
			_mediaBinGate.ExtractScreenRecordingContents(extractableCamrecs, Config.GeneralConfig.MRUImportPath);
		}

		/// <summary>
		/// The Can*, Is* and ShouldShow* properties have no backing fields and are recomputed from
		/// SelectedItems. A binding only sees a new value when its property-changed event is raised
		/// here, so a property added to that set must also be added to this list.
		/// </summary>
		public override void NotifySelectionChanged()
		{
			OnPropertyChanged("CanAddSelectedItemsToLibrary");
			OnPropertyChanged("CanAddSelectedItemsToTimeline");
			OnPropertyChanged("CanPreviewSelectedItem");
			OnPropertyChanged("CanRemoveUnusedItems");
			OnPropertyChanged("CanExtractSelectedCamrecs");
			OnPropertyChanged("CanOpenFileLocation");
			OnPropertyChanged("CanShowDetailsDialog");
			OnPropertyChanged("IsSomethingSelected");
			OnPropertyChanged("IsOnlyTransferSelected");
			OnPropertyChanged(nameof(ShouldShowSingleReplaceMediaOption));
			OnPropertyChanged(nameof(ShouldShowMultipleReplaceMediaOptions));
			BinSelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		public override void RemoveSelectedItems()
		{
			// The paths of all selected items are sent, transfers included, along with the IDs of
			// the selected transfers. Items is not changed here; entries leave the bin when the
			// gate raises ItemRemoved back through UpdateBinItemHandler.
			var filepaths = SelectedItems.Select(item => item.ItemPath).ToList();
			var transferIDs = SelectedItems.Where(item => item.IsTransfer).Select(item => item.TransferID).ToList();
			_mediaBinGate.RemoveMediaFromBin(filepaths, transferIDs);
		}

		public void UpdateSelectedMediaSources()
		{
			_mediaBinGate.UpdateMediaSources(GetSelectedFilePathsExcludingTransfer());
		}

		public void CleanUp()
		{
			SaveSettings();
		}

		public IMainWindowCommandProvider MainWindowCommandProvider { get; private set; }
		public IEditorConfig Config { get; private set; }
		public IEnabledState EnabledState { get; private set; }
		/// <summary>
		/// Until this is set, changes to Items do not ask the tool switcher to show the media bin.
		/// </summary>
		public bool StartupComplete { get; set; }

		public bool IsMediaBinEmpty => !Items.Any();

		public Dictionary<string, BitmapSource> CachedThumbnails
		{
			get => _cachedThumbnails;
			set
			{
				if (_cachedThumbnails == value)
				{
					return;
				}

				_cachedThumbnails = value;
			}
		}

		/// <summary>
		/// Flag to determine if the MediaBin should be displayed as a list or thumbnail.
		/// </summary>
		public bool ShowListView
		{
			get { return _showListView; }
			set { SetProperty(ref _showListView, value, "ShowListView"); }
		}

		/// <summary>
		/// Flag to determine if the list view should display size.
		/// </summary>
		public bool ListDisplaySize
		{
			get { return _listDisplaySize; }
			set { SetProperty(ref _listDisplaySize, value, "ListDisplaySize"); }
		}

		/// <summary>
		/// Flag to determine if the list view should display dimensions.
		/// </summary>
		public bool ListDisplayDimensions
		{
			get { return _listDisplayDimensions; }
			set { SetProperty(ref _listDisplayDimensions, value, "ListDisplayDimensions"); }
		}

		/// <summary>
		/// Flag to determine if the list view should display duration.
		/// </summary>
		public bool ListDisplayDuration
		{
			get { return _listDisplayDuration; }
			set { SetProperty(ref _listDisplayDuration, value, "ListDisplayDuration"); }
		}

		/// <summary>
		/// Flag to determine if the list view should display recent.
		/// </summary>
		public bool ListDisplayRecent
		{
			get { return _listDisplayRecent; }
			set { SetProperty(ref _listDisplayRecent, value, "ListDisplayRecent"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by name.
		/// </summary>
		public ListSortDirection? SortName
		{
			get { return _sortName; }
			set { SetProperty(ref _sortName, value, "SortName"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by media type.
		/// </summary>
		public ListSortDirection? SortMediaType
		{
			get { return _sortMediaType; }
			set { SetProperty(ref _sortMediaType, value, "SortMediaType"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by filesize.
		/// </summary>
		public ListSortDirection? SortSize
		{
			get { return _sortSize; }
			set { SetProperty(ref _sortSize, value, "SortSize"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by dimensions.
		/// </summary>
		public ListSortDirection? SortDimensions
		{
			get { return _sortDimensions; }
			set { SetProperty(ref _sortDimensions, value, "SortDimensions"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by duration.
		/// </summary>
		public ListSortDirection? SortDuration
		{
			get { return _sortDuration; }
			set { SetProperty(ref _sortDuration, value, "SortDuration"); }
		}

		/// <summary>
		/// Flag to determine if the media items should be sorted by date modified.
		/// </summary>
		public ListSortDirection? SortRecent
		{
			get { return _sortRecent; }
			set { SetProperty(ref _sortRecent, value, "SortRecent"); }
		}

		public MultiSelectRectangleManagerBase ThumbViewMultiSelectRectangleManager { get; private set; }
		public MultiSelectRectangleManagerBase ListViewMultiSelectRectangleManager { get; private set; }
		
		#region Buttons Disabled / Enabled Logic Methods
		/// <summary>
		/// True when any selected item is online, transfers included, although
		/// AddSelectedToTimeline sends only non-transfer paths.
		/// </summary>
		public bool CanAddSelectedItemsToTimeline
		{
			get
			{
				return SelectedItems.Any(item => item.IsOnline);
			}
		}

		public bool CanAddSelectedItemsToLibrary
		{
			get
			{
				return SelectedItems.Any(item => item.IsOnline && !item.IsTransfer);
			}
		}

		public override bool CanPreviewSelectedItem
		{
			get
			{
				// Exactly one selected item, online and not a transfer. PreviewSelectedItem
				// depends on this to know its first selected item exists.
				return SelectedItems.Count == 1 && SelectedItems.First().IsOnline && !SelectedItems.First().IsTransfer;
			}
		}

		public bool CanRemoveUnusedItems
		{
			get
			{
				if (_mediaBinGate == null)
				{
					return false;
				}
				return _mediaBinGate.CanRemoveUnusedMedia();
			}
		}

		public bool CanExtractSelectedCamrecs
		{
			get
			{
				return SelectedItems.Count == 1 && SelectedItems.First().IsRecording;
			}
		}

		public bool CanOpenFileLocation
		{
			get
			{
				return SelectedItems.Count == 1 && SelectedItems.First().IsOnline;
			}
		}

		public bool CanShowDetailsDialog
		{
			get
			{
				return IsSingleItemSelected;
			}
		}

		public bool IsSomethingSelected
		{
			get
			{
				return SelectedItems.Any();
			}
		}

		/// <summary>
		/// An empty selection gives false. Otherwise it is true only when no selected item is a
		/// non-transfer: for example, two transfers give true, while a transfer plus a finished
		/// file gives false.
		/// </summary>
		public bool IsOnlyTransferSelected
		{
			get
			{
				if (!SelectedItems.Any())
				{
					return false;
				}
				return !SelectedItems.Any(item => !item.IsTransfer);
			}
		}
		#endregion

		/// <summary>
		/// The tool switch is skipped until StartupComplete, so items loaded during startup do not
		/// bring the media bin forward.
		/// </summary>
		private void OnBinItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			UpdateMediaBinProperties();

			if (!StartupComplete)
			{
				return;
			}
			_toolSwitcher.ShowToolMode(ToolMode.MediaBin, ToolModeChangeRequest.ActionDesiresToolModeChange);
		}

		/// <summary>
		/// Update types not listed in the switch are ignored.
		/// </summary>
		private void UpdateBinItemHandler(object sender, MediaBinItemEventArgs args)
		{
			switch (args.UpdateType)
			{
				case BinItemUpdateType.ItemAdded:
					if (args.IsTransfer)
					{
						AddTransfer(args);
						// Asks for the media bin explicitly, so a new transfer shows the bin even
						// before StartupComplete. After startup the Items.Add inside AddTransfer
						// has already requested it once through OnBinItemsChanged.
						_toolSwitcher.ShowToolMode(ToolMode.MediaBin, ToolModeChangeRequest.ActionDesiresToolModeChange);
					}
					else
					{
						AddMedia(args);
					}
					break;
				case BinItemUpdateType.ItemRemoved:
					RemoveMedia(args);
					break;
				case BinItemUpdateType.TransferProgress:
					TransferProgressUpdate(args);
					break;
				case BinItemUpdateType.IndeterminateProgress:
					IndeterminateProgressUpdate(args);
					break;
				case BinItemUpdateType.RemoveAll:
					ClearMediaBin();
					break;
			}
		}

		private void BinThumbLoadedHandler(object sender, BinThumbLoadedEventArgs args)
		{
			// Load events that carry no thumbnail are dropped and cache nothing.
			if (args.Source != null)
			{
				SaveMediaThumb(args);
			}
		}

		/// <summary>
		/// Completes an item in the bin. If a transfer with the same TransferID is already listed,
		/// that entry is reused in place so it keeps its position and AddedPosition. Otherwise a
		/// new entry is created.
		/// </summary>
		private void AddMedia(MediaBinItemEventArgs args)
		{
			MediaSourceViewModel newMedia = null;
			var foundTransfer = false;

			foreach (var binVM in Items)
			{
				// Both the ID and the transfer flag must match, so only a still-pending
				// placeholder can be taken over.
				if (binVM.TransferID == args.TransferID && binVM.IsTransfer)
				{
					//We found the transfer VM since it's id matches
					newMedia = binVM;
					// Clearing the ID means later progress events for that transfer no longer find
					// this entry.
					newMedia.TransferID = 0;
					newMedia.TransferProgress = 0;
					foundTransfer = true;
					break;
				}
			}
			if (!foundTransfer)
			{
				newMedia = new MediaSourceViewModel(this, _proxySourceGate, _mediaBinGate, _frameGrabberManager);
			}
			newMedia.ItemPath = args.Path; 
			newMedia.ItemType = (BinItemTypes)args.ItemType;
			newMedia.IsTransfer = args.IsTransfer;
			newMedia.IsOnline = args.IsOnline;
			newMedia.ItemOfflineStatus = (BinItemOfflineStatus)args.ItemOfflineStatus;
			newMedia.HasAudio = args.HasAudio;
			newMedia.ItemSize = args.FileSize;
			newMedia.ItemDuration = args.Duration;
			var dimensions = new Tuple<int, int>(args.Width, args.Height);
			newMedia.ItemDimensions = dimensions;
			// The display name is the text after the last backslash. For "C:\clips\take1.mp4" it
			// is "take1.mp4"; a path with no backslash is used whole.
			var parsedFilename = args.Path.Split(new[] { '\\' });
			newMedia.ItemName = parsedFilename[parsedFilename.Length - 1];

			newMedia.StrSize = args.StrSize;
			newMedia.StrDimensions = args.StrDimensions;
			newMedia.StrDuration = args.StrDuration;
			newMedia.ItemProperties = args.Properties;
			// Set on both paths, so a completed transfer gets the completion time rather than the
			// time it was queued.
			newMedia.AddedDate = DateTime.Now;
			newMedia.FrameRate = args.FrameRate;

			if (CachedThumbnails.ContainsKey(newMedia.ItemPath))
			{
				newMedia.Thumbnail = CachedThumbnails[newMedia.ItemPath];
				CachedThumbnails.Remove(newMedia.ItemPath);
			}

			// A new entry is appended, and the collection change does the notifying. A reused
			// entry changes no collection, so selection-dependent flags and SortChanged are raised
			// by hand to make views re-evaluate and re-sort the converted item.
			if (!foundTransfer)
			{
				newMedia.AddedPosition = _itemAddCounter++;
				Items.Add(newMedia);
				return;
			}
			NotifySelectionChanged(); //re-evaluate the transfer that was converted to media
			SortChanged?.Invoke(this, EventArgs.Empty);
		}

		private void AddTransfer(MediaBinItemEventArgs args)
		{
			// A placeholder with only path, transfer flag, ID, zero progress and online state.
			// Type, size, duration and the other details stay at their defaults until AddMedia
			// fills them.
			var newTransfer = new MediaSourceViewModel(this, _proxySourceGate, _mediaBinGate, _frameGrabberManager)
			{
				ItemPath = args.Path,
				IsTransfer = args.IsTransfer,
				TransferID = args.TransferID,
				TransferProgress = 0,
				IsOnline = args.IsOnline,
				AddedPosition = _itemAddCounter++
			};
			var parsedFilename = args.Path.Split(new[] { '\\' });
			newTransfer.ItemName = parsedFilename[parsedFilename.Length - 1];
			Items.Add(newTransfer);
		}

		private void RemoveMedia(MediaBinItemEventArgs args)
		{
			// Matches the first item with the same path, or a transfer with the same ID, so a
			// removal can name either a file or a pending transfer.
			var mediaVM = Items.FirstOrDefault(vm => vm.ItemPath == args.Path || vm.IsTransfer && vm.TransferID == args.TransferID);
			if (mediaVM != null)
			{
				Items.Remove(mediaVM);
				// Selection-dependent properties are refreshed only when the removed item was part
				// of the selection.
				if (mediaVM.IsSelected)
				{
					NotifySelectionChanged();
				}

				// Any removal closes the preview window, whether or not it showed the removed
				// item. The close is queued on the dispatcher, and nothing is closed when there is
				// no current Application.
				if (Application.Current?.Dispatcher != null)
				{
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						_previewWindowManager.ClosePreviewWindow();
					}));
				}
			}
		}

		private void TransferProgressUpdate(MediaBinItemEventArgs args)
		{
			// Updates only the first item whose TransferID equals the event's ID, and does not
			// check the transfer flag.
			foreach (var mediaVM in Items)
			{
				if (mediaVM.TransferID == args.TransferID)
				{
					mediaVM.TransferProgress = args.TransferProgress;
					break;
				}
			}
		}

		private void IndeterminateProgressUpdate(MediaBinItemEventArgs args)
		{
			// Looks the item up by path. Events for a path not in the bin are ignored.
			var mediaVm = Items.Where(vm => vm.ItemPath == args.Path).ToList().FirstOrDefault();
			if (mediaVm == null)
			{
				return;
			}
			mediaVm.IsProgressIndeterminate = args.IsProgressIndeterminate;
		}

		/// <summary>
		/// Transfers and items with a blank path are left out. The remaining paths keep the order
		/// of SelectedItems.
		/// </summary>
		public List<string> GetSelectedFilePathsExcludingTransfer()
		{
			return SelectedItems.Where(item => !item.IsTransfer && !string.IsNullOrWhiteSpace(item.ItemPath)).Select(item => item.ItemPath).ToList();
		}
		private void ClearMediaBin()
		{
			// The cleared items may have been selected, so the selection flags are refreshed.
			// CachedThumbnails and the insertion counter are kept.
			Items.Clear();
			NotifySelectionChanged();
		}

		private void SaveMediaThumb(BinThumbLoadedEventArgs args)
		{
			var selMediaVM = Items.FirstOrDefault(item => item.ItemPath == args.Path);
			if (selMediaVM == null)
			{
				//Either the thumbnail was loaded before the media item OR the media was removed before the thumbnail was loaded so save it for when the media is added or we get all thumbnails
				CachedThumbnails[args.Path] = args.Source;
				return;
			}
			// An item already in the bin gets the thumbnail directly and nothing is cached.
			selMediaVM.Thumbnail = args.Source;
		}

		#region Commands

		public ICommand AddSelectedItemsToTimelineCommand
		{
			get
			{
				// Each command is created on first access and reused after that. Most CanExecute
				// delegates always return true, so the enabled state seen in the UI comes from the
				// bound Can* properties. RemoveUnusedItems, SelectUnusedItems and
				// ReplaceMediaOnTimeline are the exceptions.
				return _AddSelectedItemsToTimelineCommand ?? (_AddSelectedItemsToTimelineCommand = new RelayCommand(
					() => AddSelectedToTimeline(),
					() => {return true; }));
			}
		}

		public ICommand AddSelectedItemsToLibraryCommand
		{
			get
			{
				return _AddSelectedItemsToLibraryCommand ?? (_AddSelectedItemsToLibraryCommand = new RelayCommand(
					() => AddSelectedToLibrary(),
					() => {return true;}));
			}
		}

		public ICommand PreviewSelectedItemCommand
		{
			get
			{
				return _PreviewSelectedItemCommand ?? (_PreviewSelectedItemCommand = new RelayCommand(
					() => PreviewSelectedItem(),
					() => {return true;}));
			}
		}

		public ICommand UpdateSelectedMediaCommand
		{
			get
			{
				return _UpdateSelectedMediaCommand ?? (_UpdateSelectedMediaCommand = new RelayCommand(
					() => UpdateSelectedMediaSources(),
					() => {return true; }));
			}
		}

		public ICommand RemoveSelectedItemsCommand
		{
			get
			{
				return _RemoveSelectedItemsCommand ?? (_RemoveSelectedItemsCommand = new RelayCommand(
					() => RemoveSelectedItems(),
					() => {return true; }));
			}
		}

		public ICommand RemoveUnusedItemsCommand
		{
			get
			{
				return _RemoveUnusedItemsCommand ?? (_RemoveUnusedItemsCommand = new RelayCommand(
					() => RemoveUnusedItems(),
					() => {return CanRemoveUnusedItems; }));
			}
		}

		public ICommand ExtractSelectedCamrecsCommand
		{
			get
			{
				return _ExtractSelectedCamrecsCommand ?? (_ExtractSelectedCamrecsCommand = new RelayCommand(
					() => ExtractSelectedCamrecContents(),
					() => {return true;}));
			}
		}

		public ICommand OpenFileLocationCommand
		{
			get
			{
				return _OpenFileLocationCommand ?? (_OpenFileLocationCommand = new RelayCommand(
					() => {
						// Runs for every selected item, even though CanOpenFileLocation is true
						// only for a single selection.
						foreach(var item in SelectedItems) {
							item.OpenFileLocation(); 
						}
					},
					() => {return true;}));
			}
		}
		
		public ICommand ShowDetailsDialogCommand
		{
			get
			{
				return _ShowDetailsDialogCommand ?? (_ShowDetailsDialogCommand = new RelayCommand(
					() => {
						foreach(var item in SelectedItems) {
							item.ShowDetailsDialog();
						}
					},
					() => {return true;}));
			}
		}


		public ICommand ImportMediaFromGoogleDriveCommand
		{

			get
			{
				return _ImportMediaFromGoogleDriveCommand ?? (_ImportMediaFromGoogleDriveCommand = new RelayCommand
				(() => _showGoogleDriveImportDialogFunction.Invoke(), () => true));
			}
		}

		private void RemoveUnusedItems()
		{
			// Without a gate the command does nothing, matching CanRemoveUnusedItems returning
			// false.
			if (_mediaBinGate == null)
			{
				return;
			}
			_mediaBinGate.RemoveUnusedMedia();
		}

		private void ShowMediaBinViewListView(bool showListView)
		{
			ShowListView = showListView;
		}

		public ICommand ShowMediaBinListViewCommand
		{
			get
			{
				// The bool command parameter picks the view: true for the list, false for
				// thumbnails.
				return _ShowMediaBinListViewCommand ?? (_ShowMediaBinListViewCommand = new RelayCommand<bool>(
					ShowMediaBinViewListView,
					_ => { return true; }));
			}
		}

		/// <summary>
		/// All six sort properties are cleared first, so exactly one column is sorted afterwards. A
		/// sort type missing from the switch leaves the bin unsorted. Recent is the only column set
		/// to descending. SortChanged fires after the properties are settled.
		/// </summary>
		private void ApplySort(MediaBinSortType sortType)
		{
			SortName = null;
			SortMediaType = null;
			SortDuration = null;
			SortSize = null;
			SortDimensions = null;
			SortRecent = null;
			switch (sortType)
			{
				case MediaBinSortType.Name:
					SortName = ListSortDirection.Ascending;
					break;
				case MediaBinSortType.Type:
					SortMediaType = ListSortDirection.Ascending;
					break;
				case MediaBinSortType.Duration:
					SortDuration = ListSortDirection.Ascending;
					break;
				case MediaBinSortType.Size:
					SortSize = ListSortDirection.Ascending;
					break;
				case MediaBinSortType.Dimensions:
					SortDimensions = ListSortDirection.Ascending;
					break;
				case MediaBinSortType.Recent:
					SortRecent = ListSortDirection.Descending;
					break;
			}
			SortChanged?.Invoke(this, EventArgs.Empty);
		}

		public ICommand SortViewCommand
		{
			get
			{
				return _SortViewCommand ?? (_SortViewCommand = new RelayCommand<MediaBinSortType>(
					ApplySort,
					unused => { return true; }));
			}
		}

		/// <summary>
		/// Selects all items in the MediaBin.
		/// </summary>
		private void SelectAllItems()
		{
			foreach (var item in Items)
			{
				// Items that are already selected are not assigned again.
				if (!item.IsSelected)
				{
					item.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Command binding to the select all items UI button
		/// </summary>
		public ICommand SelectAllItemsCommand
		{
			get
			{
				return _SelectAllItemsCommand ?? (_SelectAllItemsCommand = new RelayCommand(
					() => SelectAllItems(),
					() => { return true; }));
			}
		}

		/// <summary>
		/// Selects exactly the items the engine reports as unused on the timeline.
		/// </summary>
		public ICommand SelectUnusedItemsCommand
		{
			get
			{
				return _selectUnusedItemsCommand ?? (_selectUnusedItemsCommand = new RelayCommand(
					() => SelectUnusedItems(),
					() => { return CanRemoveUnusedItems; }));
			}
		}

		private void SelectUnusedItems()
		{
			// Paths are compared without regard to case. Every item is assigned, so items outside
			// the unused set are deselected.
			var unusedPaths = new HashSet<string>(_mediaBinGate.GetUnusedMedia(), StringComparer.OrdinalIgnoreCase);
			foreach (var item in Items)
			{
				item.IsSelected = unusedPaths.Contains(item.ItemPath);
			}
		}

		/// <summary>
		/// The timeline's find in media bin: selects exactly the items of the selected media's files
		/// (media without a file are skipped) and shows the media bin.
		/// </summary>
		private void SelectInMediaBinHandler(object sender, SelectInMediaBinEventArgs args)
		{
			// Empty or null timeline file names are dropped before matching, and paths are
			// compared without regard to case. The request to show the bin is marked as a direct
			// user change, unlike the bin's other tool switches.
			var paths = new HashSet<string>(args.filenames.Where(f => !string.IsNullOrEmpty(f)), StringComparer.OrdinalIgnoreCase);
			foreach (var item in Items)
			{
				item.IsSelected = paths.Contains(item.ItemPath);
			}
			_toolSwitcher.ShowToolMode(ToolMode.MediaBin, ToolModeChangeRequest.UserDirectlyChangingToolMode);
		}
		#endregion

		private void AddSelectedToLibrary()
		{
			// The same filter as CanAddSelectedItemsToLibrary: online items that are not
			// transfers.
			var paths = SelectedItems.Where(item => !item.IsTransfer &&
													item.IsOnline).Select(item => item.ItemPath);
			_createAssetFromFilesFunction.Invoke(paths.ToList());
		}

		public override void PreviewSelectedItem()
		{
			if (!CanPreviewSelectedItem)
			{
				return;
			}
			// The guard above guarantees one online non-transfer item, so this is not null.
			var selectedItem = SelectedItems.FirstOrDefault();
			_previewWindowManager.ShowPreviewWindow(selectedItem.ItemPath, selectedItem.ItemName, selectedItem.IsAudioOnly, true);
		}

		/// <summary>
		/// Column visibility is bit-packed: size 8, dimensions 16, duration 4, recent 32. For
		/// example, ColumnDisplayFlag 12 shows size and duration and hides dimensions and recent.
		/// </summary>
		private void LoadSettings()
		{
			ShowListView = Config.BinConfig.ShowListView;
			ListDisplaySize = (Config.BinConfig.ColumnDisplayFlag & 8) != 0;
			ListDisplayDimensions = (Config.BinConfig.ColumnDisplayFlag & 16) != 0;
			ListDisplayDuration = (Config.BinConfig.ColumnDisplayFlag & 4) != 0;
			ListDisplayRecent = (Config.BinConfig.ColumnDisplayFlag & 32) != 0;

			// Sort bits are name 1, type 2, duration 4, size 8, dimensions 16, recent 32. One
			// saved direction applies to every flagged column, read as 0 for Ascending and 1 for
			// Descending. So flag 1 with direction 1 gives SortName Descending.
			if ((Config.BinConfig.ColumnSortFlag & 1) != 0)
			{
				SortName = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
			if ((Config.BinConfig.ColumnSortFlag & 2) != 0)
			{
				SortMediaType = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
			if ((Config.BinConfig.ColumnSortFlag & 8) != 0)
			{
				SortSize = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
			if ((Config.BinConfig.ColumnSortFlag & 16) != 0)
			{
				SortDimensions = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
			if ((Config.BinConfig.ColumnSortFlag & 4) != 0)
			{
				SortDuration = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
			if ((Config.BinConfig.ColumnSortFlag & 32) != 0)
			{
				SortRecent = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
			}
		}
		
		/// <summary>
		/// Writes the same bit layout LoadSettings reads. Size and recent shown give
		/// ColumnDisplayFlag 8 | 32 = 40.
		/// </summary>
		private void SaveSettings()
		{
			Config.BinConfig.ShowListView = ShowListView;

			var displayFlags = 0;
			if (ListDisplaySize)
			{
				displayFlags |= 8;
			}
			if (ListDisplayDimensions)
			{
				displayFlags |= 16;
			}
			if (ListDisplayDuration)
			{
				displayFlags |= 4;
			}
			if (ListDisplayRecent)
			{
				displayFlags |= 32;
			}
			Config.BinConfig.ColumnDisplayFlag = displayFlags;

			//One of these will be none since we only allow one column sort at a time
			var sortFlags = 0;
			if (SortName != null)
			{
				sortFlags |= 1;
				// Each non-null sort writes the direction, so when several are set the last one
				// checked (recent) wins. When none is set, the flag becomes 0 and the saved
				// direction keeps its earlier value.
				Config.BinConfig.ColumnSortDescending = (int)SortName;
			}
			if (SortMediaType != null)
			{
				sortFlags |= 2;
				Config.BinConfig.ColumnSortDescending = (int)SortMediaType;
			}
			if (SortSize != null)
			{
				sortFlags |= 8;
				Config.BinConfig.ColumnSortDescending = (int)SortSize;
			}
			if (SortDimensions != null)
			{
				sortFlags |= 16;
				Config.BinConfig.ColumnSortDescending = (int)SortDimensions;
			}
			if (SortDuration != null)
			{
				sortFlags |= 4;
				Config.BinConfig.ColumnSortDescending = (int)SortDuration;
			}
			if (SortRecent != null)
			{
				sortFlags |= 32;
				Config.BinConfig.ColumnSortDescending = (int)SortRecent;
			}
			Config.BinConfig.ColumnSortFlag = sortFlags;

		}

		private void UpdateMediaBinProperties()
		{
			OnPropertyChanged("IsMediaBinEmpty");
		}

		/// <summary>
		/// Renaming and dropping onto an item are overridden to do nothing in this bin.
		/// </summary>
		public override void RequestRenameSelection(BinItemViewModel itemToRename, string newText)
		{
			return;
		}
		public override void DropSelectedOntoItem(BinItemViewModel item)
		{
			return;
		}

		public override List<string> GetSelectedItemFilePathsForDragAndDrop()
		{
			// The drag payload is the same transfer-free list of selected paths.
			return GetSelectedFilePathsExcludingTransfer();
		}

		public ICommand ReplaceMediaOnTimelineCommand
		{
			get
			{
				// Enabled only when exactly one bin item and exactly one timeline media item are
				// selected.
				return _replaceMediaOnTimelineCommand ?? (_replaceMediaOnTimelineCommand = new RelayCommand<ReplaceMediaOptions>(
					ReplaceMediaOnTimeline, _ => CanReplaceMediaOnTimeline));
			}
		}

		private void ReplaceMediaOnTimeline(ReplaceMediaOptions replaceMediaOption)
		{
			// Uses the first selected path. The CanExecute check means that is the only one.
			_mediaBinGate.ReplaceSelectedMediaOnTimeline(SelectedItems.First().ItemPath, replaceMediaOption);
		}

		private bool CanReplaceMediaOnTimeline
		{
			get { return SelectedItems.Count == 1 && _mediaProvider.SelectedMedia().Count == 1; }
		}

		public bool ShouldShowSingleReplaceMediaOption
		{
			get
			{
				// With the feature switch on and a selection present, this is true when any
				// selected item is a video with audio. ShouldShowMultipleReplaceMediaOptions is
				// its exact complement under those conditions, so exactly one of the two is true.
				// Both are false when the switch is off or nothing is selected.
				if (FeatureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.ReplaceMediaOnTimeline))
				{
					if (IsSomethingSelected)
					{
						return SelectedItems.FirstOrDefault(i => i.ItemType == BinItemTypes.Video && i.HasAudio) != null;
					}
				}
				return false;
			}
		}

		public bool ShouldShowMultipleReplaceMediaOptions
		{
			get
			{
				if (FeatureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.ReplaceMediaOnTimeline))
				{
					if (IsSomethingSelected)
					{
						// True when no selected item is a video with audio. For example, a
						// selection of images only shows the multiple options.
						return SelectedItems.FirstOrDefault(i => i.ItemType == BinItemTypes.Video && i.HasAudio) == null;
					}
				}
				return false;
			}
		}
	}
}
