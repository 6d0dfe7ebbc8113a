/*
 * Holds the timeline zoom scale in pixels per frame and converts between pixels, frames and time
 * units using that scale. The scale is clamped between a movable minimum and a fixed maximum of
 * 10. ForceSetPixelsPerFrame allows a value below the minimum and lowers the minimum to match. A
 * timeline reset restores the default scale, and a frame-rate change rescales it so that pixels
 * per second stays the same. Each accepted change raises property notifications and
 * PixelsPerFrameChanged, which MediaHostViewModel listens to.
 */
using System;
using Prism.Events;
using System.Windows.Threading;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using WPFSharedFiles.Services;
using static SharedManagedTypes.ValueRestorer;
using SharedManagedTypes;
using static SharedManagedTypes.TimeHelper;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public class PixelsPerFrameProvider : WPFCommonViewModel.ViewModel.ViewModelBase, IPixelsPerFrameProvider
    {
        public event EventHandler PixelsPerFrameChanged;

        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly ITimeline _timeline;
        private readonly IDispatcherService _dispatcherService;

        private bool _canPixelsPerFrameDropBelowMinimum;
        private bool _isZooming;
        /// <summary>
        /// Static, so every instance starts from and resets to the same 0.4.
        /// </summary>
        private static double _pixelsPerFrameDefault = 0.4;
        private double _pixelsPerFrame = _pixelsPerFrameDefault;
        private double _pixelsPerFrameMinimum = 0.05;

        public const double PixelsPerFrameMinimumMax = 0.05;

        public PixelsPerFrameProvider(IProjectRatesProvider projectRatesProvider, 
                                      ITimeline timeline,
                                      IDispatcherService dispatcherService)
        {
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));

            _projectRatesProvider.FrameRateChanged += ProjectRatesProvider_FrameRateChanged;

            _timeline.TimelineReset += Timeline_TimelineReset;
        }

        private void Timeline_TimelineReset(object sender, TimelineResetEventArgs e)
        {
            PixelsPerFrame = _pixelsPerFrameDefault;
        }

        private void ProjectRatesProvider_FrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            // Dividing by the new-to-old ratio keeps PixelsPerSecond unchanged. Going from 30 to
            // 60 fps gives a ratio of 2, so 0.4 becomes 0.2, and 0.4 × 30 = 0.2 × 60 = 12, before
            // any clamping.
            var ratio = (double)e.NewFrameRate / e.OldFrameRate;
            PixelsPerFrame /= ratio;
        }

        public double PixelsPerFrameMaximum { get; } = 10.0;

        public double PixelsPerFrame
        {
            get => _pixelsPerFrame;
            private set
            {
                // Requests within 1e-8 of the current raw value are dropped, so tiny
                // floating-point drift raises no notifications.
                bool IsAlmostTheSame(double newPixelsPerFrame) => Math.Abs(_pixelsPerFrame - newPixelsPerFrame) < 0.00000001;
                if (IsAlmostTheSame(value))
                    return;
                
                _pixelsPerFrame = CoercePixelsPerFrame(value);

                OnPropertyChanged(nameof(PixelsPerFrame));
                OnPropertyChanged(nameof(PixelsPerFrameWithIsZoomingUpdate));

                PixelsPerFrameChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Below the minimum, a forced set lowers the minimum to the requested value and keeps it;
        /// otherwise the minimum is returned. Above 10, 10 is returned. For example, forcing 0.02
        /// while the minimum is 0.05 makes both 0.02.
        /// </summary>
        private double CoercePixelsPerFrame(double newPixelsPerFrame)
        {
            if (newPixelsPerFrame < PixelsPerFrameMinimum)
            {
                if (_canPixelsPerFrameDropBelowMinimum)
                {
                    PixelsPerFrameMinimum = newPixelsPerFrame;

                    return newPixelsPerFrame;
                }

                return PixelsPerFrameMinimum;
            }

            if (newPixelsPerFrame > PixelsPerFrameMaximum)
            {
                return PixelsPerFrameMaximum;
            }

            return newPixelsPerFrame;
        }

        public double PixelsPerFrameMinimum
        {
            get => _pixelsPerFrameMinimum;
            private set
            {
                // A minimum above the current scale is ignored, so the minimum never exceeds
                // PixelsPerFrame. With a current scale of 0.3, a request for 0.5 is dropped.
                if (_pixelsPerFrameMinimum == value)
                    return;
                if (value > PixelsPerFrame)
                    return;
                 
                _pixelsPerFrameMinimum = value;
                OnPropertyChanged(nameof(PixelsPerFrameMinimum));
            }
        }

        /// <summary>
        /// With 0.4 pixels per frame at 30 fps, this gives 12 pixels per second.
        /// </summary>
        public double PixelsPerSecond => PixelsPerFrame * _projectRatesProvider.FrameRate;

        public void SetMinimumPixelsPerFrame(double minimumPixelsPerFrame)
        {
            // Minimum updates are ignored during a zoom, so the scale being set is not clamped by
            // a minimum recalculated partway through.
            if (IsZooming)
                return;
            PixelsPerFrameMinimum = minimumPixelsPerFrame;
        }

        public void ForceSetPixelsPerFrame(double pixelsPerFrame)
        {
            // The below-minimum allowance is switched on only inside the action passed to
            // ValueRestorer.CallAction together with a reference to the flag. Other writes to
            // PixelsPerFrame are clamped at the minimum.
            ValueRestorer.CallAction(ref _canPixelsPerFrameDropBelowMinimum, () =>
            {
                _canPixelsPerFrameDropBelowMinimum = true;
                PixelsPerFrame = pixelsPerFrame;
            });
        }

        public bool IsZooming
        {
            get => _isZooming;
            set => SetProperty(ref _isZooming, value);
        }

        public double PixelsPerFrameWithIsZoomingUpdate
        {
            get => PixelsPerFrame;
            set
            {
                IsZooming = true;

                ForceSetPixelsPerFrame(value);

                // An empty action is invoked at Loaded priority so that IsZooming is cleared only
                // after that call returns. On the WPF dispatcher, queued work of higher priority,
                // such as layout and render, runs first.
                _dispatcherService.Invoke(() => { }, DispatcherPriority.Loaded);

                IsZooming = false;
            }
        }

        public long PixelsToFrames(double pixels)
        {
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // neighbour. At 0.4 pixels per frame, 10 pixels gives 25 frames and 1 pixel (2.5)
            // gives 2.
            return Convert.ToInt64(pixels / PixelsPerFrame);
        }

        public double FramesToPixels(long frames)
        {
            return frames * PixelsPerFrame;
        }

        public long PixelsToTimeUnits(double pixels)
        {
           // Pixels are first rounded to a whole frame, so the time returned always falls on a
           // frame boundary.
           return TimeHelper.FrameToTimeUnits(PixelsToFrames(pixels), _projectRatesProvider.DurationPerFrame);
        }

        /// <summary>
        /// Time is reduced to whole frames before scaling, so times inside the same frame map to
        /// the same pixel.
        /// </summary>
        public double TimeUnitsToPixels(long time)
        {
            var framesFromTimeUnits = TimeHelper.TimeUnitsToFrame(time, _projectRatesProvider.DurationPerFrame);
            return FramesToPixels(framesFromTimeUnits);
        }
    }
}
