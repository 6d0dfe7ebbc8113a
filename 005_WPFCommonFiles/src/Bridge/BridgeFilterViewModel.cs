/*
 * View model for one filter tile, identified by its effect file path. On construction it
 * subscribes to the gate's filter thumbnail event and requests a load. The handler takes only the
 * thumbnail whose path matches, then unsubscribes. Running ApplyBridgeItemCommand applies the
 * filter through the gate and publishes a selection change carrying the Filters option and this
 * Id. Name is read from the editor's effect data each time it is accessed.
 */
using System;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Windows.Media.Imaging;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Bridge;
using InteropDependencies.Thumbnail;

namespace WPFCommonFiles.Bridge
{
    [System.Diagnostics.DebuggerDisplay("BridgeFilterViewModel Id: {Id}")]
    public class BridgeFilterViewModel : BindableBase, IBridgeItemViewModel
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly IEditorInterop _editorInterop;
        private readonly IEventAggregator _eventAggregator;
        private readonly string _filterFilePath;
        private bool _isEnabled = true;
        private bool _isSelected;

        private BitmapSource _thumbnail;

        public BridgeFilterViewModel(string filepath, IBridgeGate bridgeGate, IEditorInterop editorInterop, IEventAggregator eventAggregator)
        {
            _filterFilePath = filepath ?? throw new ArgumentNullException(nameof(filepath));
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // The file path doubles as Id, so selection events identify the filter by its path.
            Id = _filterFilePath;
            IsMultiSelectable = false;
            ApplyBridgeItemCommand = new DelegateCommand(ToggleFilterOnBridgeMedia);
            LoadFilterThumbnail();
        }

        private void LoadFilterThumbnail()
        {
            // Subscribing before the load request means a thumbnail raised during the request
            // itself is not missed.
            _bridgeGate.FilterThumbnailLoaded += OnFilterThumbnailLoaded;
            _bridgeGate.LoadFilterThumbnail(_filterFilePath);
        }

        private void OnFilterThumbnailLoaded(object sender, ThumbnailLoadedEventArgs e)
        {
            e.Thumbnail.Freeze(); //this is required to make it work since this is loaded from a background thread but rendering occurs in another thread. 

            // The event reports loads for any filter path, so the path is compared
            // case-insensitively and other filters' thumbnails are ignored, although they have
            // already been frozen above.
            if (string.Equals(e.FilePath, _filterFilePath, StringComparison.OrdinalIgnoreCase))
            {
                _bridgeGate.FilterThumbnailLoaded -= OnFilterThumbnailLoaded; //memory leak preventions
                Thumbnail = e.Thumbnail;
            }
        }

        private void ToggleFilterOnBridgeMedia()
        {
            _bridgeGate.ApplyFilter(_filterFilePath);
            _eventAggregator.GetEvent<BridgeSelectionChangedEvent>().Publish(new BridgeSelectionChangedEventArgs(BridgeToolOption.Filters, Id));
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsMultiSelectable { get; }

        public BitmapSource Thumbnail
        {
            get => _thumbnail;
            set => SetProperty(ref _thumbnail, value);
        }

        public DelegateCommand ApplyBridgeItemCommand { get; }

        public string Name
        {
            get
            {
                // Computed on each read and never raised through change notification, so bindings
                // only see the value read at bind time.
                string name = _editorInterop.GetEffectDataFromEffectFilePath(_filterFilePath).DisplayName;

                // For example, "Warm (Default)" becomes "Warm"; names without the suffix are
                // returned unchanged.
                if (name.EndsWith(" (Default)"))
                    name = name.Substring(0, name.Length - " (Default)".Length);

                return name;
            }
        }

        public string Id { get; }
    }
}
