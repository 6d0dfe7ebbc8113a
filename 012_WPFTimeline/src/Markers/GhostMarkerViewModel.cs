/*
 * Tracks one preview marker position, kept as a global frame, and whether it should show for the
 * timeline, for a media item, or for either. Callers pass pixel offsets from the view, which are
 * converted to frames, shifted by the media's global start when relative to a media item, and
 * passed through the parameter service's snapping against the repository's markers before being
 * stored. Storing a frame re-announces the pixel offset and raises GhostMarkerGlobalFrameChanged.
 * When marker editing switches off, both visibility flags are cleared. A pixels-per-frame change
 * only re-announces the offset, because the offset is computed from the stored frame.
 */
using System;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using InteropDependencies;

namespace WPFTimeline.Markers
{
    public class GhostMarkerViewModel : ViewModelBase, IGhostMarker
    {
        private readonly IEditingStateSignaller _editingStateSignaller;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly ITimelineParameterService _timelineParameterService;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IMarkerRepository _markerRepository;

        private bool _shouldShowGhostTimelineMarker;
        private bool _shouldShowGhostMediaMarker;
        /// <summary>
        /// Kept in frames rather than pixels, so the position survives zoom changes and only the
        /// derived pixel offset moves.
        /// </summary>
        private long _ghostMarkerGlobalFrame;

        public GhostMarkerViewModel(
            IEditingStateSignaller editingStateSignaller,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            ITimelineParameterService timelineParameterService,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IMarkerRepository markerRepository)
        {
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _markerRepository = markerRepository ?? throw new ArgumentNullException(nameof(markerRepository));

            _editingStateSignaller.IsMarkerEditingChanged += _editingStateSignaller_IsMarkerEditingChanged;
            _pixelsPerFrameProvider.PixelsPerFrameChanged += PixelsPerFrameProviderPixelsPerFrameChanged;
        }

        /// <summary>
        /// Only the end of marker editing matters here: both ghost markers are hidden, and turning
        /// editing on leaves the flags as callers set them.
        /// </summary>
        private void _editingStateSignaller_IsMarkerEditingChanged(object? sender, EventArgs e)
        {
            if (_editingStateSignaller.IsMarkerEditing)
            {
                return;
            }

            ShouldShowGhostMediaMarker = false;
            ShouldShowGhostTimelineMarker = false;
        }

        /// <summary>
        /// There is no stored pixel value to update, since GhostMarkerGlobalHorizontalPixelOffset
        /// converts the frame on each read, so a notification is enough.
        /// </summary>
        private void PixelsPerFrameProviderPixelsPerFrameChanged(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(GhostMarkerGlobalHorizontalPixelOffset));
        }

        public bool ShouldShowGhostTimelineMarker
        {
            get => _shouldShowGhostTimelineMarker;
            set
            {
                // The combined ShouldShowGhostMarker is re-announced only when SetProperty reports
                // that this flag actually changed.
                if (SetProperty(ref _shouldShowGhostTimelineMarker, value))
                {
                    OnPropertyChanged(nameof(ShouldShowGhostMarker));
                }
            }
        }

        public bool ShouldShowGhostMediaMarker
        {
            get => _shouldShowGhostMediaMarker;
            set
            {
                if (SetProperty(ref _shouldShowGhostMediaMarker, value))
                {
                    OnPropertyChanged(nameof(ShouldShowGhostMarker));
                }
            }
        }

        /// <summary>
        /// True if either source wants the marker, for example timeline true and media false gives
        /// true; it becomes false only after both flags are cleared.
        /// </summary>
        public bool ShouldShowGhostMarker => ShouldShowGhostTimelineMarker || ShouldShowGhostMediaMarker;

        public long GhostMarkerGlobalFrame
        {
            get => _ghostMarkerGlobalFrame;
            set
            {
                // The offset is re-announced only for a new frame, but the event below fires on
                // every assignment, so subscribers also hear repeats of the same frame.
                if (SetProperty(ref _ghostMarkerGlobalFrame, value))
                {
                    OnPropertyChanged(nameof(GhostMarkerGlobalHorizontalPixelOffset));
                }

                GhostMarkerGlobalFrameChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler? GhostMarkerGlobalFrameChanged;

        public double GhostMarkerGlobalHorizontalPixelOffset => _pixelsPerFrameProvider.FramesToPixels(GhostMarkerGlobalFrame);

        /// <summary>
        /// The offset here is already global, so it converts straight to a frame, and snapping is
        /// scoped to the main timeline id only.
        /// </summary>
        public void SetGhostTimelineMarkerGlobalFrame(double globalPixelOffset)
        {
            long globalFrame = _pixelsPerFrameProvider.PixelsToFrames(globalPixelOffset);

            GhostMarkerGlobalFrame = _timelineParameterService.GetSnappedParameterFrame(globalFrame, _markerRepository.GetMarkersInContext(), new() { ObjectId.MainTimelineID });
        }

        /// <summary>
        /// The offset is relative to the media item, so the media's global start is added first;
        /// for example, a start of 100 and an offset converting to 25 frames give 125 before
        /// snapping, which is scoped to that media's id.
        /// </summary>
        public void SetGhostMediaMarkerGlobalFrame(double relativePixelOffset, IMediaViewModel mediaVM)
        {
            long relativeFrame = _pixelsPerFrameProvider.PixelsToFrames(relativePixelOffset);

            long globalMediaFrame = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaVM, false) + relativeFrame;

            GhostMarkerGlobalFrame = _timelineParameterService.GetSnappedParameterFrame(globalMediaFrame, _markerRepository.GetMarkersInContext(), new() { mediaVM.MediaId });
        }
    }
}
