/*
 * Backs one timeline transition, real or ghost, with bindable properties that raise change
 * notifications, including those of computed properties whose inputs change. The left and right
 * connected media ids tie it to neighbouring media. Setting one points that media's opposite
 * transition slot at this instance, and together the ids decide spanning, the global start and end
 * times and the parent media. Times are kept in time units and converted to frames through
 * ProjectRatesProvider, whose frame-rate changes re-raise the frame properties. Trim gestures go
 * to MediaManager, and transition drops go to the parent media.
 */
using System;
using System.Diagnostics;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Media;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Timeline;
using InteropDependencies.Transitions;
using SharedManagedTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions.Data;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using TransitionType = InteropDependencies.Transitions.TransitionType;
using IDragState = WPFCommonFiles.Drags.IDragState;

namespace WPFTimeline.Transitions
{
    public class TransitionViewModel : ViewModelBase, ITransitionViewModel, WPFTimeline.Media.ITransitionDropTarget
    {
        /// <summary>
        /// Zero means no media on that side. When both are nonzero, the transition spans the cut
        /// between two media.
        /// </summary>
        ObjectId _LeftConnectedMediaId  = 0;
        ObjectId _RightConnectedMediaId = 0;

        Transition _transition;
        bool       _IsSelected;

        TransitionType  _transitionType;
        TransitionStyle _transitionStyle;

        bool _isReversed;
        bool _isBypassed;
        bool _areAllSelectedTransitionsDisabled;

        bool _isTrimmingStart;
        bool _isTrimmingEnd;
        long _duration;
        long _startTime;
        long _startTrimOffset;
        string _displayName;
        double _transitionHeight;
        bool _isReplacingAnotherTransition;

        /// <summary>
        /// Visible by default; GhostTransitionManager creates ghosts with false until the timeline
        /// reports a legal spot.
        /// </summary>
        bool _showOnTimeline = true;

        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public IDragState DragState { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }
        public IMediaProvider MediaProvider { get; }
        public IMediaTimeCalculationService MediaTimeCalculationService { get; }
        public ISnaplineManager SnaplineManager { get; }
        public IMediaManager MediaManager { get; }

        public Transition Transition 
        { 
            get { return _transition; } 
            set { SetProperty(ref _transition, value); }
        }

        public MediaTypes MediaType => MediaTypes.TRANSITION;

        public StreamTag StreamTag => StreamTag.None;

        public IProjectRatesProvider ProjectRatesProvider { get; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // MediaManager recomputes its all-disabled state only when SetProperty reports a
                // change, because selection changes which transitions count.
                if (SetProperty(ref _IsSelected, value))
                {
                    MediaManager.UpdateAreAllSelectedTransitionsDisabled();
                }
            }
        }

        /// <summary>
        /// Only Generated, Plugin and Fixed transitions take hits, so ghosts never do, and none do
        /// while an animation drag is running.
        /// </summary>
        public bool EnableHitTest => DragState == null ? IsReal : IsReal && !DragState.IsAnimationDragging;

        public TransitionType TransitionType
        {
            get { return _transitionType; }
            set 
            { 
                // IsReal and EnableHitTest are derived from the type, so their bindings are
                // notified here.
                if (SetProperty(ref _transitionType, value))
                {
                    OnPropertyChanged(nameof(IsReal));
                    OnPropertyChanged(nameof(EnableHitTest));
                }
            }
        }

        public TransitionStyle TransitionStyle
        { 
            get { return _transitionStyle; } 
            set 
            { 
                if (SetProperty(ref _transitionStyle, value))
                {
                    OnPropertyChanged(nameof(IsStyleFullOverlap));
                    OnPropertyChanged(nameof(IsNotStyleFullOverlap));
                    OnPropertyChanged(nameof(IsSpanningAndNotStaticFrames));
                }
            }
        }

        public bool IsReversed 
        { 
            get { return _isReversed; }
            set { SetProperty(ref _isReversed, value); }
        }

        public bool IsBypassed 
        { 
            get { return _isBypassed; } 
            set 
            { 
                if (SetProperty(ref _isBypassed, value))
                {
                    // Bypassing feeds the same all-disabled state as selection, so it triggers the
                    // same recompute.
                    MediaManager.UpdateAreAllSelectedTransitionsDisabled();
                }
            } 
        }

