/*
 * Converts a media item's frame-based visible trim into pixel offsets for the view. The
 * constructor subscribes to pixels-per-frame changes and to media range changes. Either event
 * raises PropertyChanged for both offset properties so that bindings read them again. The getters
 * compute fresh values from the current frame values and pixels-per-frame on every read. When
 * constrainToContainer is false, both offsets stay zero.
 */
using System;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.Media
{
    public class MediaPixelTimeViewModel : ViewModelBase, IMediaPixelTime
    {
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaTimeDetails _mediaTimeDetails;
        private readonly bool _constrainToContainer;

        public MediaPixelTimeViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, IMediaTimeDetails mediaTimeDetails, bool constrainToContainer)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaTimeDetails = mediaTimeDetails ?? throw new ArgumentNullException(nameof(mediaTimeDetails));

            _constrainToContainer = constrainToContainer;

            _pixelsPerFrameProvider.PixelsPerFrameChanged += PixelsPerFrameProvider_PixelsPerFrameChanged;
            _mediaTimeDetails.MediaRangeChanged += MediaTimeDetails_MediaRangeChanged;
        }

        private void UpdateOffsetProperties()
        {
            OnPropertyChanged(nameof(VisibleStartTimePixelOffset));
            OnPropertyChanged(nameof(VisibleEndPixelOffset));
        }

        /// <summary>
        /// Updates the offset properties when the media range of the <see cref="IMediaTimeDetails"/> changes.
        /// </summary>
        private void MediaTimeDetails_MediaRangeChanged(object sender, MediaRangeChangedEventArgs e)
        {
            UpdateOffsetProperties();
        }

        private void PixelsPerFrameProvider_PixelsPerFrameChanged(object sender, System.EventArgs e)
        {
            UpdateOffsetProperties();
        }

        public double VisibleStartTimePixelOffset
        {
            get
            {
                double result = 0;
                // Only a start before frame zero gives an offset. For example, a VisibleStartTime
                // of -10 at 2.5 pixels per frame gives 25 pixels, while a start of zero or later
                // gives 0.
                if (_constrainToContainer)
                {
                    result = _mediaTimeDetails.VisibleStartTime < 0 ? Math.Abs(_mediaTimeDetails.VisibleStartTime) * _pixelsPerFrameProvider.PixelsPerFrame : 0;
                }
                return result;
            }
        }

        public double VisibleEndPixelOffset
        {
            get
            {
                double result = 0;
                if (_constrainToContainer)
                {
                    // The sign of VisibleEndOffset is dropped, so -4 and 4 frames at 3 pixels per
                    // frame both give 12 pixels.
                    result = _mediaTimeDetails.VisibleEndOffset != 0 ? Math.Abs(_mediaTimeDetails.VisibleEndOffset) * _pixelsPerFrameProvider.PixelsPerFrame : 0;
                }
                return result;
            }
        }
    }
}
