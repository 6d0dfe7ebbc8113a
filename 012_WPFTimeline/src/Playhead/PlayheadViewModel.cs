/*
 * Mirrors the timeline's playhead position, play state and selected range as frame-based bindable
 * properties, and writes changes made through those properties back to the timeline as time units
 * converted with the project's DurationPerFrame. Timeline events come in through handlers that set
 * the same properties, so each setter pushes to the timeline only when SetProperty reports a
 * change. A frame rate change rescales the selection and playhead frames. A timeline tab change
 * pauses playback and clamps the playhead into the new media host's frame range. The navigation
 * methods and Can* queries forward straight to ITimeline.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using Prism.Events;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Services;
using WPFTimeline.Events;
using WPFTimeline.Interfaces;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFTimeline.Playhead;

public class PlayheadViewModel : ViewModelBase, IPlayheadViewModel
{
    private readonly ITimeline _timeline;
    private readonly IToolSwitcher _toolSwitcher;
    private readonly IDispatcherService _dispatcherService;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly IEditorInterop _editorInterop;

    /// <summary>
    /// Stays null until the first SelectedTimelineTabHasChangedEvent arrives, and while it is null
    /// GetClampedFrame returns frames unchanged.
    /// </summary>
    private IMediaHost? _activeMediaHost;

    private long _currentFrame;
    private bool _isCollapsedPlayhead;
    private long _selectionStartFrame;
    private long _selectionEndFrame;
    private bool _isPlaying;
    private double _rightmostPositionPixelOffset;

    public event EventHandler<EventArgs>? PlayheadSelectionChanged;
    public event EventHandler<EventArgs>? IsPlayingChanged;
    public event EventHandler<PlayHeadEventArgs>? PlayHeadChanged;
    public event EventHandler<TimelinePlayStateEventArgs>? PlayStateChanged;

    public PlayheadViewModel(
        ITimeline timeline,
        IToolSwitcher toolSwitcher,
        IDispatcherService dispatcherService,
        IProjectRatesProvider projectRatesProvider,
        IEditorInterop editorInterop,
        IEventAggregator eventAggregator) : base()
    {
        _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
        _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
        _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
        _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));

        ArgumentNullException.ThrowIfNull(eventAggregator);

        _timeline.PlayHeadChanged += PlayHeadChangedHandler;
        _timeline.TimelinePlayStateChanged += TimelinePlayStateChangedHandler;
        _timeline.SelectedRangeChanged += SelectedRangeChangedHandler;

        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        // WeakEventManager holds this handler weakly, so the rates provider's FrameRateChanged
        // subscription does not keep this view model alive.
        WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, "FrameRateChanged", OnFrameRateChanged);

        eventAggregator.GetEvent<SelectedTimelineTabHasChangedEvent>().Subscribe(OnSelectedTimelineTabHasChanged);
    }

    private void OnFrameRateChanged(object? sender, FrameRateChangedEventArgs e)
    {
        long oldSelectionStart = SelectionStartFrame;
        long oldSelectionEnd = SelectionEndFrame;
        long oldCurrentFrame = CurrentFrame;

        // Each setter pushes its converted value back to the timeline and raises its own
        // notification, so the timeline receives three separate updates.
        SelectionStartFrame = e.ConvertOldFrameToNewFrame(oldSelectionStart);
        SelectionEndFrame = e.ConvertOldFrameToNewFrame(oldSelectionEnd);
        CurrentFrame = e.ConvertOldFrameToNewFrame(oldCurrentFrame);
    }

    private void PlayHeadChangedHandler(object sender, PlayHeadEventArgs args)
    {
        long time = args.Position;
        // Position arrives in time units and becomes a frame. The CurrentFrame setter then clamps
        // it and, if the frame changed, sends the frame-aligned time back through SetPlayheadTime.
        CurrentFrame = TimeHelper.TimeUnitsToFrame(time, _projectRatesProvider.DurationPerFrame);

        // Re-raised on the dispatcher at Input priority with the unclamped time from the timeline,
        // not with the clamped CurrentFrame.
        _dispatcherService.BeginInvokeIfNecessary(() =>
        {
            PlayHeadChanged?.Invoke(sender, new PlayHeadEventArgs { Position = time });
        }, DispatcherPriority.Input);
    }

    private void TimelinePlayStateChangedHandler(object sender, TimelinePlayStateEventArgs args)
    {
        // IsPlayingChanged fires from the setter before PlayStateChanged passes on the timeline's
        // original args.
        IsPlaying = args.IsPlaying;
        PlayStateChanged?.Invoke(sender, args);
    }

    private void SelectedRangeChangedHandler(object sender, SelectedRangeChangedEventArgs args)
    {
        SelectionStartFrame = args.StartFrame;
        SelectionEndFrame = args.EndFrame;
        // Resetting to false lets a later AttachSelectionPartsToPlayhead register as a change and
        // collapse the selection again.
        IsCollapsedPlayhead = false;

        // These computed properties have no setters, so bindings learn of their new values only
        // from these explicit notifications.
        OnPropertyChanged(nameof(SelectionDurationInFrames));
        OnPropertyChanged(nameof(HasPlayheadSelection));
    }

    private void OnSelectedTimelineTabHasChanged(IMediaHost activeMediaHost)
    {
        _activeMediaHost = activeMediaHost;

        // Playback is paused before the playhead is clamped into the newly active host's range.
        _editorInterop.Pause();
        CurrentFrame = GetClampedFrame(CurrentFrame);
    }

    /// <summary>
    /// Clamps to the inclusive range StartFrame through StartFrame + DurationInFrames. With
    /// StartFrame 100 and DurationInFrames 50, 90 gives 100, 160 gives 150 and 120 stays 120.
    /// </summary>
    private long GetClampedFrame(long desiredFrame)
    {
        if (_activeMediaHost is null)
            return desiredFrame;

        long minFrame = _activeMediaHost.StartFrame;
        long maxFrame = _activeMediaHost.StartFrame + _activeMediaHost.DurationInFrames;

        if (desiredFrame < minFrame)
            return minFrame;

        if (desiredFrame > maxFrame)
            return maxFrame;

        return desiredFrame;
    }

    #region Commands/handlers
    public void AttachSelectionPartsToPlayhead()
    {
        // The timeline is told to collapse only when this changes the flag from false to true.
        IsCollapsedPlayhead = true;
    }

    public void PreviousMedia(bool selectRange)
    {
        _timeline.PreviousMedia(selectRange);
    }

    public void NextMedia(bool selectRange)
    {
        _timeline.NextMedia(selectRange);
    }

    public bool CanSeekPreviousMedia()
    {
        return _timeline.CanSeekPreviousMedia();
    }

    public bool CanSeekNextMedia()
    {
        return _timeline.CanSeekNextMedia();
    }

    public bool CanStepBackward()
    {
        return _timeline.CanStepBackward();
    }

    public bool CanStepForward()
    {
        return _timeline.CanStepForward();
    }

    public void StepBackward(bool selectRange)
    {
        _timeline.StepBackward(selectRange); 
    }
    public void StepForward(bool selectRange)
    {
        _timeline.StepForward(selectRange);
    }

    public void SeekToBeginning(bool selectRange)
    {
        _timeline.SeekToBeginning(selectRange);
    }

    public void SeekToEnd(bool selectRange)
    {
        _timeline.SeekToEnd(selectRange);
    }

    public bool CanSeekToBeginning()
    {
        return _timeline.CanSeekToBeginning();
    }

    public bool CanSeekToEnd()
    {
        return _timeline.CanSeekToEnd();
    }
  
    public void HandleMovePlayheadContext(MovePlayheadContext mpContext)
    {
        _timeline.MovePlayhead(mpContext);

        // After the timeline moves the playhead, a Caption context also moves focus to the
        // selected caption.
        if (mpContext.ContextType == MovePlayheadContextType.Caption)
        {
            _toolSwitcher.FocusSelectedCaption();
        }
    }

    #endregion

    #region Properties

    public long CurrentFrame
    {
        get => _currentFrame;
        set
        {
            long clampedFrame = GetClampedFrame(value);
            // The clamped value is compared and stored, so a request outside the host's range that
            // clamps to the current frame changes nothing and reaches no one.
            if (SetProperty(ref _currentFrame, clampedFrame))
            {
                long time = TimeHelper.FrameToTimeUnits(clampedFrame, _projectRatesProvider.DurationPerFrame);
                _timeline.SetPlayheadTime(time);
            }
        }
    }

    /// <summary>
    /// Derived from CurrentFrame on each read; it is never stored.
    /// </summary>
    public long CurrentTime => TimeHelper.FrameToTimeUnits(CurrentFrame, _projectRatesProvider.DurationPerFrame);

    /// <summary>
    /// Gets or sets whether the playhead is collapsed with another SelectionPart
    /// When true, our SelectionStartFrame is the same as our SelectionEndFrame.
    /// </summary>
    public bool IsCollapsedPlayhead
    {
        get => _isCollapsedPlayhead;
        set
        {
            // Only a change to true collapses the selection; a change to false leaves the timeline
            // alone.
            if (SetProperty(ref _isCollapsedPlayhead, value) && IsCollapsedPlayhead)
            {
                _timeline.CollapseSelectionToPlayhead();
            }
        }
    }

    public long SelectionStartFrame
    {
        get => _selectionStartFrame;
        set
        {
            if (SetProperty(ref _selectionStartFrame, value))
            {
                // The timeline is updated before PlayheadSelectionChanged is raised, so handlers
                // see both sides in agreement.
                _timeline.SetSelectionStartTime(SelectionStartTime);
                if (PlayheadSelectionChanged != null)
                    PlayheadSelectionChanged(this, EventArgs.Empty);
            }
        }
    }

    public long SelectionStartTime =>
        TimeHelper.FrameToTimeUnits(SelectionStartFrame, _projectRatesProvider.DurationPerFrame);

    public long SelectionEndFrame
    {
        get => _selectionEndFrame;
        set
        {
            if (SetProperty(ref _selectionEndFrame, value))
            {
                _timeline.SetSelectionEndTime(SelectionEndTime);
                if (PlayheadSelectionChanged != null)
                    PlayheadSelectionChanged(this, EventArgs.Empty);
            }
        }
    }

    public long SelectionEndTime =>
        TimeHelper.FrameToTimeUnits(SelectionEndFrame, _projectRatesProvider.DurationPerFrame);

    #region Computed Properties

    /// <summary>
    /// Abs makes a reversed selection count too: start 40 and end 10 give 30 frames.
    /// </summary>
    public long SelectionDurationInFrames => Math.Abs(SelectionEndFrame - SelectionStartFrame);
    public bool HasPlayheadSelection => SelectionDurationInFrames != 0;

    #endregion // Computed Properties

    public bool IsPlaying
    {
        get => _isPlaying;
        set
        {
            if (SetProperty(ref _isPlaying, value))
            {
                if (IsPlayingChanged != null)
                    IsPlayingChanged(this, EventArgs.Empty);
            }
        }
    }

    public double RightmostPositionPixelOffset
    {
        get => _rightmostPositionPixelOffset;
        set => SetProperty(ref _rightmostPositionPixelOffset, value);
    }

    #endregion
    #region Commands

    private ICommand? _NudgeSelectionStartCommand;
    /// <summary>
    /// Each command is created on first read and cached in its backing field.
    /// </summary>
    public ICommand NudgeSelectionStartCommand => _NudgeSelectionStartCommand ?? (_NudgeSelectionStartCommand = 
        new RelayCommand(() =>
        {
            // Moves the selection start one frame earlier and puts the playhead on it. Only
            // CurrentFrame is clamped, so with a host starting at frame 0 and selection start 0,
            // the selection start becomes -1 while the playhead stays at 0.
            long newFrame = SelectionStartFrame - 1;
            SelectionStartFrame = newFrame;
            CurrentFrame = newFrame;
        }));

    private ICommand? _NudgeSelectionEndCommand;
    public ICommand NudgeSelectionEndCommand => _NudgeSelectionEndCommand ?? (_NudgeSelectionEndCommand = 
        new RelayCommand(() =>
        {
            // Moves the selection end one frame later and puts the playhead there. As with the
            // start nudge, only the playhead is clamped to the host's range.
            long newFrame = SelectionEndFrame + 1;
            SelectionEndFrame = newFrame;
            CurrentFrame = newFrame;
        }));

    private ICommand? _attachSelectionPartsToPlayheadCommand;
    public ICommand AttachSelectionPartsToPlayheadCommand => _attachSelectionPartsToPlayheadCommand ?? (_attachSelectionPartsToPlayheadCommand =
        new RelayCommand(AttachSelectionPartsToPlayhead));

    #endregion
}
