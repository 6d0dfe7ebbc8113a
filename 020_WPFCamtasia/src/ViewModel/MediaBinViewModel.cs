/*
 * Keeps the media bin's list of source items in step with the editor's bin gate and exposes it to
 * WPF views. The constructor subscribes to the gate's UpdateBinItems and BinThumbLoaded events.
 * UpdateBinItemHandler routes each update to AddMedia, AddTransfer, RemoveMedia,
 * TransferProgressUpdate or ClearMediaBin, which edit Items. A thumbnail that arrives before its
 * item is held in CachedThumbnails until AddMedia picks it up. User commands flow the other way,
 * turning the current selection into path lists that go to the gate, the tool manager or the
 * preview window manager. List-view layout and sort state are read from Config.BinConfig bit flags
 * at construction and written back only by CleanUp.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCamtasia.Interfaces;
using WPFCamtasia.Shared;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel;
using WPFCommonViewModel.Command;
using Application = System.Windows.Application;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
    public class MediaBinViewModel : BinViewModelBase<MediaSourceViewModel>
    {
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IPreviewWindowManager _previewWindowManager;
        /// <summary>
        /// Stamp given to each newly appended item as ItemAddedOrder. A transfer row reused by
        /// AddMedia keeps the stamp it got in AddTransfer, so a finished transfer keeps its arrival
        /// position.
        /// </summary>
        private int _itemAddCounter;
        /// <summary>
        /// Thumbnails keyed by full item path that were delivered before an item with that path was
        /// in Items. AddMedia moves an entry onto the new item and deletes it from here.
        /// </summary>
        private Dictionary<string, BitmapSource> _cachedThumbnails;
        private bool _showListView;
        /// <summary>
        /// The size column is shown by default until LoadSettings overwrites it from the saved
        /// display flags.
        /// </summary>
        private bool _listDisplaySize = true;
        private bool _listDisplayDimensions;
        private bool _listDisplayDuration;
        private bool _listDisplayRecent;
        /// <summary>
        /// A null direction means that column is not a sort key. ApplySort leaves exactly one of
        /// these six set for any SortTypes value its switch handles.
        /// </summary>
        private ListSortDirection? _sortName;
        private ListSortDirection? _sortMediaType;
        private ListSortDirection? _sortSize;
        private ListSortDirection? _sortDimensions;
        private ListSortDirection? _sortDuration;
        private ListSortDirection? _sortRecent;

        #region Constructor and Disposal

        /// <summary>
        /// The gate comes from the interop and may be null. In that case no gate events are hooked,
        /// CanRemoveUnusedItems is false and RemoveUnusedItems does nothing. LoadSettings runs
        /// last, so the setters it calls notify on a fully built object.
        /// </summary>
        public MediaBinViewModel(IEditorInterop editorInterop, IDragState dragState, IToolManager toolManager, IEditorConfig config, IMainWindowCommandProvider mainWindowCommandProvider, IEnabledState enabledState, IPreviewWindowManager previewWindowManager)
            : base(editorInterop, dragState, toolManager)
        {
            _mediaBinGate = editorInterop.GetMediaBinGate();
            _previewWindowManager = previewWindowManager;
            MainWindowCommandProvider = mainWindowCommandProvider;
            Config = config;
            EnabledState = enabledState;
            CachedThumbnails = new Dictionary<string, BitmapSource>();
            ThumbViewMultiSelectRectangleManager = new MultiSelectRectangleManagerBase();
            ListViewMultiSelectRectangleManager = new MultiSelectRectangleManagerBase();

            // Any change to Items refreshes IsMediaBinEmpty and, once startup is complete, brings
            // the media bin tool into view.
            Items.CollectionChanged += OnBinItemsChanged;
            if (_mediaBinGate != null)
            {
                _mediaBinGate.UpdateBinItems += UpdateBinItemHandler;
                _mediaBinGate.BinThumbLoaded += BinThumbLoadedHandler;
            }

            LoadSettings();
        }

        /// <summary>
        /// Detaches the gate event handlers. The finalizer calls the same Dispose(bool), so the
        /// unhook also happens if Dispose is never called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        ~MediaBinViewModel()
        {
            Dispose(false);
        }

        #endregion Constructor and Disposal

        public override void AddSelectedToTimeline()
        {
            // Transfer rows and items with blank paths are filtered out by
            // GetSelectedFilePathsExcludingTransfer before the list reaches the gate.
            _mediaBinGate.AddMediaToTimeline(GetSelectedFilePathsExcludingTransfer());
        }

        public override void ExtractSelectedCamrecContents()
        {
            // Every selected recording is passed, even though CanExtractSelectedCamrecs only
            // enables this for a single selection. The config's MRUImportPath is handed over with
            // the list.
            var filePaths = SelectedItems.Where(item => item.IsRecording).Select(item => item.ItemPath).ToList();
            _mediaBinGate.ExtractCamrecContents(filePaths, Config.GeneralConfig.MRUImportPath);
        }

        /// <summary>
        /// The Can* and selection properties are computed on each read and raise no notifications
        /// themselves. Call this whenever the selection, or an item's online or transfer state,
        /// changes so that bindings re-read them.
        /// </summary>
        public override void NotifySelectionChanged()
        {
            OnPropertyChanged(nameof(CanAddSelectedItemsToLibrary));
            OnPropertyChanged(nameof(CanAddSelectedItemsToTimeline));
            OnPropertyChanged(nameof(CanPreviewSelectedItem));
            OnPropertyChanged(nameof(CanRemoveUnusedItems));
            OnPropertyChanged(nameof(CanExtractSelectedCamrecs));
            OnPropertyChanged(nameof(CanOpenFileLocation));
            OnPropertyChanged(nameof(CanShowDetailsDialog));
            OnPropertyChanged(nameof(IsSomethingSelected));
            OnPropertyChanged(nameof(IsOnlyTransferSelected));
        }

        public override void RemoveSelectedItems()
        {
            // Every selected path goes to the gate, transfer rows included. Transfer rows are also
            // listed by TransferID, so the gate gets both lists.
            var filePaths = SelectedItems.Select(item => item.ItemPath).ToList();
            var transferIds = SelectedItems.Where(item => item.IsTransfer).Select(item => item.TransferID).ToList();
            _mediaBinGate.RemoveMediaFromBin(filePaths, transferIds);
        }

        public void UpdateSelectedMediaSources()
        {
            _mediaBinGate.UpdateMediaSources(GetSelectedFilePathsExcludingTransfer());
        }

        /// <summary>
        /// Copies the current view layout and sort state into Config.BinConfig. Changes made during
        /// the session are not written to the config object until this runs.
        /// </summary>
        public void CleanUp()
        {
            SaveSettings();
        }

        public IMainWindowCommandProvider MainWindowCommandProvider { get; private set; }
        public IEditorConfig Config { get; private set; }
        public IEnabledState EnabledState { get; private set; }

        /// <summary>
        /// Recomputed on each read. OnBinItemsChanged raises its change notification through
        /// UpdateMediaBinProperties.
        /// </summary>
        public bool IsMediaBinEmpty => !Items.Any();

        /// <summary>
        /// The setter raises no property change, so bindings are not told when the dictionary is
        /// replaced.
        /// </summary>
        public Dictionary<string, BitmapSource> CachedThumbnails
        {
            get { return _cachedThumbnails; }
            set
            {
                if (_cachedThumbnails == value) return;
                _cachedThumbnails = value;
            }
        }

        public bool ShowListView
        {
            get => _showListView;
            set => SetProperty(ref _showListView, value);
        }

        public bool ListDisplaySize
        {
            get => _listDisplaySize;
            set => SetProperty(ref _listDisplaySize, value);
        }

        public bool ListDisplayDimensions
        {
            get => _listDisplayDimensions;
            set => SetProperty(ref _listDisplayDimensions, value);
        }

        public bool ListDisplayDuration
        {
            get => _listDisplayDuration;
            set => SetProperty(ref _listDisplayDuration, value);
        }

        public bool ListDisplayRecent
        {
            get => _listDisplayRecent;
            set => SetProperty(ref _listDisplayRecent, value);
        }

        /// <summary>
        /// Raised at the end of ApplySort, and when a transfer row is turned into a finished item
        /// in place. That second case raises no collection change, so this event is how views learn
        /// to re-sort.
        /// </summary>
        public event EventHandler<EventArgs> SortChanged;

        public ListSortDirection? SortName
        {
            get => _sortName;
            set => SetProperty(ref _sortName, value);
        }

        public ListSortDirection? SortMediaType
        {
            get => _sortMediaType;
            set => SetProperty(ref _sortMediaType, value);
        }

        public ListSortDirection? SortSize
        {
            get => _sortSize;
            set => SetProperty(ref _sortSize, value);
        }

        public ListSortDirection? SortDimensions
        {
            get => _sortDimensions;
            set => SetProperty(ref _sortDimensions, value);
        }

        public ListSortDirection? SortDuration
        {
            get => _sortDuration;
            set => SetProperty(ref _sortDuration, value);
        }

        public ListSortDirection? SortRecent
        {
            get => _sortRecent;
            set => SetProperty(ref _sortRecent, value);
        }

        public MultiSelectRectangleManagerBase ThumbViewMultiSelectRectangleManager { get; private set; }
        public MultiSelectRectangleManagerBase ListViewMultiSelectRectangleManager { get; private set; }

        /// <summary>
        /// Computed on every read from SelectedItems. For example, selecting one online transfer
        /// row enables adding to the timeline but not adding to the library or previewing.
        /// </summary>
        public bool CanAddSelectedItemsToTimeline => SelectedItems.Any(item => item.IsOnline);
        public bool CanAddSelectedItemsToLibrary => SelectedItems.Any(item => item.IsOnline && !item.IsTransfer);
        public override bool CanPreviewSelectedItem => SelectedItems.Count == 1 && SelectedItems.First().IsOnline && !SelectedItems.First().IsTransfer;
        /// <summary>
        /// Asks the gate on each read, and is false when there is no gate.
        /// </summary>
        public bool CanRemoveUnusedItems => _mediaBinGate == null ? false : _mediaBinGate.CanRemoveUnusedMedia();
        public bool CanExtractSelectedCamrecs => SelectedItems.Count == 1 && SelectedItems.First().IsRecording;
        public bool CanOpenFileLocation => SelectedItems.Count == 1 && SelectedItems.First().IsOnline;
        public bool CanShowDetailsDialog => IsSingleItemSelected;
        public bool IsSomethingSelected => SelectedItems.Any();
        /// <summary>
        /// True only when the selection is non-empty and every selected item is a transfer row. An
        /// empty selection gives false.
        /// </summary>
        public bool IsOnlyTransferSelected => SelectedItems.Any() && !SelectedItems.Any(item=>!item.IsTransfer);

        #region IMediaBinGate Handlers

        private void OnBinItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The empty-state flag is refreshed even during startup. Only the tool switch waits
            // for _startupComplete.
            UpdateMediaBinProperties();
            if (!_startupComplete) return;
            _toolManager.ShowToolMode(ToolMode.MediaBinMode);
        }

        private void UpdateBinItemHandler(object sender, MediaBinItemEventArgs args)
        {
            switch (args.UpdateType)
            {
                case BinItemUpdateType.Add:
                    // Unlike a plain media add, a new transfer row switches to the media bin tool
                    // whatever the value of _startupComplete.
                    if (args.IsTransfer)
                    {
                        AddTransfer(args);
                        _toolManager.ShowToolMode(ToolMode.MediaBinMode);
                    }
                    else
                        AddMedia(args);
                    break;
                case BinItemUpdateType.Remove:
                    RemoveMedia(args);
                    break;
                case BinItemUpdateType.TransferProgressUpdate:
                    TransferProgressUpdate(args);
                    break;
                case BinItemUpdateType.Clear:
                    ClearMediaBin();
                    break;
                // These update types fall through to default and are ignored by this view model.
                case BinItemUpdateType.RemoveAllIfVideo:
                case BinItemUpdateType.RemoveAllIfAudio:
                case BinItemUpdateType.RemoveAllIfImage:
                default:
                    break;
            }
        }

        private void BinThumbLoadedHandler(object sender, BinThumbLoadedEventArgs args)
        {
            // A null thumbnail is dropped, so it never overwrites an item's image or enters the
            // cache.
            if (args.Source != null)
            {
                SaveMediaThumb(args);
            }
        }

        #endregion IMediaBinGate Handlers

        #region Bin Item Mangagement

        private void AddMedia(MediaBinItemEventArgs args)
        {
            MediaSourceViewModel itemToAdd = null;
            var replacingTransfer = false;
            // A pending transfer row with the same TransferID is reused as the same object. It
            // turns into the finished media item instead of being removed and re-added, so its
            // IsSelected state carries over.
            foreach (var item in Items)
            {
                if (item.TransferID == args.TransferID && item.IsTransfer)
                {
                    itemToAdd = item;
                    // Detaches the row from its transfer ID, so later TransferProgressUpdate calls
                    // for that ID no longer find it.
                    itemToAdd.TransferID = 0;
                    itemToAdd.TransferProgress = 0;
                    replacingTransfer = true;
                    break;
                }
            }
            if (itemToAdd == null)
                itemToAdd = new MediaSourceViewModel(this);

            itemToAdd.ItemPath = args.Path;
            itemToAdd.ItemType = (BinItemTypes)args.ItemType;
            itemToAdd.IsTransfer = args.IsTransfer;
            itemToAdd.IsOnline = args.IsOnline;
            itemToAdd.ItemOfflineStatus = (BinItemOfflineStatus)args.ItemOfflineStatus;
            itemToAdd.HasAudio = args.HasAudio;
            itemToAdd.ItemSize = args.FileSize;
            itemToAdd.ItemDuration = args.Duration;
            var itemDimensions = new Tuple<int, int>(args.Width, args.Height);
            itemToAdd.ItemDimensions = itemDimensions;
            // The display name is the text after the last backslash, for example
            // C:\clips\intro.mp4 gives intro.mp4. A path with no backslash is used whole.
            var pathComponents = args.Path.Split('\\');
            itemToAdd.ItemName = pathComponents[pathComponents.Length - 1];
            itemToAdd.StrSize = args.StrSize;
            itemToAdd.StrDimensions = args.StrDimensions;
            itemToAdd.StrDuration = args.StrDuration;
            itemToAdd.ItemProperties = args.Properties;
            // AddedDate is stamped with local time when the item arrives here and is not taken
            // from the event.
            itemToAdd.AddedDate = DateTime.Now;
            itemToAdd.FrameRate = args.FrameRate;
            // Takes a thumbnail that arrived before this item and removes it from the cache, so
            // each cached entry is used once.
            if (CachedThumbnails.ContainsKey(itemToAdd.ItemPath))
            {
                itemToAdd.Thumbnail = CachedThumbnails[itemToAdd.ItemPath];
                CachedThumbnails.Remove(itemToAdd.ItemPath);
            }
            // Only brand-new items get an order stamp and are appended. A reused row is already in
            // Items, so no CollectionChanged fires, and the selection flags and sort are refreshed
            // here by hand instead.
            if (!replacingTransfer)
            {
                itemToAdd.ItemAddedOrder = _itemAddCounter++;
                Items.Add(itemToAdd);
            }
            else
            {
                NotifySelectionChanged();
                if (SortChanged != null) SortChanged(this, EventArgs.Empty);
            }
        }

        private void AddTransfer(MediaBinItemEventArgs args)
        {
            // A transfer row starts at zero progress and holds only path, ID, online and progress
            // state. AddMedia fills in the media details when an Add for the same TransferID
            // arrives.
            var transferItem = new MediaSourceViewModel(this)
            {
                ItemPath = args.Path,
                IsTransfer = args.IsTransfer,
                TransferID = args.TransferID,
                TransferProgress = 0,
                IsOnline = args.IsOnline,
                IsProgressIndeterminate = args.IsProgressIndeterminate,
                ItemAddedOrder = _itemAddCounter++
            };
            var pathComponents = args.Path.Split('\\');
            transferItem.ItemName = pathComponents[pathComponents.Length - 1];
            Items.Add(transferItem);
        }

        private void RemoveMedia(MediaBinItemEventArgs args)
        {
            // Matches either by path or, for a transfer row, by TransferID. Only the first match
            // is removed.
            var itemToRemove = Items.FirstOrDefault((mediaVM) => mediaVM.ItemPath == args.Path || (mediaVM.IsTransfer && mediaVM.TransferID == args.TransferID));
            if (itemToRemove != null)
            {
                Items.Remove(itemToRemove);
                // Selection-dependent flags only need refreshing when the removed row was
                // selected.
                if (itemToRemove.IsSelected)
                {
                    NotifySelectionChanged();
                }
                // After any removal, the preview window close is queued on the UI dispatcher,
                // whichever item was being previewed. If there is no Application or dispatcher,
                // nothing is queued.
                Application.Current?.Dispatcher?.BeginInvoke((Action)(() => _previewWindowManager.ClosePreviewWindow()));
            }
        }

        private void TransferProgressUpdate(MediaBinItemEventArgs args)
        {
            // Updates only the first row whose TransferID matches. An unknown ID changes nothing.
            foreach (var item in Items)
            {
                if (item.TransferID == args.TransferID)
                {
                    item.TransferProgress = args.TransferProgress;
                    break;
                }
            }
        }

        public List<string> GetSelectedFilePathsExcludingTransfer()
        {
            // Leaves out transfer rows and null, empty or whitespace paths, and keeps the order of
            // SelectedItems. Timeline adds, media updates and drag-and-drop all use this list.
            return SelectedItems.Where(item => item.IsTransfer == false && !String.IsNullOrWhiteSpace(item.ItemPath)).Select(item => item.ItemPath).ToList();
        }

        private void ClearMediaBin()
        {
            // Clearing raises a reset CollectionChanged. Selection flags are refreshed too,
            // because every selected row is gone.
            Items.Clear();
            NotifySelectionChanged();
        }

        private void SaveMediaThumb(BinThumbLoadedEventArgs args)
        {
            // If no item has this path yet, the thumbnail waits in CachedThumbnails for AddMedia.
            // A later thumbnail for the same path replaces the cached one.
            var itemToThumb = Items.FirstOrDefault((item) => item.ItemPath == args.Path);
            if (itemToThumb != null)
                itemToThumb.Thumbnail = args.Source;
            else
                CachedThumbnails[args.Path] = args.Source;
        }

        #endregion Bin Item Mangagement

        #region UI Commands

        /// <summary>
        /// Each command is built on first read and cached in its backing field, so bindings get the
        /// same instance every time.
        /// </summary>
        private ICommand _AddSelectedItemsToTimelineCommand;
        public ICommand AddSelectedItemsToTimelineCommand
        {
            get
            {
                return _AddSelectedItemsToTimelineCommand ?? (_AddSelectedItemsToTimelineCommand = new RelayCommand(
                           () => AddSelectedToTimeline(),
                           () => true));
            }
        }

        private ICommand _AddSelectedItemsToLibraryCommand;
        public ICommand AddSelectedItemsToLibraryCommand
        {
            get
            {
                return _AddSelectedItemsToLibraryCommand ?? (_AddSelectedItemsToLibraryCommand = new RelayCommand(
                           () => AddSelectedToLibrary(),
                           () => true));
            }
        }

        private ICommand _PreviewSelectedItemCommand;
        public ICommand PreviewSelectedItemCommand
        {
            get
            {
                return _PreviewSelectedItemCommand ?? (_PreviewSelectedItemCommand = new RelayCommand(
                           () => this.PreviewSelectedItem(),
                           () => true));
            }
        }

        private ICommand _UpdateSelectedMediaCommand;
        public ICommand UpdateSelectedMediaCommand
        {
            get
            {
                return _UpdateSelectedMediaCommand ?? (_UpdateSelectedMediaCommand = new RelayCommand(
                           () => this.UpdateSelectedMediaSources(),
                           () => true));
            }
        }

        private ICommand _RemoveSelectedItemsCommand;
        public ICommand RemoveSelectedItemsCommand
        {
            get
            {
                return _RemoveSelectedItemsCommand ?? (_RemoveSelectedItemsCommand = new RelayCommand(
                           () => this.RemoveSelectedItems(),
                           () => true));
            }
        }

        private ICommand _RemoveUnusedItemsCommand;
        public ICommand RemoveUnusedItemsCommand
        {
            get
            {
                // This command's CanExecute defers to the gate instead of returning a constant.
                return _RemoveUnusedItemsCommand ?? (_RemoveUnusedItemsCommand = new RelayCommand(
                           () => this.RemoveUnusedItems(),
                           () => CanRemoveUnusedItems));
            }
        }

        private ICommand _ExtractSelectedCamrecsCommand;
        public ICommand ExtractSelectedCamrecsCommand
        {
            get
            {
                return _ExtractSelectedCamrecsCommand ?? (_ExtractSelectedCamrecsCommand = new RelayCommand(
                           () => this.ExtractSelectedCamrecContents(),
                           () => true));
            }
        }

        private ICommand _OpenFileLocationCommand;
        public ICommand OpenFileLocationCommand
        {
            get
            {
                return _OpenFileLocationCommand ?? (_OpenFileLocationCommand = new RelayCommand(
                           () => { foreach (var item in SelectedItems) { item.OpenFileLocation(); } },
                           () => true));
            }
        }

        private ICommand _ShowDetailsDialogCommand;
        public ICommand ShowDetailsDialogCommand
        {
            get
            {
                // Opens one details dialog per selected item. CanShowDetailsDialog is not
                // consulted here.
                return _ShowDetailsDialogCommand ?? (_ShowDetailsDialogCommand = new RelayCommand(
                           () => { foreach (var item in SelectedItems) { item.ShowDetailsDialog(); } },
                           () => true));
            }
        }

        private void ImportMediaFromGoogleDrive()
        {
            // The active tool is ended before the import dialog is shown.
            _toolManager.EndCurrentTool();
            _editorInterop.ShowGoogleDriveImportDialog();
        }

        private ICommand _ImportMediaFromGoogleDriveCommand;
        public ICommand ImportMediaFromGoogleDriveCommand
        {
            get
            {
                return _ImportMediaFromGoogleDriveCommand ?? (_ImportMediaFromGoogleDriveCommand = new RelayCommand(
                           () => ImportMediaFromGoogleDrive(),
                           () => true));
            }
        }

        private void RemoveUnusedItems()
        {
            if (_mediaBinGate == null)
                return;

            _mediaBinGate.RemoveUnusedMedia();
        }

        private void ShowMediaBinViewListView(bool showListView)
        {
            ShowListView = showListView;
        }

        private ICommand _ShowMediaBinListViewCommand;
        public ICommand ShowMediaBinListViewCommand
        {
            get
            {
                // The parameter is the requested mode: true for list view, false for thumbnails.
                return _ShowMediaBinListViewCommand ?? (_ShowMediaBinListViewCommand = new RelayCommand<bool>(
                    (showListView) => ShowMediaBinViewListView(showListView),
                    (_) => true));
            }
        }

        /// <summary>
        /// All six sort properties are reset first, so only the chosen column ends up as the sort
        /// key. Each setter raises its own change notification, and SortChanged then fires once at
        /// the end.
        /// </summary>
        private void ApplySort(SortTypes sortType)
        {
            SortName = null;
            SortMediaType = null;
            SortDuration = null;
            SortSize = null;
            SortDimensions = null;
            SortRecent = null;

            switch (sortType)
            {
                case SortTypes.SortByName:
                    SortName = ListSortDirection.Ascending;
                    break;
                case SortTypes.SortByMediaType:
                    SortMediaType = ListSortDirection.Ascending;
                    break;
                case SortTypes.SortByDuration:
                    SortDuration = ListSortDirection.Ascending;
                    break;
                case SortTypes.SortBySize:
                    SortSize = ListSortDirection.Ascending;
                    break;
                case SortTypes.SortByDimensions:
                    SortDimensions = ListSortDirection.Ascending;
                    break;
                case SortTypes.SortByRecent:
                    // Recent sorts descending so the newest items come first. Every other column
                    // starts ascending.
                    SortRecent = ListSortDirection.Descending;
                    break;
            }
            // A SortTypes value not handled by the switch leaves every column unsorted but still
            // raises SortChanged.
            if (SortChanged != null) SortChanged(this, EventArgs.Empty);
        }

        private ICommand _SortViewCommand;
        public ICommand SortViewCommand
        {
            get
            {
                return _SortViewCommand ?? (_SortViewCommand = new RelayCommand<SortTypes>(
                           (sortType) => ApplySort(sortType),
                           (unused) =>  true));
            }
        }

        private void SelectAllItems()
        {
            foreach (var item in Items)
            {
                // Only unselected items are set, so items that are already selected raise no
                // further change.
                if (item.IsSelected == false)
                    item.IsSelected = true;
            }
        }

        private ICommand _SelectAllItemsCommand;
        public ICommand SelectAllItemsCommand
        {
            get
            {
                return _SelectAllItemsCommand ?? (_SelectAllItemsCommand = new RelayCommand(
                           () => SelectAllItems(),
                           () => true));
            }
        }

        #endregion UI Commands

        private void AddSelectedToLibrary()
        {
            // Only online, non-transfer items are sent, which matches
            // CanAddSelectedItemsToLibrary.
            var filePaths = SelectedItems.Where(item => item.IsTransfer == false && item.IsOnline).Select(item => item.ItemPath);
            _toolManager.LibraryVM.CreateAssetFromFiles(filePaths.ToList());
        }

        public override void PreviewSelectedItem()
        {
            // The guard ensures exactly one online, non-transfer item is selected, so selectedItem
            // below is not null.
            if (!CanPreviewSelectedItem)
                return;

            var selectedItem = SelectedItems.FirstOrDefault();
            // The fourth argument is true only for video items.
            _previewWindowManager.ShowPreviewWindow(selectedItem.ItemPath, selectedItem.ItemName, selectedItem.FrameRate, selectedItem.ItemType == BinItemTypes.VideoType, true);
        }

        private void LoadSettings()
        {
            /*
                            ColumnSortFlag & 1   column 'Name'
                            ColumnSortFlag & 2   column 'Tyoe'
                            ColumnSortFlag & 4   column 'Duration'
                            ColumnSortFlag & 8   column 'File Size'
                            ColumnSortFlag & 16  column 'Dimensions'
                            ColumnSortFlag & 32  column 'Date Recently Used'


                            ColumnDisplayFlag & 1  not valid
                            ColumnDisplayFlag & 2  not valid
                            ColumnDisplayFlag & 4  column 'Duration'
                            ColumnDisplayFlag & 8  column 'File Size'
                            ColumnDisplayFlag & 16 column 'Dimensions'
                            ColumnDisplayFlag & 32 column 'Date Recently Used'
             */
            ShowListView = Config.BinConfig.ShowListView;
            // Display bits: 4 is duration, 8 is size, 16 is dimensions, 32 is recent. For example,
            // a saved value of 12 (8 | 4) shows size and duration and hides dimensions and recent.
            ListDisplaySize = (Config.BinConfig.ColumnDisplayFlag & 8) != 0;
            ListDisplayDimensions = (Config.BinConfig.ColumnDisplayFlag & 16) != 0;
            ListDisplayDuration = (Config.BinConfig.ColumnDisplayFlag & 4) != 0;
            ListDisplayRecent = (Config.BinConfig.ColumnDisplayFlag & 32) != 0;

            // Each set sort bit gets the one stored ColumnSortDescending value, cast to
            // ListSortDirection (0 ascending, 1 descending). Bit 1 is name, 2 is type, 4 is
            // duration, 8 is size, 16 is dimensions and 32 is recent, the same values SaveSettings
            // writes.
            if ((Config.BinConfig.ColumnSortFlag & 1) != 0)
                SortName = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
            if ((Config.BinConfig.ColumnSortFlag & 2) != 0)
                SortMediaType = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
            if ((Config.BinConfig.ColumnSortFlag & 8) != 0)
                SortSize = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
            if ((Config.BinConfig.ColumnSortFlag & 16) != 0)
                SortDimensions = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
            if ((Config.BinConfig.ColumnSortFlag & 4) != 0)
                SortDuration = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
            if ((Config.BinConfig.ColumnSortFlag & 32) != 0)
                SortRecent = (ListSortDirection)Config.BinConfig.ColumnSortDescending;
        }

        /// <summary>
        /// Writes back the same bit layout that LoadSettings reads.
        /// </summary>
        private void SaveSettings()
        {
            Config.BinConfig.ShowListView = ShowListView;

            // For example, with size and recent visible the display flag is 8 | 32 = 40.
            var flag = 0;
            if (ListDisplaySize) flag |= 8;
            if (ListDisplayDimensions) flag |= 16;
            if (ListDisplayDuration) flag |= 4;
            if (ListDisplayRecent) flag |= 32;
            Config.BinConfig.ColumnDisplayFlag = flag;

            // Each non-null sort column sets its bit and overwrites ColumnSortDescending. With
            // only SortRecent set to Descending, this saves flag 32 and direction 1.
            flag = 0;
            if (SortName != null)
            {
                flag |= 1;
                Config.BinConfig.ColumnSortDescending = (int)SortName;
            }
            if (SortMediaType != null)
            {
                flag |= 2;
                Config.BinConfig.ColumnSortDescending = (int)SortMediaType;
            }
            if (SortSize != null)
            {
                flag |= 8;
                Config.BinConfig.ColumnSortDescending = (int)SortSize;
            }
            if (SortDimensions != null)
            {
                flag |= 16;
                Config.BinConfig.ColumnSortDescending = (int)SortDimensions;
            }
            if (SortDuration != null)
            {
                flag |= 4;
                Config.BinConfig.ColumnSortDescending = (int)SortDuration;
            }
            if (SortRecent != null)
            {
                flag |= 32;
                Config.BinConfig.ColumnSortDescending = (int)SortRecent;
            }
            Config.BinConfig.ColumnSortFlag = flag;
        }

        #region Property Changed Handlers

        /// <summary>
        /// Called from OnBinItemsChanged on every collection change.
        /// </summary>
        private void UpdateMediaBinProperties()
        {
            OnPropertyChanged(nameof(IsMediaBinEmpty));
        }

        #endregion Property Changed Handlers

        #region Free Resources

        /// <summary>
        /// The disposing argument is not checked, so Dispose() and the finalizer both detach the
        /// same two gate handlers.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_mediaBinGate != null)
            {
                _mediaBinGate.UpdateBinItems -= UpdateBinItemHandler;
                _mediaBinGate.BinThumbLoaded -= BinThumbLoadedHandler;
            }
        }

        #endregion Free Resources

        /// <summary>
        /// This view model gives this override an empty body, so renaming has no effect.
        /// </summary>
        public override void RequestRenameSelection(BinItemViewModel itemToRename, string newText)
        {
        }

        public override void DropSelectedOntoItem(BinItemViewModel item)
        {
		    // no implementation needed
        }

        // Code to support dragging bin items.
        public override List<string> GetSelectedItemFilePathsForDragAndDrop()
        {
            // Drag data uses the same filter as timeline adds, so transfer rows and blank paths
            // are never dragged.
            return GetSelectedFilePathsExcludingTransfer();
        }
    }
}
