/*
 * Extends the bin item with media-specific state: audio and type flags, transfer progress, proxy
 * transcoding status and a preview command. Some values are queried live on every read through the
 * media bin gate, the proxy gate or the item path, so they have no backing field and are refreshed
 * only through explicit notifications such as UpdateProxyStatus. Type and proxy-transcode setters
 * also announce the derived flags that depend on them. The constructor rejects null dependencies.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Proxy;
using NeverTranslateNS;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using WPFCamtasia.ToolPanel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.ViewModel
{
    public class MediaSourceViewModel : BinItemViewModel
    {
        /// <summary>
        /// Passed to the frame grabber as the size argument when a preview starts.
        /// </summary>
        public const int ThumbnailMaxPreviewSize = 240;
        public IFrameGrabberManager FrameGrabberManager { get; }
        private readonly IProxySourceGate _proxySourceGate;
        private readonly IMediaBinGate _mediaBinGate;

        private bool _hasAudio;
        private bool _isTransfer;
        private int _transferProgress;
        private bool _isProgressIndeterminate;
        private int _transferID;
        private BinItemTransferType _transferType;
        private DateTime? _addedDate;
        private BinItemTypes _itemType;
        private int _proxySourceTranscodeProgress;
        private bool _isProxySourceTranscodeRequested;
        private ICommand _StartPreviewCommand = null;
        private bool _isUsedOnTimeline;

        public MediaSourceViewModel(ISelectionState selectionState,
                                    IProxySourceGate proxySourceGate,
                                    IMediaBinGate mediaBinGate,
                                    IFrameGrabberManager frameGrabberManager) : base(selectionState)
        {
            // Starts with an empty image rather than null, so IsAudioOnly's null-thumbnail test
            // stays false until something assigns null.
            Thumbnail = new BitmapImage();

            _proxySourceGate = proxySourceGate ?? throw new ArgumentNullException(nameof(proxySourceGate));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            FrameGrabberManager = frameGrabberManager ?? throw new ArgumentNullException(nameof(frameGrabberManager));
        }

        /// <summary>
        /// A plain auto-property with no change notification. ShowDetailsDialog reads it when
        /// building the dialog, so it must be set before that call.
        /// </summary>
        public string ItemProperties { get; set; }

        public bool IsStepCapture
	    {
            get
            {
                // Asks the gate on every read, with no caching and no notification when the answer
                // changes.
                return _mediaBinGate.IsSnagxMediaCollection(ItemPath);
            }
	    }

        public int NumberOfSteps
	    {
            get
            {
                // Returns 0 for anything that is not a step capture, so the gate is asked for a
                // step count only when the item is a collection.
                if (!IsStepCapture)
                {
                    return 0;
                }

                return _mediaBinGate.GetStepCaptureStepQuantity(ItemPath);
            }
	    }

        public bool HasAudio
        {
            get { return _hasAudio; }
            set
            {
                SetProperty(ref _hasAudio, value);
            }
        }

        public bool IsTransfer
        {
            get { return _isTransfer; }
            set
            {
                SetProperty(ref _isTransfer, value);
            }
        }

        public int TransferProgress
        {
            get { return _transferProgress; }
            set
            {
                SetProperty(ref _transferProgress, value);
            }
        }

        public bool IsProgressIndeterminate
		{
            get { return _isProgressIndeterminate; }
            set
            {
                 SetProperty(ref _isProgressIndeterminate, value);
            }
		}

        public int TransferID
        {
            get { return _transferID; }
            set
            {
                // Unlike the other setters, this stores the value without raising a change
                // notification, so bindings do not see new IDs.
                if (_transferID == value)
                {
                    return;
                }
                _transferID = value;
            }
        }

        public BinItemTransferType TransferType
        {
            get { return _transferType; }
            set
            {

                SetProperty(ref _transferType, value);

            }
        }

        public DateTime? AddedDate
        {
            get { return _addedDate; }
		    set
		    {

				SetProperty(ref _addedDate, value);
		    }
		}

        public bool IsAudioOnly
	    {
            get
            {
                // Online audio is audio-only, and so is an online Product whose Thumbnail is null.
                // An online Video gives false, and an offline Audio item gives false. No
                // notification is raised when these inputs change.
                return IsOnline && (ItemType == BinItemTypes.Audio || (ItemType == BinItemTypes.Product && Thumbnail == null));
            }
	    }

        public bool IsRecording
	    {
            get
            {
                // Lower-casing makes the extension test case-insensitive, so Clip.TREC counts; a
                // null ItemPath throws here.
                var lower = ItemPath.ToLower();
                return IsOnline && lower.EndsWith(NeverTranslateClass.NeverTranslate(".trec"));
            }
	    }

        public int AddedPosition { get; set; }

        public void OpenFileLocation()
        {
            try
            {
                // Explorer's /select switch opens the containing folder with the file highlighted;
                // the quotes keep paths with spaces together.
                System.Diagnostics.Process.Start(NeverTranslateClass.NeverTranslate("explorer.exe"), string.Format(NeverTranslateClass.NeverTranslate("/select,\"{0}\""), ItemPath));
            }
            catch (System.Exception)
            {
                // Any failure to start the process becomes an error dialog instead of propagating
                // to the caller.
                ReusableDialog.ShowModal(new MessageBoxContent(Resources.IDS_Open_Explorer_Error, MessageBoxContentImage.Error), false);
            }
        }

        public void ShowDetailsDialog()
        {
            // The dialog gets the name and the properties text as they are at this moment; later
            // changes are not reflected.
            WPFCamtasia.ToolPanel.MediaPropertiesDialog mediaDialog = new WPFCamtasia.ToolPanel.MediaPropertiesDialog(new MediaPropertiesViewModel(this.ItemName, this.ItemProperties));
            ReusableDialog.ShowModal(mediaDialog, false);
        }

        public bool DisplayDimensions
        {
            get
            {
                return ItemType == BinItemTypes.Image || ItemType == BinItemTypes.Video;
            }
        }

        public bool DisplayDuration
        {
            get
            {
                return ItemType == BinItemTypes.Audio || ItemType == BinItemTypes.Video;
            }
        }

        public BinItemTypes ItemType
        {
            get { return _itemType; }
            set
            {
                // The two display flags are derived from ItemType, so they are re-announced
                // whenever the type changes.
                if (SetProperty(ref _itemType, value))
            {
                OnPropertyChanged("DisplayDimensions");
                OnPropertyChanged("DisplayDuration");
            }
            }
        }

        public int ProxySourceTranscodeProgress
        {
            get { return _proxySourceTranscodeProgress; }
            set
            {
                // Both queue and transcoding flags depend on progress, so they are re-announced on
                // each change.
                if (SetProperty(ref _proxySourceTranscodeProgress, value))
                {
                    OnPropertyChanged("IsInProxyTranscodingQueue");
                    OnPropertyChanged("IsProxySourceTranscoding");
                }
            }
        }

        public bool IsProxySourceTranscodeRequested
        {
            get { return _isProxySourceTranscodeRequested; }
            set
            {
                if (SetProperty(ref _isProxySourceTranscodeRequested, value))
                {
                    OnPropertyChanged("IsInProxyTranscodingQueue");
                    OnPropertyChanged("IsProxySourceTranscoding");
                }
            }
        }

        public bool IsProxySourceTranscoding
        {
            get
            {
                // Requested with progress 35 gives true here; requested with progress 0 counts as
                // queued instead; not requested gives false for both.
                return IsProxySourceTranscodeRequested && ProxySourceTranscodeProgress > 0;
            }
        }

        public bool IsInProxyTranscodingQueue
        {
            get
            {
                return IsProxySourceTranscodeRequested && ProxySourceTranscodeProgress == 0;
            }
        }

        public void ResetProxyTranscoding()
        {
            // Each assignment raises its own notifications, so bindings see the intermediate state
            // between the two steps.
            IsProxySourceTranscodeRequested = false;
            ProxySourceTranscodeProgress = 0;
        }

        public void UpdateProxyStatus()
        {
            // HasProxy is computed from the gate and has no setter, so callers use this after a
            // proxy file appears or disappears.
            OnPropertyChanged("HasProxy");
        }

        public bool HasProxy
        {
            get
            {
                // An empty or null path counts as having no proxy, and the gate is not asked.
                if (string.IsNullOrEmpty(ItemPath))
                {
                    return false;
                }
                return _proxySourceGate.HasProxyFile(ItemPath);
            }
        }

        public ICommand StartPreviewCommand
        {
            get
            {
                // Created lazily once and reused; it can always execute.
                return _StartPreviewCommand ?? (_StartPreviewCommand = new RelayCommand(StartPreview, () => true));
            }
        }

        private void StartPreview()
        {
            // Sends the item's path, a 0.0 argument and ThumbnailMaxPreviewSize to the frame
            // grabber manager shared through the constructor.
            FrameGrabberManager.InitServiceWithFileName(ItemPath, 0.0, ThumbnailMaxPreviewSize);
        }

        public bool IsUsedOnTimeline
        {
            get { return _isUsedOnTimeline; }
            set { SetProperty(ref _isUsedOnTimeline, value); }
        }
    }
}