        public bool AreAllSelectedTransitionsDisabled
        {
            get { return _areAllSelectedTransitionsDisabled; }
            set { SetProperty(ref _areAllSelectedTransitionsDisabled, value); }
        }

        public bool IsStyleFullOverlap => TransitionStyle == TransitionStyle.FullOverlap;

        public bool IsNotStyleFullOverlap => TransitionStyle != TransitionStyle.FullOverlap;

        public bool IsSpanning => LeftConnectedMediaId != 0 && RightConnectedMediaId != 0;

        /// <summary>
        /// Half of a spanning transition lies on each media, while a one-sided transition lies
        /// wholly on its media. GlobalStartTime and GlobalEndTime scale Duration by this factor.
        /// </summary>
        public double SpanningDurationFactor => IsSpanning ? 0.5 : 1.0;

        public bool IsSpanningAndNotStaticFrames => IsSpanning && TransitionStyle != TransitionStyle.StaticFrames;

        public bool IsTrimmingStart
        { 
            get { return _isTrimmingStart; }
            set { SetProperty(ref _isTrimmingStart, value); }
        }

        public bool IsTrimmingEnd
        { 
            get { return _isTrimmingEnd; }
            set { SetProperty(ref _isTrimmingEnd, value); }
        }

        public long Duration
        {
            get { return _duration; }
            private set 
            {  
                if (SetProperty(ref _duration, value))
                {
                    OnPropertyChanged(nameof(DurationInFrames));
                }
            }
        }

        /// <summary>
        /// Converted on each read, so it follows the current DurationPerFrame; OnFrameRateChanged
        /// re-raises it.
        /// </summary>
        public long DurationInFrames => TimeHelper.TimeUnitsToFrame(Duration, ProjectRatesProvider.DurationPerFrame);

        public long StartTime 
        { 
            get { return _startTime; }
            private set 
            { 
                if (SetProperty(ref _startTime, value))
                {
                    OnPropertyChanged(nameof(StartFrameWithOffset));
                }
            }
        }

        /// <summary>
        /// StartTrimOffset is subtracted in time units before conversion. Changes to StartTime,
        /// StartTrimOffset or the frame rate each re-raise it.
        /// </summary>
        public long StartFrameWithOffset => TimeHelper.TimeUnitsToFrame(StartTime - StartTrimOffset, ProjectRatesProvider.DurationPerFrame);

        public long StartTrimOffset
        {
            get { return _startTrimOffset; }
            set 
            {
                if (SetProperty(ref _startTrimOffset, value))
                {
                    OnPropertyChanged(nameof(StartFrameWithOffset));
                }
            }
        }

        /// <summary>
        /// Settable only within the assembly; ghosts get their negative ids through it.
        /// </summary>
        public ObjectId TransitionId { get; internal set; }

        /// <summary>
        /// The left media wins when present: its start plus its duration gives its end, minus the
        /// part of the transition lying on it. With the left media at 1000, 500 long, and Duration
        /// 200, a spanning transition starts at 1400 and a left-only one at 1300. The cast
        /// truncates, so Duration 201 spanning subtracts 100. A right-only transition starts with
        /// its media, and an unconnected one returns 0.
        /// </summary>
        public long GlobalStartTime
        {
            get
            {
                IMediaViewModel mediaVm = MediaProvider.MediaFromId(LeftConnectedMediaId);
                if (mediaVm != null)
                {
                    // When the transition is spanning, the media start time is right at the middle of the transition duration.
                    return MediaTimeCalculationService.GlobalStartTimeOfMedia(mediaVm, false) + mediaVm.MediaTimeDetails.Duration - (long)(Duration * SpanningDurationFactor);
                }

                mediaVm = MediaProvider.MediaFromId(RightConnectedMediaId);
                if (mediaVm != null)
                {
                    return MediaTimeCalculationService.GlobalStartTimeOfMedia(mediaVm, false);
                }

                return 0;
            }
        }

