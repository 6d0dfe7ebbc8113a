/*
 * Bindable state of one parameter marker, placed either on the timeline or on a media item.
 * Setters raise change notifications only when the value actually changes. Changing MediaId also
 * notifies IsTimelineParameter, which is derived from it. The view model listens for project
 * frame-rate changes through a weak event subscription and rescales both stored frames when the
 * rate changes.
 */
using InteropDependencies;
using Prism.Mvvm;
using System;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;

namespace WPFTimeline.Parameters
{
    public class ParameterViewModel : BindableBase
    {
        private ObjectId _mediaId;
        private ObjectId _parameterId;
        private bool _isBlocked;
        /// <summary>
        /// IsInVisibleRange and ShouldDrawParameter start true, so a new marker is drawn until
        /// TimelineParameterService.ShowParameter recomputes them.
        /// </summary>
        private bool _isInVisibleRange = true;
        private long _globalFrame;
        private string _text;
        private bool _isSelected;
        private bool _isDragging;
        private long _parametricFrame;
        private bool _isOnHiddenMedia;
        private bool _shouldDrawParameter = true;

        public ParameterViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider)
        {
            PixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException("pixelsPerFrameProvider");
            ProjectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException("projectRatesProvider");

            // With the weak subscription, the provider's event does not keep this view model
            // alive, so it can be garbage-collected without unsubscribing.
            WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(
                ProjectRatesProvider, "FrameRateChanged", OnFrameRateChanged);
        }

        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; private set; }

        public IProjectRatesProvider ProjectRatesProvider { get; private set; }

        public ObjectId MediaId
        {
            get => _mediaId;
            set
            {
                // SetProperty returns true only for a real change, so the dependent notification
                // fires only then.
                if (SetProperty(ref _mediaId, value))
                {
                    RaisePropertyChanged(nameof(IsTimelineParameter));
                }
            }
        }

        public ObjectId ParameterId { get => _parameterId; set => SetProperty(ref _parameterId, value); }

        public bool IsBlocked { get => _isBlocked; set => SetProperty(ref _isBlocked, value); }

        /// <summary>
        /// A MediaId of zero or less marks a parameter owned by the timeline rather than by a media
        /// item.
        /// </summary>
        public bool IsTimelineParameter => MediaId <= 0;

        public bool IsInVisibleRange { get => _isInVisibleRange; set => SetProperty(ref _isInVisibleRange, value); }

        /// <summary>
        /// Position on the whole timeline; this is the value snapping compares against.
        /// </summary>
        public long GlobalFrame { get => _globalFrame; set => SetProperty(ref _globalFrame, value); }

        public string Text { get => _text; set => SetProperty(ref _text, value); }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        public bool IsDragging { get => _isDragging; set => SetProperty(ref _isDragging, value); }

        /// <summary>
        /// Frame relative to the owning media's start; TimelineParameterService adds the media's
        /// GlobalStartFrame to it when checking visibility.
        /// </summary>
        public long ParametricFrame { get => _parametricFrame; set => SetProperty(ref _parametricFrame, value); }

        public bool IsOnHiddenMedia { get => _isOnHiddenMedia; set => SetProperty(ref _isOnHiddenMedia, value); }

        public bool ShouldDrawParameter { get => _shouldDrawParameter; set => SetProperty(ref _shouldDrawParameter, value);}

        private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            // Both frames go through the same conversion, so the marker keeps its place in time
            // after the project rate changes.
            GlobalFrame = e.ConvertOldFrameToNewFrame(GlobalFrame);
            ParametricFrame = e.ConvertOldFrameToNewFrame(ParametricFrame);
        }
    }
}
