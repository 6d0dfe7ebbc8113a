/*
 * View model for one media item in a media bin. It adds to the base bin item the values the view
 * binds to: audio, transfer progress, added date and position, and item type. Flags such as
 * IsAudioOnly, IsRecording, DisplayDimensions and DisplayDuration are worked out on each read from
 * the type, online state, thumbnail and path. It also opens the item's folder in Explorer and
 * shows a modal properties dialog built from the item's property text.
 */
using System;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using System.Windows.Media.Imaging;
using System.Windows;
using WPFCamtasia.Project;
using WPFCommonFiles.Controls;
using WPFCommonFiles.Extensions;
using NeverTranslateNS;

namespace WPFCamtasia.ToolPanel
{
    public class MediaSourceViewModel : BinItemViewModel
    {
        /// <summary>
        /// Throws ArgumentNullException when dragState is null, and selectionState goes to the base
        /// class. Thumbnail starts as an empty BitmapImage rather than null.
        /// </summary>
        public MediaSourceViewModel(ISelectionState selectionState, IDragState dragState) : base(selectionState)
        {
            DragState = dragState ?? throw new ArgumentNullException("dragState");

            Thumbnail = new BitmapImage();
        }

        public IDragState DragState { get; }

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

        private int _transferProgress;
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
        public int TransferID
        {
            get => _transferID;
            set
            {
                if (_transferID == value)
                    return;

                _transferID = value;
            }
        }

        private DateTime? _addedDate;
        public DateTime? AddedDate
        {
            get => _addedDate;
            set => SetProperty(ref _addedDate, value);
        }

        /// <summary>
        /// True for online audio items. Online video items count only when Thumbnail is null, and
        /// because the constructor sets an empty image, that happens only after Thumbnail is later
        /// set to null.
        /// </summary>
        public bool IsAudioOnly => IsOnline && (ItemType == BinItemTypes.Audio || (ItemType == BinItemTypes.Video && Thumbnail is null));

        public bool IsRecording
        {
            get
            {
                // Lower-casing makes the extension check case-insensitive, so a path ending in
                // .TREC also counts as a recording.
                var itemPath = ItemPath.ToLower();
                return IsOnline && itemPath.EndsWith(NeverTranslateClass.NeverTranslate(".trec"));
            }
        }

        public void OpenFileLocation()
        {
            try
            {
                // Explorer's /select switch opens the containing folder with the file highlighted,
                // and the path is quoted so that spaces survive. If the process fails to start, an
                // error message box is shown instead of an exception being thrown.
                System.Diagnostics.Process.Start(
                        NeverTranslateClass.NeverTranslate("explorer.exe"),
                        string.Format(NeverTranslateClass.NeverTranslate("/select,\"{0}\""), ItemPath)
                        );
            }
            catch (Exception)
            {
                ReusableDialog.ShowModal(
                        new MessageBoxContent(Resources.IDS_Open_Explorer_Error, MessageBoxImage.Error)
                        );
            }
        }

        public int AddedPosition { get; set; }

        public void ShowDetailsDialog()
        {
            //include the media properties for the dynamic item at the end
            var dialogViewModel = new MediaPropertiesViewModel(ItemName, ItemProperties + DynamicItemProperties);
            
            ReusableDialog.ShowModal(new MediaPropertiesDialog(dialogViewModel));
        } 

        /// <summary>
        /// Keyframe items show both dimensions and duration, images show only dimensions, and audio
        /// shows only duration.
        /// </summary>
        public bool DisplayDimensions => ItemType == BinItemTypes.Image || ItemType == BinItemTypes.Keyframe;
        public bool DisplayDuration => ItemType == BinItemTypes.Audio || ItemType == BinItemTypes.Keyframe;

        private BinItemTypes _itemType;
        public BinItemTypes ItemType
        {
            get => _itemType;
            set
            {
                // Both display flags are derived from ItemType, so their notifications are raised
                // only when SetProperty reports that the value actually changed.
                if (SetProperty(ref _itemType, value))
                {
                    OnPropertyChanged(nameof(DisplayDimensions));
                    OnPropertyChanged(nameof(DisplayDuration));
                }
            }
        }
    }
}