        /// <summary>
        /// Mirrors GlobalStartTime with the right media first. With the right media at 1500 and
        /// Duration 200, a spanning transition ends at 1600, so with the earlier example it covers
        /// 1400 to 1600. A left-only transition ends where its media ends, and an unconnected one
        /// returns 0.
        /// </summary>
        public long GlobalEndTime
        {
            get
            {
                IMediaViewModel mediaVm = MediaProvider.MediaFromId(RightConnectedMediaId);
                if (mediaVm != null)
                {
                    // When the transition is spanning, the media start time is right at the middle of the transition duration.
                    return MediaTimeCalculationService.GlobalStartTimeOfMedia(mediaVm, false) + (long)(Duration * SpanningDurationFactor);
                }

                mediaVm = MediaProvider.MediaFromId(LeftConnectedMediaId);
                if (mediaVm != null)
                {
                    return MediaTimeCalculationService.GlobalStartTimeOfMedia(mediaVm, false) + mediaVm.MediaTimeDetails.Duration;
                }

                return 0;
            }
        }

        public virtual string DisplayName { 
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }

        public double TransitionHeight
        {
            get { return _transitionHeight; }
            set { SetProperty(ref _transitionHeight, value); }
        }

        public double TotalHeight => TransitionHeight;

        public ObjectId LeftConnectedMediaId
        {
            get { return _LeftConnectedMediaId; }
            set
            {
                // Equal values return early, with no notification and no media update.
                if (_LeftConnectedMediaId == value)
                {
                    return;
                }

                _LeftConnectedMediaId = value;

                // This transition sits on the right edge of its left media, so that media's
                // RightTransition is pointed here. Setting 0 or an unknown id only stores the
                // value, and the previously connected media keeps its slot.
                if (value != 0)
                {
                    IMediaViewModel mediaVm = MediaProvider.MediaFromId(value);
                    if (mediaVm != null)
                    {
                        mediaVm.RightTransition = this;
                    } 
                }

                // IsSpanning and the properties built on it depend on both ids, so each id setter
                // notifies all three.
                OnPropertyChanged(nameof(IsSpanning));
                OnPropertyChanged(nameof(IsSpanningAndNotStaticFrames));
                OnPropertyChanged(nameof(SpanningDurationFactor));
            }
        }

        public ObjectId RightConnectedMediaId
        {
            get { return _RightConnectedMediaId; }
            set
            {
                if (_RightConnectedMediaId == value)
                {
                    return;
                }

                _RightConnectedMediaId = value;

                // Mirror of the left side: the right media gets this transition as its
                // LeftTransition.
                if (value != 0)
                {
                    IMediaViewModel mediaVm = MediaProvider.MediaFromId(value);
                    if (mediaVm != null)
                    {
                        mediaVm.LeftTransition = this;
                    }
                }

                OnPropertyChanged(nameof(IsSpanning));
                OnPropertyChanged(nameof(IsSpanningAndNotStaticFrames));
                OnPropertyChanged(nameof(SpanningDurationFactor));
            }
        }

        public bool IsReal => TransitionType == TransitionType.Generated || TransitionType == TransitionType.Plugin || TransitionType == TransitionType.Fixed;

        public bool IsReplacingAnotherTransition
        {
            get { return _isReplacingAnotherTransition; }
            set { SetProperty(ref _isReplacingAnotherTransition, value); }
        }

        public bool ShowOnTimeline
        {
            get { return _showOnTimeline; }
            set { SetProperty(ref _showOnTimeline, value); }
        }

