/*
 * Keeps a media item's placement as start time, duration, stretch and parameter start in time
 * units, and exposes start and duration as frames computed from the project rates provider's
 * duration per frame. SetTimeInformation updates the whole range at once: it records which values
 * differ, assigns them through setters that raise property notifications, and fires
 * MediaRangeChanged only when something changed. A frame rate change from the provider re-notifies
 * the frame properties and fires MediaRangeChanged with every flag false, since only the frame
 * view of the same times moved.
 */
using Prism.Mvvm;
using System;
using System.Windows;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Media;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    public class TimeDetailsViewModel : BindableBase, ITimeDetails
    {
        private readonly IProjectRatesProvider _projectRatesProvider;

        private long _startTimeOnTrack;
        private long _parameterStartTime;
        private long _duration;
        private double _stretch;

        public TimeDetailsViewModel(IProjectRatesProvider projectRatesProvider)
        {
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            // Subscribes through WeakEventManager so the provider's event does not keep this view
            // model alive.
            WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(_projectRatesProvider.FrameRateChanged), _projectRatesProvider_FrameRateChanged);
        }

        private void _projectRatesProvider_FrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(StartFrameOnTrack));
            RaisePropertyChanged(nameof(DurationInFrames));

            // All flags are false because the stored time values are unchanged, which lets
            // listeners recognise a change caused only by the frame rate.
            MediaRangeChangedEventArgs eventArgs = new MediaRangeChangedEventArgs
            {
                StartTimeOnTrackChanged = false,
                DurationChanged = false,
                StretchChanged = false,
                ParameterStartTimeChanged = false
            };

            MediaRangeChanged?.Invoke(this, eventArgs);
        }

        public event EventHandler<MediaRangeChangedEventArgs> MediaRangeChanged;

        public long StartTimeOnTrack
        {
            get => _startTimeOnTrack;
            private set
            {
                // The frame value is derived, so it is re-notified only when the stored time
                // actually changes.
                if (SetProperty(ref _startTimeOnTrack, value, nameof(StartTimeOnTrack)))
                {
                    RaisePropertyChanged(nameof(StartFrameOnTrack));
                }
            }
        }

        /// <summary>
        /// Recomputed on each read, so no cached frame value can go stale after a rate change.
        /// </summary>
        public long StartFrameOnTrack => TimeHelper.TimeUnitsToFrame(StartTimeOnTrack, _projectRatesProvider.DurationPerFrame);

        public long ParameterStartTime
        {
            get => _parameterStartTime;
            // Setting this directly raises PropertyChanged but not MediaRangeChanged; only
            // SetTimeInformation raises that event.
            set => SetProperty(ref _parameterStartTime, value, nameof(ParameterStartTime));
        }

        public long Duration
        {
            get => _duration;
            private set
            {
                if (SetProperty(ref _duration, value, nameof(Duration)))
                {
                    RaisePropertyChanged(nameof(DurationInFrames));
                }
            }
        }

        public long DurationInFrames => TimeHelper.TimeUnitsToFrame(Duration, _projectRatesProvider.DurationPerFrame);

        public double Stretch
        {
            get => _stretch;
            private set
            {
                SetProperty(ref _stretch, value, nameof(Stretch));
            }
        }

        public void SetTimeInformation(long startTimeOnTrack, long duration, double stretch, long parameterStartTime)
        {
            // The flags must be computed before the assignments below, because afterwards each
            // comparison would see equal values and report no change.
            MediaRangeChangedEventArgs eventArgs = new MediaRangeChangedEventArgs
            {
                StartTimeOnTrackChanged = startTimeOnTrack != StartTimeOnTrack,
                DurationChanged = duration != Duration,
                StretchChanged = stretch != Stretch,
                ParameterStartTimeChanged = parameterStartTime != ParameterStartTime
            };

            StartTimeOnTrack = startTimeOnTrack;
            Duration = duration;
            Stretch = stretch;
            ParameterStartTime = parameterStartTime;
            

            // Raised only when at least one flag is set, so passing the same values again sends no
            // event.
            if (eventArgs.StartTimeOnTrackChanged || eventArgs.DurationChanged
                || eventArgs.StretchChanged || eventArgs.ParameterStartTimeChanged)
            {
                MediaRangeChanged?.Invoke(this, eventArgs);
            }
        }

    }
}
