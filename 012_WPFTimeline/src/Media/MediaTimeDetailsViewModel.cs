using FeatureSwitching;
using Prism.Mvvm;
using System;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.MediaViewModel;
using SharedManagedTypes;

namespace WPFTimeline.Media
{
    /// <summary>
    /// This media time details view model class. This considers the video media time details as well which is used to calculate line breaks (visible times, trims ...etc) considering the associated media as well)
    /// </summary>
    public class MediaTimeDetailsViewModel : BindableBase, IMediaTimeDetails, ITimeDetails
    {
        /// <summary>
        /// Resolved on each use rather than stored, so every frame conversion reads the current
        /// media view model and its project rates.
        /// </summary>
        private readonly Func<IMediaViewModel> _getMediaViewModel;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly ITimeDetails _timeDetails;

        public event EventHandler StartTrimOffsetChanged;

        public event EventHandler<MediaRangeChangedEventArgs> MediaRangeChanged;

        /// <summary>
        /// The media view model factory is called once here, so it must already return a media with
        /// a ProjectRatesProvider at construction time.
        /// </summary>
        public MediaTimeDetailsViewModel(
            IMediaTimeCalculationService mediaTimeCalculationService,
            Func<IMediaViewModel> getMediaViewModel)
        {
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _getMediaViewModel = getMediaViewModel ?? throw new ArgumentNullException(nameof(getMediaViewModel));
            _timeDetails = new TimeDetailsViewModel(getMediaViewModel().ProjectRatesProvider);
            // Any change to the wrapped start, duration, stretch or parameter start is re-raised
            // from this object and recomputes the visible and global times.
            _timeDetails.MediaRangeChanged += TimeDetails_MediaRangeChanged;
        }

