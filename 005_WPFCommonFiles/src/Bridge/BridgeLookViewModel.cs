/*
 * Represents one Bridge look, identified by an id and a size, as a selectable item. Applying it
 * follows the same path as a layout: the gate's SetLook is called and a
 * BridgeSelectionChangedEvent is published. Unlike a layout, the thumbnail is not supplied up
 * front. GenerateThumbnailCommand fetches it asynchronously from the gate and stores it in the
 * settable Thumbnail property. A failure is logged rather than thrown.
 */
namespace WPFCommonFiles.Bridge
{
    using System;
    using InteropDependencies.Bridge;
    using Prism.Commands;
    using Prism.Events;
    using WPFCommonViewModel.ViewModel;
    using WPFElementsRes.Properties;
    using SharedManagedTypes.Logging;
    using System.Windows.Media.Imaging;
    using System.Threading.Tasks;
    using static NeverTranslateNS.NeverTranslateClass;

    [System.Diagnostics.DebuggerDisplay($"{nameof(BridgeLookViewModel)} Id: {{Id}}")]
    public class BridgeLookViewModel : ViewModelBase, IBridgeItemViewModel
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly IErrorLogger _errorLogger;
        private readonly IEventAggregator _eventAggregator;

        private bool _isSelected;
        private BitmapSource? _thumbnail;
        private bool _isEnabled = true;

        public BridgeLookViewModel(
            IBridgeGate bridgeGate,
            IErrorLogger errorLogger,
            IEventAggregator eventAggregator,
            string id,
            BridgeSize size)
        {
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // The id and size are stored without checks; only the three services are validated.
            Id = id;
            IsMultiSelectable = false;
            Size = size;
            AspectName = GetAspectName();
            // Both derived values depend on Size, which is assigned just before them.
            CategoryCollapsedHeight = BridgeExension.GetCategoryCollapseHeight(Size);
            ApplyBridgeItemCommand = new DelegateCommand(SetLook);
            GenerateThumbnailCommand = new DelegateCommand(GenerateThumbnail);
        }

        private void SetLook()
        {
            // Re-applying the look that is already selected is skipped.
            if (IsSelected)
            {
                return;
            }
            // The gate's return value is discarded and the event is published regardless.
            _ = _bridgeGate.SetLook(Id, Size);
            var args = new BridgeSelectionChangedEventArgs(BridgeToolOption.Look, Size, Id);
            _eventAggregator.GetEvent<BridgeSelectionChangedEvent>().Publish(args);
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

        public BitmapSource? Thumbnail
        {
            get => _thumbnail;
            set => SetProperty(ref _thumbnail, value);
        }

        public DelegateCommand GenerateThumbnailCommand { get; }

        /// <summary>
        /// async void bridges the parameterless DelegateCommand to async work.
        /// GenerateThumbnailAsync catches every exception raised inside its try, so none leaves
        /// this method.
        /// </summary>
        private async void GenerateThumbnail()
        {
            await GenerateThumbnailAsync();
        }

        private async Task GenerateThumbnailAsync()
        {
            try
            {
                // On failure the assignment never happens, so Thumbnail keeps its previous value,
                // which is null until a generation succeeds.
                Thumbnail = await _bridgeGate.GenerateLookThumbnailAsync(Id, Size);
            }
            catch (Exception ex)
            {
                // The Id is included in the message so the failing look can be identified in the
                // log.
                _errorLogger.LogError(NeverTranslate("An exception occurred while trying to generate a look thumbnail with id " + Id));
                _errorLogger.LogException(ex);
            }
        }

        public bool IsMultiSelectable { get; }

        public BridgeSize Size { get; }

        public string Id { get; }

        public DelegateCommand ApplyBridgeItemCommand { get; }

        public string AspectName { get; }

        /// <summary>
        /// Square, RecordingSize and Vertical have their own labels; every other size, including
        /// Horizontal, gets the horizontal label.
        /// </summary>
        private string GetAspectName()
        {
            return Size switch
            {
                BridgeSize.Square => Resources.IDS_Bridge_Size_Square,
                BridgeSize.RecordingSize => Resources.IDS_Bridge_Size_RecordingSize,
                BridgeSize.Vertical => Resources.IDS_Bridge_Size_Vertical,
                _ => Resources.IDS_Bridge_Size_Horizontal
            };
        }

        public int CategoryCollapsedHeight { get; }
    }
}