        public TransitionViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider,
                                   IDragState dragState,
                                   ITimelineCommandProvider timelineCommandProvider,
                                   IMediaProvider mediaProvider,
                                   IMediaTimeCalculationService mediaTimeCalculationService,
                                   ISnaplineManager snaplineManager,
                                   IMediaManager mediaManager,
                                   IProjectRatesProvider projectRatesProvider)
        {
            PixelsPerFrameProvider       = pixelsPerFrameProvider       ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            DragState                    = dragState                    ?? throw new ArgumentNullException(nameof(dragState));
            TimelineCommandProvider      = timelineCommandProvider      ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
            MediaProvider                = mediaProvider                ?? throw new ArgumentNullException(nameof(mediaProvider));
            MediaTimeCalculationService  = mediaTimeCalculationService  ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            SnaplineManager              = snaplineManager              ?? throw new ArgumentNullException(nameof(snaplineManager));
            MediaManager                 = mediaManager                 ?? throw new ArgumentNullException(nameof(mediaManager));
            ProjectRatesProvider         = projectRatesProvider         ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            // WeakEventManager holds the handler weakly, so the subscription does not keep this
            // view model alive through ProjectRatesProvider.
            WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(ProjectRatesProvider, nameof(IProjectRatesProvider.FrameRateChanged), OnFrameRateChanged);

            // Every new transition starts as FullOverlap.
            TransitionStyle = TransitionStyle.FullOverlap;
        }

        /// <summary>
        /// Both frame values are computed from DurationPerFrame, so a rate change makes bindings
        /// read them again.
        /// </summary>
        void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            OnPropertyChanged(nameof(DurationInFrames));
            OnPropertyChanged(nameof(StartFrameWithOffset));
        }

        /// <summary>
        /// The manager is told first. Only left and right drags set a trimming flag; other
        /// positions are just forwarded. EndTrim clears the same flag.
        /// </summary>
        public void StartTrim(DragPosition dragPosition)
        {
            MediaManager.StartMediaTrim(TransitionId, dragPosition);

            switch (dragPosition)
            {
                case DragPosition.DragPositionLeft:
                    IsTrimmingStart = true;
                    break;
                case DragPosition.DragPositionRight:
                    IsTrimmingEnd = true;
                    break;
            }
        }

        /// <summary>
        /// Only forwards the offset; no property of this view model changes here.
        /// </summary>
        public void Trim(long timeOffset, DragPosition dragPosition)
        {
            MediaManager.MediaTrim(TransitionId, timeOffset, dragPosition);
        }

        public void EndTrim(DragPosition dragPosition)
        {
            MediaManager.EndMediaTrim(TransitionId, dragPosition);

            switch (dragPosition)
            {
                case DragPosition.DragPositionLeft:
                    IsTrimmingStart = false;
                    break;
                case DragPosition.DragPositionRight:
                    IsTrimmingEnd = false;
                    break;
            }
        }

        /// <summary>
        /// The only way to change StartTime and Duration, whose setters are private. Each setter
        /// notifies its frame property.
        /// </summary>
        public void SetStartTimeAndDuration(long startTime, long duration)
        {
            StartTime = startTime;
            Duration  = duration;
        }

        /// <summary>
        /// Track of the parent media. Without one, it asserts in debug builds and returns -1.
        /// </summary>
        public ObjectId TrackId()
        {
            IMediaViewModel parentMediaVm = GetParentMedia();
            if (parentMediaVm != null)
            {
                return parentMediaVm.TrackId;
            }
        
            Debug.Assert(false, @"Transition has no parent media (media was not found) :" + DisplayName);
            return -1;
        }

        /// <summary>
        /// A transition dropped on this one goes to its parent media, as one dropped on that media.
        /// </summary>
        public IMediaViewModel TransitionParent => GetParentMedia();

        /// <summary>
        /// Always true; when no parent media acts as a drop target, AddTransition below does
        /// nothing.
        /// </summary>
        public bool CanAcceptTransitionDrop() => true;

        /// <summary>
        /// The null-conditional call drops the transition silently when the parent is missing or is
        /// not a drop target.
        /// </summary>
        public void AddTransition(string transition, TransitionPosition transitionPosition) =>
            (TransitionParent as WPFTimeline.Media.ITransitionDropTarget)?.AddTransition(transition, transitionPosition);

        /// <summary>
        /// Prefers the left media, so a spanning transition belongs to the media before the cut and
        /// a one-sided one to its only media. With both ids 0, the lookup is made with 0.
        /// </summary>
        IMediaViewModel GetParentMedia()
        {
            ObjectId parentMediaId = LeftConnectedMediaId != 0 ? LeftConnectedMediaId : RightConnectedMediaId;

            return MediaProvider.MediaFromId(parentMediaId);        
        }
    }
}
