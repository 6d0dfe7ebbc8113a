/*
 * Holds the display state of one media bin item for binding. The item type, transfer, AI, audio
 * and proxy-transcode flags are stored fields set from outside, and their setters raise change
 * notifications. Step-capture, proxy and recording answers are computed on each read, from the
 * path and the injected gates. A few setters also raise notifications for the properties derived
 * from them, so bound views refresh together. The commands and methods open Explorer, show a
 * details dialog or start a preview, all using ItemPath.
 */
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Proxy;
using NeverTranslateNS;
using System;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFCamtasia.ToolPanel;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel
{
    public class MediaSourceViewModel : BinItemViewModel
    {
        public IFrameGrabberManager FrameGrabberManager { get; }

        public const int ThumbnailMaxPreviewSize = 240;

        private readonly IProxySourceGate _proxySourceGate;
        private readonly IMediaBinGate _mediaBinGate;

        /// <summary>
        /// Each gate and the frame grabber manager is required, and a null one throws at
        /// construction, so the members below can call them without null checks.
        /// </summary>
        public MediaSourceViewModel(ISelectionState selectionState, IProxySourceGate proxySourceGate, IMediaBinGate mediaBinGate, IFrameGrabberManager frameGrabberManager)
            : base(selectionState)
        {
            Thumbnail = new BitmapImage();
            _proxySourceGate = proxySourceGate ?? throw new ArgumentNullException(nameof(proxySourceGate));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            FrameGrabberManager = frameGrabberManager ?? throw new ArgumentNullException(nameof(frameGrabberManager));
        }
#pragma warning disable CA1721 // Naming conflict mitigated
        public string ItemProperties { get; set; }
#pragma warning restore

        /// <summary>
        /// Asks the media bin gate on each read and caches nothing, so the answer follows the
        /// current ItemPath.
        /// </summary>
        public bool IsStepCapture => _mediaBinGate.IsSnagxMediaCollection(ItemPath);

        /// <summary>
        /// Non-step-capture items report 0, so the gate is queried for a step count only when it
        /// has already confirmed the item is a step capture.
        /// </summary>
        public int NumberOfSteps => IsStepCapture ? _mediaBinGate.GetStepCaptureStepQuantity(ItemPath) : 0;

        private bool _hasAudio;

        public bool HasAudio
        {
            get => _hasAudio;
            set => SetProperty(ref _hasAudio, value);
        }

        private bool _isTransfer;

        public bool IsTransfer
        {
            get => _isTransfer;
            set => SetProperty(ref _isTransfer, value);
        }

        private bool _isAIGenerated;

        public bool IsAIGenerated
        {
            get => _isAIGenerated;
            set => SetProperty(ref _isAIGenerated, value);
        }

        private bool _shouldShowAILabels;

        public bool ShouldShowAILabels
        {
            get => _shouldShowAILabels;
            set => SetProperty(ref _shouldShowAILabels, value);
        }

        private int _transferProgress; // 0 to 100

        public int TransferProgress
        {
            get => _transferProgress;
            set => SetProperty(ref _transferProgress, value);
        }

        private bool _isProgressIndeterminate;

        public bool IsProgressIndeterminate
        {
            get => _isProgressIndeterminate;
            set => SetProperty(ref _isProgressIndeterminate, value);
        }

        private int _transferID;

        /// <summary>
        /// This setter skips equal values but raises no change notification, so a bound view does
        /// not refresh when the ID changes.
        /// </summary>
        public int TransferID
        {
            set
            {
                if (_transferID == value)
                {
                    return;
                }
                _transferID = value;
            }

            get => _transferID;
        }

        private BinItemTransferType _transferType;

        public BinItemTransferType TransferType
        {
            set => SetProperty(ref _transferType, value);

            get => _transferType;
        }

        private DateTime? _addedDate;

        public DateTime? AddedDate
        {
            get => _addedDate;
            set => SetProperty(ref _addedDate, value);
        }

        /// <summary>
        /// An offline item is never audio-only. Online, an Audio item qualifies, and so does a
        /// Product item with no thumbnail: Product plus a null Thumbnail gives true, but Product
        /// with a thumbnail gives false.
        /// </summary>
        public bool IsAudioOnly => IsOnline && ((ItemType == DataTypes.BinItemTypes.Audio) ||
            ((ItemType == DataTypes.BinItemTypes.Product) && (Thumbnail == null)));

        public bool IsRecording
        {
            get
            {
                // The path is lowercased so the extension match ignores case: both "clip.TREC" and
                // "clip.trec" count as recordings when online.
                var file = ItemPath.ToLower();

#pragma warning disable CA1308
                return IsOnline && file.EndsWith(NeverTranslateClass.NeverTranslate(".trec"));
#pragma warning restore CA1308
            }

        }


#pragma warning disable CA1721
        public int AddedPosition { get; set; }
#pragma warning restore

        // Methods
        #region Methods
        public void OpenFileLocation()
        {
            try
            {
                // Explorer's /select switch opens the containing folder with the item highlighted,
                // and the path is quoted so that spaces in it survive.
                Process.Start(NeverTranslateClass.NeverTranslate("explorer.exe"), string.Format(
                    NeverTranslateClass.NeverTranslate("/select,\"{0}\""),
                    ItemPath));
            }
            catch (Exception)
            {
                /// NOTE: Explorer.exe would not properly launch on a remote desktop and gave an odd
                /// error code. This is the workaround to alert the user to what is wrong.
                ReusableDialog.ShowModal(new MessageBoxContent(Resources.IDS_Open_Explorer_Error,
                    DataTypes.MessageBoxContentImage.Error));
            }
        }

        public void ShowDetailsDialog()
        {
            // The dialog gets only the name and the ItemProperties text, so what it shows is
            // whatever was last assigned to ItemProperties.
            ReusableDialog.ShowModal(new MediaPropertiesDialog(new MediaPropertiesViewModel(ItemName, ItemProperties)));
        }

        public bool DisplayDimensions => ItemType == DataTypes.BinItemTypes.Image || ItemType == DataTypes.BinItemTypes.Video;

        public bool DisplayDuration => ItemType == DataTypes.BinItemTypes.Audio || ItemType == DataTypes.BinItemTypes.Video;

        private DataTypes.BinItemTypes _itemType;
        public DataTypes.BinItemTypes ItemType
        {
            get => _itemType;
            set
            {
                // DisplayDimensions and DisplayDuration are derived from ItemType, so they are
                // re-announced only when the type actually changes.
                if (SetProperty(ref _itemType, value))
                {
                    OnPropertyChanged(nameof(DisplayDimensions));
                    OnPropertyChanged(nameof(DisplayDuration));
                }
            }
        }

        private int _proxySourceTranscodeProgress;
        public int ProxySourceTranscodeProgress
        {
            get => _proxySourceTranscodeProgress;
            set
            {
                // Both queue flags below depend on this progress value, so a change re-announces
                // them.
                if (SetProperty(ref _proxySourceTranscodeProgress, value))
                {
                    OnPropertyChanged(nameof(IsInProxyTranscodingQueue));
                    OnPropertyChanged(nameof(IsProxySourceTranscoding));
                }
            }
        }

        private bool _isProxySourceTranscodeRequested;
        public bool IsProxySourceTranscodeRequested
        {
            get => _isProxySourceTranscodeRequested;
            set
            {
                if (SetProperty(ref _isProxySourceTranscodeRequested, value))
                {
                    OnPropertyChanged(nameof(IsInProxyTranscodingQueue));
                    OnPropertyChanged(nameof(IsProxySourceTranscoding));
                }
            }
        }

        /// <summary>
        /// These two split a requested transcode by progress: requested with progress 0 means it is
        /// queued, and requested with progress 35 means it is transcoding. When no transcode is
        /// requested, both are false.
        /// </summary>
        public bool IsProxySourceTranscoding => IsProxySourceTranscodeRequested && ProxySourceTranscodeProgress > 0;
        public bool IsInProxyTranscodingQueue => IsProxySourceTranscodeRequested && ProxySourceTranscodeProgress == 0;
        /// <summary>
        /// Going through the property setters, not the fields, lets both derived flags notify,
        /// leaving the item neither queued nor transcoding.
        /// </summary>
        public void ResetProxyTranscoding()
        {
            IsProxySourceTranscodeRequested = false;
            ProxySourceTranscodeProgress = 0;
        }

        /// <summary>
        /// HasProxy asks the gate on each read and has no backing field, so callers must invoke
        /// this after a proxy file appears or disappears for views to update.
        /// </summary>
        public void UpdateProxyStatus()
        {
            OnPropertyChanged(nameof(HasProxy));
        }

        public bool HasProxy
        {
            get
            {
                // A null or empty path short-circuits to false without querying the gate.
                if (string.IsNullOrEmpty(ItemPath))
                {
                    return false;
                }

                return _proxySourceGate.HasProxyFile(ItemPath);
            }
        }

        private ICommand _StartPreviewCommand; //  starts the item preview generation
        public ICommand StartPreviewCommand
        {
            get
            {
                // Created lazily on first access and then reused. The command is always
                // executable.
                return _StartPreviewCommand ?? (_StartPreviewCommand = new RelayCommand(StartPreview, () => true));
            }
        }

        void StartPreview()
        {
            // Passes the item path and the ThumbnailMaxPreviewSize bound to the frame grabber
            // service.
            FrameGrabberManager?.InitServiceWithFileName(ItemPath, 0, ThumbnailMaxPreviewSize);
        }

        #endregion

        private bool _isUsedOnTimeline;
        public bool IsUsedOnTimeline
        {
            get => _isUsedOnTimeline;
            set => SetProperty(ref _isUsedOnTimeline, value);
        }
    }
}
