using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using Prism.Events;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Events;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI.Audiate
{
    /// <summary>
    /// Handles updating and sending events relating to Audiate boundaries.
    /// </summary>
    public class AudiateBoundariesViewModel : IAudiateBoundariesViewModel
    {
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly List<IMediaViewModel> _audiateMediaList;
        private ObjectId _activeMixerId;

        /// <summary>
        /// The boundaries for Audiate areas.
        /// </summary>
        public ObservableCollection<AudiateBoundaryViewModel> AudiateBoundaryTimes { get; }

        /// <summary>
        /// Constructor for <see cref="AudiateBoundariesViewModel"/>
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="pixelsPerFrameProvider">The frames to pixel ratio.</param>
        public AudiateBoundariesViewModel(IEventAggregator eventAggregator, IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));

            _audiateMediaList = new List<IMediaViewModel>();
            AudiateBoundaryTimes = new ObservableCollection<AudiateBoundaryViewModel>();

            eventAggregator.GetEvent<AudiateMediaAddedEvent>().Subscribe(OnAudiateMediaAdded);
            eventAggregator.GetEvent<AudiateMediaRemovedEvent>().Subscribe(OnAudiateMediaRemoved);
            eventAggregator.GetEvent<AudiateMediaChangedEvent>().Subscribe(OnAudiateMediaChanged);
            eventAggregator.GetEvent<SelectedTimelineTabHasChangedEvent>().Subscribe(OnActiveMixerChanged);
        }

        /// <summary>
        /// Resets state and clears stored data
        /// </summary>
        public void ResetAll()
        {
            _audiateMediaList.Clear();
            AudiateBoundaryTimes.Clear();
        }

        private void UpdateBoundaries()
        {
            // The boundaries are rebuilt in full on every event, so add, remove, change and mixer
            // switch all go through this one pass.
            AudiateBoundaryTimes.Clear();

            // Starts at -1 so that a clip ending at frame 0 is still processed.
            var currentEndFrame = -1L;
            AudiateBoundaryViewModel? currentBoundary = null;

            // Only media on the active mixer count, sorted by start frame so each boundary can
            // grow forward. A clip that starts at or before the current boundary's end extends it;
            // any other clip opens a new one. Example: clips 0–100, 50–150 and 200–300 give
            // boundaries 0–150 and 200–300.
            foreach (var mediaVM in _audiateMediaList.FindAll(m => m.ParentMixerId == _activeMixerId).OrderBy(m => m.MediaTimeDetails.GlobalStartFrame))
            {
                var MediaTimeDetails = mediaVM.MediaTimeDetails;

                // A clip ending at or before the furthest end seen so far lies fully inside an
                // existing boundary, so it adds nothing. The -1 start value means the first clip
                // is never skipped this way.
                if (MediaTimeDetails.GlobalEndFrame <= currentEndFrame)
                {
                    continue;
                }

                // This means the media doesn't start at all, even slightly, before the boundary has finished, and so it will need to start a new boundary.
                // However, if the entirety of the media starts within the boundary, then it is already covered by the existing boundary, and doesn't.
                if (currentBoundary != null &&
                    MediaTimeDetails.GlobalStartFrame <= currentBoundary.EndFrame &&
                    MediaTimeDetails.GlobalEndFrame > currentBoundary.EndFrame)
                {
                    currentBoundary.EndFrame = MediaTimeDetails.GlobalEndFrame;
                }
                else
                {
                    currentBoundary = new AudiateBoundaryViewModel
                    {
                        StartFrame = MediaTimeDetails.GlobalStartFrame,
                        EndFrame = MediaTimeDetails.GlobalEndFrame,
                        PixelsPerFrameProvider = _pixelsPerFrameProvider
                    };

                    AudiateBoundaryTimes.Add(currentBoundary);
                }

                // Only reached when the clip ends past the previous end, so currentEndFrame only
                // ever grows.
                currentEndFrame = MediaTimeDetails.GlobalEndFrame;
            }
        }

        /// <summary>
        /// The list holds each media view model at most once, so a repeated add event leaves the
        /// boundaries unchanged.
        /// </summary>
        private void OnAudiateMediaAdded(AudiateMediaAddedEventArgs args)
        {
            // Skip if already added.
            if (_audiateMediaList.Contains(args.MediaViewModel))
            {
                return;
            }

            _audiateMediaList.Add(args.MediaViewModel);
            UpdateBoundaries();
        }

        private void OnAudiateMediaRemoved(AudiateMediaRemovedEventArgs args)
        {
            // Removing media that is not in the list leaves the list unchanged, and the boundaries
            // are still rebuilt.
            _audiateMediaList.Remove(args.MediaViewModel);
            UpdateBoundaries();
        }

        private void OnAudiateMediaChanged(AudiateMediaChangedEventArgs args)
        {
            UpdateBoundaries();
        }
        
        private void OnActiveMixerChanged(IMediaHost newMediaHost)
        {
            // Boundaries are filtered by this id, so switching tabs shows only the clips of the
            // new mixer.
            _activeMixerId = newMediaHost.MixerId;
            UpdateBoundaries();
        }
    }
}