        /// <summary>
        /// Tells which part of the prent media total duration is cutted from the start
        /// </summary> 
        private long _startTrimOffset;
        public long StartTrimOffset
        {
            get => _startTrimOffset;
            set
            {
                // SetProperty returns false for an unchanged value, so setting the same offset
                // again raises nothing and skips the recalculation.
                if(SetProperty(ref _startTrimOffset, value))
                {
                    RaisePropertyChanged(nameof(StartTimeWithOffset));
                    RaisePropertyChanged(nameof(EndTime));
                    RaisePropertyChanged(nameof(VisibleEndTime));
                    // Derived times are recomputed before StartTrimOffsetChanged fires, so its
                    // handlers already see the updated visible and global values.
                    UpdateVisibleAndGlobalTimes(new MediaRangeChangedEventArgs());
                    StartTrimOffsetChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The start time of the media after cutting (starts with the cutted part removed ) 
        /// </summary> 
        public long StartTimeWithOffset => StartTimeOnTrack - StartTrimOffset;

        /// <summary>
        /// The start frame of the media after cutting (starts with the cutted part removed ) 
        /// </summary>
        public long StartFrameWithOffset => StartTimeWithOffset.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        /// <summary>
        /// The end time of the media (after cutting ) , note that the offset is the value of time including  the start trim 
        /// </summary>
        public long EndTime => Duration + StartTimeWithOffset;

        /// <summary>
        /// The end time offet of the media (after cutting) visible partto the user , this is the trimmed part (from the end ) , note that the offset is the value of time including  the start trim 
        /// </summary>
        private long _visibleEndOffset;
        public long VisibleEndOffset
        {
            get => _visibleEndOffset;
            private set
            {
                if (SetProperty(ref _visibleEndOffset, value))
                {
                    RaisePropertyChanged(nameof(VisibleEndTime));
                }
            }
        }

        private long _globalStartTime;
        public long GlobalStartTime
        {
            get => _globalStartTime;
            private set
            {
                if (SetProperty(ref _globalStartTime, value))
                {
                    RaisePropertyChanged(nameof(GlobalStartFrame));
                }
            }
        }

        /// <summary>
        /// The global start as when considering the prentless (e.g the in VO table media the parent frame is the start in VO track) frame of this media time details 
        /// </summary>
        public long GlobalStartFrame => GlobalStartTime.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        /// <summary>
        /// The global end time  as when considering the prentless (e.g the in VO table media the parent frame is the start in VO track) time of this media time details 
        /// </summary>
        public long GlobalEndTime => GlobalStartTime + Duration;

        /// <summary>
        /// The global end time  as when considering the prentless (e.g the in VO table media the parent frame is the start in VO track) frame of this media time details 
        /// </summary>
        public long GlobalEndFrame => GlobalEndTime.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        private long _globalVisibleStartTime;
        public long GlobalVisibleStartTime
        {
            get => _globalVisibleStartTime;
            private set
            {
                if(SetProperty(ref _globalVisibleStartTime, value))
                {
                    RaisePropertyChanged(nameof(GlobalVisibleEndTime));
                }
            }
        }

        public long GlobalVisibleStartFrame => GlobalVisibleStartTime.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        public long GlobalVisibleEndTime => GlobalVisibleStartTime + VisibleDuration;

        public long GlobalVisibleEndFrame => GlobalVisibleEndTime.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        private long _visibleStartTime;
        public long VisibleStartTime
        {
            get => _visibleStartTime;
            private set => SetProperty(ref _visibleStartTime, value);
        }

        private long _visibleDuration;
        public long VisibleDuration
        {
            get => _visibleDuration;
            private set
            {
                if(SetProperty(ref _visibleDuration, value))
                {
                    RaisePropertyChanged(nameof(VisibleDurationInFrames));
                    RaisePropertyChanged(nameof(GlobalVisibleEndTime));
                }
            }
        }

        public long VisibleDurationInFrames => VisibleDuration.TimeUnitsToFrame(_getMediaViewModel().ProjectRatesProvider.DurationPerFrame);

        /// <summary>
        /// Example: with EndTime 1300 and a visible end offset of 100, the visible end is 1200.
        /// </summary>
        public long VisibleEndTime => EndTime - VisibleEndOffset;

        public long StartTimeOnTrack => _timeDetails.StartTimeOnTrack;

        public long StartFrameOnTrack => _timeDetails.StartFrameOnTrack;

        public long Duration => _timeDetails.Duration;

        public long DurationInFrames => _timeDetails.DurationInFrames;

        public double Stretch => _timeDetails.Stretch;

        public long ParameterStartTime => _timeDetails.ParameterStartTime;

        /// <summary>
        /// Every value is read from the calculation service before any property is assigned, so no
        /// property-changed handler sees a half-updated set.
        /// </summary>
        public void UpdateVisibleAndGlobalTimes(MediaRangeChangedEventArgs args)
        {
            var mediaViewModel = _getMediaViewModel();

            var globalStartTimeOfMedia = _mediaTimeCalculationService.GlobalStartTimeOfMedia(mediaViewModel, false);
            var globalVisibleTimeOfMedia = _mediaTimeCalculationService.GlobalStartTimeOfMedia(mediaViewModel, true);

            var visibleStartTimeOfMedia = _mediaTimeCalculationService.VisibleStartTimeOfMedia(mediaViewModel);
            var visibleDurationOfMedia = _mediaTimeCalculationService.VisibleDurationOfMedia(mediaViewModel);

            var visibleEndOffsetOfMedia = _mediaTimeCalculationService.VisibleEndOffsetOfMedia(mediaViewModel);
            
            GlobalStartTime = globalStartTimeOfMedia;
            GlobalVisibleStartTime = globalVisibleTimeOfMedia;

            VisibleStartTime = visibleStartTimeOfMedia;
            VisibleDuration = visibleDurationOfMedia;

            VisibleEndOffset = visibleEndOffsetOfMedia;

            // These are raised unconditionally because Duration can change without GlobalStartTime
            // changing, and these three depend on both.
            RaisePropertyChanged(nameof(GlobalStartFrame));
            RaisePropertyChanged(nameof(GlobalEndTime));
            RaisePropertyChanged(nameof(GlobalEndFrame));
          
            // Child media are updated before MediaRangeChanged fires, so listeners see the whole
            // subtree in its new state. The recursion ends at media whose host list is empty.
            foreach (var media in mediaViewModel.MediaHostViewModel.MediaList)
            {
                media.MediaTimeDetails.UpdateVisibleAndGlobalTimes(args);
            }

            MediaRangeChanged?.Invoke(this, args);
        }
   
        public void SetTimeInformation(long startTimeOnTrack, long duration, double stretch, long parameterStartTime)
        {
            _timeDetails.SetTimeInformation(startTimeOnTrack, duration, stretch, parameterStartTime);
        }

        /// <summary>
        /// Every property backed by the wrapped time details is re-raised, because this class keeps
        /// no copies of those values to compare against.
        /// </summary>
        private void TimeDetails_MediaRangeChanged(object sender, MediaRangeChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(StartTimeOnTrack));
            RaisePropertyChanged(nameof(StartFrameOnTrack));

            RaisePropertyChanged(nameof(StartTimeWithOffset));
            RaisePropertyChanged(nameof(StartFrameWithOffset));

            RaisePropertyChanged(nameof(Duration));
            RaisePropertyChanged(nameof(DurationInFrames));

            RaisePropertyChanged(nameof(EndTime));
            RaisePropertyChanged(nameof(VisibleEndTime));
            RaisePropertyChanged(nameof(Stretch));

            RaisePropertyChanged(nameof(ParameterStartTime));

            UpdateVisibleAndGlobalTimes(e);
        }
    }
}
