/*
 * Keeps a view-model copy of the timeline's playback state: the current frame, the selection start
 * and end, whether each selection edge follows the playhead, and whether playback is running.
 * Changes flow both ways. Property setters forward new values to the timeline, and timeline events
 * update the same state and raise property notifications. Setters forward and raise events only
 * when SetProperty reports a change, so a value equal to the stored one is not sent again.
 * Playhead moves coming from the timeline are dispatched before they are announced, and an
 * edit-rate change rescales every stored frame position.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Services;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using MovePlayheadContext = InteropDependencies.Timeline.MovePlayheadContext;
using MovePlayheadContextType = InteropDependencies.Timeline.MovePlayheadContextType;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFTimeline.Playhead
{
    public class PlayheadInfoProvider : ViewModelBase, IPlayheadInfoProvider
    {
        private readonly ITimeline _timeline;
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IDispatcherService _dispatcherService;
        private readonly IProjectEditRateProvider _projectEditRateProvider;

        private long _currentFrame;
        private long _selectionStartFrame;
        private long _selectionEndFrame;
        private bool _isPlaying;
        private double _rightmostPositionPixelOffset;
        /// <summary>
        /// The three command fields cache lazily built commands, so each command property returns
        /// the same instance every time.
        /// </summary>
        private ICommand _NudgeSelectionStartCommand;
        private ICommand _NudgeSelectionEndCommand;
        private ICommand _attachSelectionPartsToPlayheadCommand;

        // Default to true to avoid a possibly really misleading initial state.
        private bool _selectionStartAttachedToPlayhead = true;
        private bool _selectionEndAttachedToPlayhead = true;

        public event EventHandler<EventArgs> PlayheadSelectionChanged;

        public event EventHandler<EventArgs> IsPlayingChanged;
        public event EventHandler<PlayHeadEventArgs> PlayHeadChanged;
        public event EventHandler<TimelinePlayStateEventArgs> PlayStateChanged;

        /// <summary>
        /// A null argument throws ArgumentNullException before any event is subscribed.
        /// </summary>
        public PlayheadInfoProvider(ITimeline timeline, IToolSwitcher toolSwitcher, IDispatcherService dispatcherService, IProjectEditRateProvider projectEditRateProvider)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _projectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));

            _timeline.PlayHeadChanged += PlayHeadChangedHandler;
            _timeline.TimelinePlayStateChanged += TimelinePlayStateChangedHandler;
            _timeline.SelectedRangeChanged += SelectedRangeChangedHandler;
            _timeline.PlayheadSelectorsAttached += PlayheadSelectorsAttachedHandler;
            _projectEditRateProvider.EditRateChanged += EditRateChanged;
        }

        private void EditRateChanged(object sender, ProjectEditRateEventArgs e)
        {
            // Frame positions are rescaled by the ratio of the new edit rate to the old one; for
            // example, a factor of 2 moves frame 100 to 200. Each setter pushes its rescaled value
            // back to the timeline.
            var factor = e.NewEditRate / e.OldEditRate;
            SelectionStartFrame = (long) (factor * SelectionStartFrame);
            SelectionEndFrame = (long) (factor * SelectionEndFrame);
            CurrentFrame = (long) (factor * CurrentFrame);
        }

        #region observe timeline events
        private void PlayHeadChangedHandler(object sender, PlayHeadEventArgs args)
        {
            // The backing field is written directly rather than through CurrentFrame, so the
            // position reported by the timeline is not sent back to it through
            // SetPlayHeadPosition.
            _currentFrame = args.Position;
            System.Action callback = delegate
            {
                OnPropertyChanged(nameof(CurrentFrame));
                // The callback reads CurrentFrame when it runs, not when it was queued, so
                // subscribers get the latest stored position even if another update arrived in
                // between.
                args.Position = CurrentFrame;
                PlayHeadChanged?.Invoke(sender, args);
            };
            // Notification is marshalled at Input priority because this handler may be raised off
            // the UI thread.
            _dispatcherService.BeginInvokeIfNecessary(callback, DispatcherPriority.Input);
        }

        private void TimelinePlayStateChangedHandler(object sender, TimelinePlayStateEventArgs args)
        {
            IsPlaying = args.IsPlaying;
            // PlayStateChanged is forwarded on every timeline event, while IsPlayingChanged fires
            // only when the flag actually flips.
            PlayStateChanged?.Invoke(sender, args);
        }

        private void SelectedRangeChangedHandler(object sender, SelectedRangeChangedEventArgs args)
        {
            SelectionStartFrame = args.StartFrame;
            SelectionEndFrame = args.EndFrame;
            // SelectionDuration and HasPlayheadSelection have no setters, so their notifications
            // are raised here once both edges are stored.
            OnPropertyChanged(nameof(SelectionDuration));
            OnPropertyChanged(nameof(HasPlayheadSelection));
        }

        private void PlayheadSelectorsAttachedHandler(object sender, PlayheadSelectorsAttachedEventArgs args)
        {
            SelectionStartAttachedToPlayhead = args.StartAttached;
            SelectionEndAttachedToPlayhead = args.EndAttached;
        }
        #endregion


        public long CurrentFrame
        {
            get { return _currentFrame; }
            set
            {
                if (SetProperty(ref _currentFrame, value))
                    _timeline.SetPlayHeadPosition(value);
            }
        }

        public long SelectionStartFrame
        {
            get { return _selectionStartFrame; }
            set
            {
                if (SetProperty(ref _selectionStartFrame, value))
                {
                    _timeline.SetSelectionStartFrame(value);
                    PlayheadSelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public long SelectionEndFrame
        {
            get { return _selectionEndFrame; }
            set
            {
                if (SetProperty(ref _selectionEndFrame, value))
                {
                    _timeline.SetSelectionEndFrame(value);
                    PlayheadSelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The absolute value allows the start to lie after the end; for example, start 40 and end
        /// 10 give a duration of 30.
        /// </summary>
        public long SelectionDuration => Math.Abs(SelectionEndFrame - SelectionStartFrame);

        /// <summary>
        /// The selection is empty whenever both edges sit on the same frame.
        /// </summary>
        public bool HasPlayheadSelection => SelectionDuration != 0;

        public bool SelectionStartAttachedToPlayhead
        {
            get { return _selectionStartAttachedToPlayhead; }
            set
            {
                if (SetProperty(ref _selectionStartAttachedToPlayhead, value))
                    _timeline.AttachSelectionStartToPlayhead(value);
            }
        }

        public bool SelectionEndAttachedToPlayhead
        {
            get { return _selectionEndAttachedToPlayhead; }
            set
            {
                if (SetProperty(ref _selectionEndAttachedToPlayhead, value))
                    _timeline.AttachSelectionEndToPlayhead(value);
            }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                if (SetProperty(ref _isPlaying, value))
                    IsPlayingChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This offset is only stored and announced; nothing in this class reads it.
        /// </summary>
        public double RightmostPositionPixelOffset
        {
            get { return _rightmostPositionPixelOffset; }
            set { SetProperty(ref _rightmostPositionPixelOffset, value); }
        }

        public void HandleMovePlayheadContext(MovePlayheadContext mpContext)
        {
            // The timeline moves first, so the caption to focus is chosen after the playhead has
            // reached its new position.
            _timeline.MovePlayhead(mpContext);
            if (mpContext.ContextType == MovePlayheadContextType.PlayheadAndFocusCaptionContext)
                _toolSwitcher.FocusSelectedCaption();
        }

        public void AttachSelectionPartsToPlayhead()
        {
            // Both edges collapse onto the playhead, which leaves a zero-length selection before
            // the edges are reattached.
            SelectionStartFrame = CurrentFrame;
            SelectionEndFrame = CurrentFrame;
            // The chained assignment sets the end flag first and then the start flag, and each
            // setter forwards its own change to the timeline.
            SelectionStartAttachedToPlayhead = SelectionEndAttachedToPlayhead = true;
        }

        public ICommand NudgeSelectionStartCommand => _NudgeSelectionStartCommand ?? (_NudgeSelectionStartCommand = new RelayCommand(() =>
        {
            // Disable the attached state of the end selector. Total hack that might not be the desired behavior.
            SelectionEndAttachedToPlayhead = false;

            // The start moves one frame earlier and the playhead follows it; for example, a start
            // at 50 puts both the start and the playhead on 49.
            long position = SelectionStartFrame - 1;
            SelectionStartFrame = position;
            CurrentFrame = position;
        }));

        public ICommand NudgeSelectionEndCommand => _NudgeSelectionEndCommand ?? (_NudgeSelectionEndCommand = new RelayCommand(() =>
        {
            // Disable the attached state of the start selector. Total hack that might not be the desired behavior.
            SelectionStartAttachedToPlayhead = false;

            // The end moves one frame later and the playhead follows it; for example, an end at 80
            // puts both the end and the playhead on 81.
            long position = SelectionEndFrame + 1;
            SelectionEndFrame = position;
            CurrentFrame = position;
        }));

        public ICommand AttachSelectionPartsToPlayheadCommand => _attachSelectionPartsToPlayheadCommand ?? (_attachSelectionPartsToPlayheadCommand = new RelayCommand(
            AttachSelectionPartsToPlayhead,
            () => !SelectionStartAttachedToPlayhead || !SelectionEndAttachedToPlayhead));
    }
}
