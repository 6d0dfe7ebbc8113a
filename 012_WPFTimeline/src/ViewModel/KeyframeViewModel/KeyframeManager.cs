/*
 * Connects timeline view models to a track: drag, selection and interpolator requests from the UI
 * are forwarded to the track, and the track's animation and keyframe events are turned back into
 * keyframe view models on the matching media. The constructor subscribes four track handlers, and
 * Dispose or the finalizer removes the same four. Media is looked up by id through the media
 * provider on every call, and most paths return early when no media matches. Audio drags on a
 * playhead selection line act on the keyframes that fall inside the playhead view model's
 * selection, so the selection times are state shared by several methods. Drags are expected to run
 * as start, repeated drag, then end, and the end calls clear AudioKeyframeBeingDragged.
 */
#nullable disable
using System;
using InteropDependencies.Animations;
using InteropDependencies.Timeline.Tracks;
using SharedManagedTypes;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    /// <summary>
    /// Implements IKeyframeModifier, and the keyframe view models built in the handlers receive
    /// this instance as their first constructor argument, so they can call back into it for drags
    /// and selection.
    /// </summary>
    public class KeyframeManager : IKeyframeModifier, IDisposable
    {
        #region Members

        /// <summary>
        /// Holds the keyframe data: every editing call is forwarded to it, and its events are what
        /// create, update and remove the keyframe view models here.
        /// </summary>
        private readonly ITrack _track;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly ITimelineCommandProvider _timelineCommandProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualState;

        #endregion //Members
        #region Constructor

        public KeyframeManager(ITrack track, IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService, IPixelsPerFrameProvider pixels,
            IPlayheadViewModel playheadViewModel, ITimelineCommandProvider timelineCommandProvider, IProjectRatesProvider projectRatesProvider, IPropertiesPanelVisualState propertiesPanelVisualState)
        {
            _track = track;
            _mediaProvider = mediaProvider;
            // Only this dependency is checked for null at construction.
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _pixelsPerFrameProvider = pixels;
            _playheadViewModel = playheadViewModel;
            _timelineCommandProvider = timelineCommandProvider;
            _projectRatesProvider = projectRatesProvider;
            _propertiesPanelVisualState = propertiesPanelVisualState;

            // While subscribed, the track holds references to this manager; Dispose detaches
            // exactly these four handlers.
            _track.AnimationEvent += AnimationEventHandler;
            _track.KeyframeRemoved += KeyframeRemovedHandler;
            _track.DoubleKeyframeChanged += DoubleKeyframeChangedHandler;
            _track.DoubleKeyframeAdded += DoubleKeyframeAddedHandler;
        }

        #endregion //Constructor

        #region Destructor

        public void Dispose()
        {
            Dispose(true);
            // The handlers are already detached, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        ~KeyframeManager()
        {
            // The finalizer path runs the same unsubscription as the explicit Dispose.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            _track.AnimationEvent -= AnimationEventHandler;
            _track.KeyframeRemoved -= KeyframeRemovedHandler;
            _track.DoubleKeyframeChanged -= DoubleKeyframeChangedHandler;
            _track.DoubleKeyframeAdded -= DoubleKeyframeAddedHandler;
        }

        #endregion //Destructor

        #region Public Methods

        /// <summary>
        /// Every event handler resolves media through this, and each caller treats a null result as
        /// "no such media".
        /// </summary>
        IMediaViewModel MediaWithId(ObjectId mediaId) => _mediaProvider.MediaFromId(mediaId);
        /// <summary>
        /// Returns null rather than throwing when the media is missing, so the event handlers can
        /// simply stop.
        /// </summary>
        private IKeyFrameViewModel KeyframeWithId(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType)
        {
            IMediaViewModel media = MediaWithId(mediaId);
            return media == null ? null : media.KeyframeWithId(keyframeId, keyframeType);
        }

        /// <summary>
        /// Reset to null when a keyframe drag or a range drag ends.
        /// </summary>
        public AudioLevelKeyframeViewModel AudioKeyframeBeingDragged { get; private set; }

        public virtual void AddDoubleKeyframeToMedia(ObjectId mediaId, AnimationType keyframeType, long time)
        {
            _track.AddDoubleKeyframeToMedia(mediaId, keyframeType, time);
        }

        public virtual void RemoveAllAnimationDragDrops()
        {
            _track.RemoveAllAnimationDragDrops();
        }

        /// <summary>
        /// The track expects an isLeftKeyframe flag while callers pass isRightKeyframe, so the flag
        /// is inverted: a right-hand handle (true) reaches the track as false.
        /// </summary>
        public virtual void StartDurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool isRightKeyframe)
        {
            //Convert to isLeftKeyframe
            bool isLeftKeyframe = !isRightKeyframe;
            _track.StartDurationDrag(mediaId, keyframeId, keyframeType, isLeftKeyframe);
        }

        /// <summary>
        /// Uses the same inversion as StartDurationDrag; newTime stays a double when it reaches the
        /// track.
        /// </summary>
        public virtual void DurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, double newTime, bool isRightKeyframe)
        {
            //Convert to isLeftKeyframe
            bool isLeftKeyframe = !isRightKeyframe;
            _track.DurationDrag(mediaId, keyframeId, keyframeType, newTime, isLeftKeyframe);
        }

        public virtual void EndDurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType)
        {
            _track.EndDurationDrag(mediaId, keyframeId, keyframeType);
        }

        public void AddAnimationDragDropToMedia(ObjectId mediaId, CannedAnimationType animationType, long globalTime)
        {
            _track.AddAnimationDragDropToMedia(mediaId, animationType, globalTime);
        }

        public void AnimationDrag(ObjectId mediaId, long newGlobaltime)
        {
            _track.AnimationDrag(mediaId, newGlobaltime);
        }

        public void AnimationDrop()
        {
            _track.AnimationDrop();
        }

        public bool IsValidMediaForAddAnimation(ObjectId mediaId)
        {
            return _track.IsValidMediaForAddAnimation(mediaId);
        }

        public bool IsValidMediaForCursorEffect(ObjectId mediaId)
        {
            return _track.IsValidMediaForCursorEffect(mediaId);
        }

        public ObjectId GetActiveAnimation(ObjectId mediaId, long globalTime)
        {
            return _track.GetActiveAnimation(mediaId, globalTime);
        }

        public ObjectId GetPrimaryAnimationId()
        {
            return _track.GetPrimaryAnimationId();
        }

        /// <summary>
        /// Without a selection line this is a plain single-keyframe drag. With one, only audio is
        /// handled, and it starts a range-selection drag over the whole playhead selection; for
        /// example, start 1000 and end 4000 give a length of 3000. Unlike
        /// StartDoubleKeyframeRangeDrag, the selection is not clamped to the media's span here.
        /// Other keyframe types do nothing on the selection-line path.
        /// </summary>
        public virtual void StartKeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool draggingSelectionLine = false)
        {
            if (draggingSelectionLine == false)
            {
                _track.StartKeyframeDrag(mediaId, keyframeId, keyframeType);
                return;
            }

            if (keyframeType == AnimationType.Audio)
            {
                // A missing media stops the drag before the playhead selection is read.
                if (_mediaProvider.MediaFromId(mediaId) == null)
                {
                    return;
                }

                long rangeSelectionStartTime = _playheadViewModel.SelectionStartTime;
                long rangeSelectionEndTime = _playheadViewModel.SelectionEndTime;
                _track.StartDoubleKeyframeRangeSelectionDrag(mediaId, AnimationType.Audio, rangeSelectionStartTime, rangeSelectionEndTime - rangeSelectionStartTime);
            }
        }

        public virtual void KeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, long newTime)
        {
            _track.KeyframeDrag(mediaId, keyframeId, keyframeType, newTime);
        }

        /// <summary>
        /// On the selection-line path, the grabbed keyframe's value change is applied to every
        /// audio keyframe in the playhead selection. For example, if the grabbed keyframe holds 0.5
        /// and is dragged to 0.7, the delta is 0.2 and each keyframe in range gets its own value
        /// plus 0.2. Otherwise a single keyframe moves, and newTime is truncated to long.
        /// </summary>
        public void DoubleKeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, double newTime, double newValue, bool draggingSelectionLine)
        {
            if (draggingSelectionLine)
            {
                if (_mediaProvider.MediaFromId(mediaId) is not IMediaViewModel media)
                {
                    return;
                }

                AudioLevelKeyframeViewModel selectedKeyframe = (AudioLevelKeyframeViewModel)media.KeyframeWithId(keyframeId, AnimationType.Audio);
                if (selectedKeyframe == null)
                {
                    return;
                }

                // The delta is measured against the keyframe's stored value, which is still its
                // value before this drag step reaches the track.
                double delta = newValue - selectedKeyframe.KeyframeValue;
                ChangeValueOfAudioKeyframesWithinPlayheadSelection(mediaId, delta);
                return;
            }

            _track.DoubleKeyframeDrag(mediaId, keyframeId, keyframeType, (long)newTime, newValue);
        }

        /// <summary>
        /// Clears the dragged audio keyframe after the track has finished the drag.
        /// </summary>
        public virtual void EndKeyframeDrag(AnimationType keyframeType)
        {
            _track.EndKeyframeDrag(keyframeType);
            AudioKeyframeBeingDragged = null;
        }

        /// <summary>
        /// Without an audio selection line, the track's own range drag starts with no arguments.
        /// With one, the playhead selection is first clamped to the media's global span, and the
        /// track is given that start and a length of end minus start.
        /// </summary>
        public void StartDoubleKeyframeRangeDrag(ObjectId mediaId, AnimationType keyframeType, bool draggingAudioSelectionLine)
        {
            if (draggingAudioSelectionLine == false)
            {
                _track.StartDoubleKeyframeRangeDrag();
                return;
            }

            if (keyframeType == AnimationType.Audio)
            {
                if (_mediaProvider.MediaFromId(mediaId) is not IMediaViewModel media)
                {
                    return;
                }

                ClampTimelineRangeSelectionToMedia(media, out long selectionStartTime, out long selectionEndTime);

                _track.StartDoubleKeyframeRangeSelectionDrag(mediaId, AnimationType.Audio, selectionStartTime, selectionEndTime - selectionStartTime);
            }
        }

        /// <summary>
        /// The clamp is recomputed on every drag step from the current selection and media timing,
        /// so the range passed to the track follows any change made during the drag. Without a
        /// selection line, the keyframes between leftId and rightId are moved by delta instead.
        /// </summary>
        public void DoubleKeyframeRangeDrag(ObjectId mediaId, AnimationType keyframeType, ObjectId leftId, ObjectId rightId, double delta, bool draggingAudioSelectionLine)
        {
            if (draggingAudioSelectionLine)
            {
                if (_mediaProvider.MediaFromId(mediaId) is not IMediaViewModel media)
                {
                    return;
                }

                ClampTimelineRangeSelectionToMedia(media, out long selectionStartTime, out long selectionEndTime);

                _track.DragDoubleKeyframeRangeSelectionForMedia(mediaId, keyframeType, selectionStartTime, (selectionEndTime - selectionStartTime), delta);
            }
            else
            {
                _track.DragDoubleKeyframeRangeForMedia(mediaId, keyframeType, leftId, rightId, delta);
            }
        }

        /// <summary>
        /// Converts both global bounds into the mixer time of the media's parent mixer, then keeps
        /// the keyframes whose position, StartTimeWithOffset plus parametric time, lies in the
        /// range including both ends. For example, offset 500 and parametric time 200 give 700,
        /// which is kept for a mixer range of 600 to 800. Returns null, not an empty sequence, when
        /// the media is unknown, and the filter is lazy, so the list is read only when the result
        /// is enumerated.
        /// </summary>
        public IEnumerable<AudioLevelKeyframeViewModel> AudioKeyframesInRange(ObjectId mediaId, long globalStartTime, long globalEndTime)
        {
            IMediaViewModel media = _mediaProvider.MediaFromId(mediaId);
            if (media is null)
            {
                return null;
            }

            long mixerStartTime = _mediaTimeCalculationService.GlobalTimeToMixerTime(globalStartTime, media.ParentMixerId);
            long mixerEndTime = _mediaTimeCalculationService.GlobalTimeToMixerTime(globalEndTime, media.ParentMixerId);

            return media.AudioLevelKeyframeList
                .Where(keyframe => (media.MediaTimeDetails.StartTimeWithOffset + keyframe.KeyframeParametricTime) >= mixerStartTime
                                   && (media.MediaTimeDetails.StartTimeWithOffset + keyframe.KeyframeParametricTime) <= mixerEndTime);
        }

        /// <summary>
        /// Which end call is made depends on whether a playhead selection exists at the moment the
        /// drag ends, and continueDrag is passed on only for the selection path.
        /// </summary>
        public void EndDoubleKeyframeRangeDrag(bool continueDrag)
        {
            //If playhead selection is not null we are dragging selection points
            if (_playheadViewModel.HasPlayheadSelection)
            {
                _track.EndDoubleKeyframeRangeSelectionDrag(continueDrag);
            }
            else
            {
                _track.EndDoubleKeyframeRangeDrag();
            }

            AudioKeyframeBeingDragged = null;
        }

        public virtual void SetKeyframeIsSelected(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool selected, bool multiple)
        {
            _track.SetKeyframeIsSelected(mediaId, keyframeId, keyframeType, selected, multiple);
        }

        public virtual void ClearSelectedKeyframes()
        {
            _track.ClearSelectedKeyframes();
        }

        /// <summary>
        /// Each keyframe in the selection keeps its own time and gets its current value plus delta,
        /// so the relative shape of the audio level curve is kept. An unknown media gives null, and
        /// nothing is changed.
        /// </summary>
        private void ChangeValueOfAudioKeyframesWithinPlayheadSelection(ObjectId mediaId, double delta)
        {
            IEnumerable<AudioLevelKeyframeViewModel> audioLevelKeyframes = AudioKeyframesInRange(mediaId, _playheadViewModel.SelectionStartTime, _playheadViewModel.SelectionEndTime);
            if (audioLevelKeyframes is null)
            {
                return;
            }

            foreach (AudioLevelKeyframeViewModel keyframe in audioLevelKeyframes)
            {
                _track.DoubleKeyframeDrag(mediaId, keyframe.Id, AnimationType.Audio, keyframe.KeyframeParametricTime, keyframe.KeyframeValue + delta);
            }
        }

        /// <summary>
        /// Takes the overlap of the media span, GlobalStartTime to GlobalStartTime plus Duration,
        /// with the playhead selection. For example, media 1000 to 5000 and selection 500 to 3000
        /// give 1000 to 3000. When the two do not overlap, the end comes out before the start, and
        /// callers then pass a negative length.
        /// </summary>
        private void ClampTimelineRangeSelectionToMedia(IMediaViewModel media, out long globalStartTime, out long globalEndTime)
        {
            long mediaGlobalStartTime = media.MediaTimeDetails.GlobalStartTime;
            long mediaGlobalEndTime = mediaGlobalStartTime + media.MediaTimeDetails.Duration;

            long playheadSelectionStartTime = _playheadViewModel.SelectionStartTime;
            long playheadSelectionEndTime = _playheadViewModel.SelectionEndTime;

            //Clamp the playhead selection time to the media time.
            globalStartTime = Math.Max(mediaGlobalStartTime, playheadSelectionStartTime);
            globalEndTime = Math.Min(mediaGlobalEndTime, playheadSelectionEndTime);
        }
        #endregion //Public Methods

        #region Track Event Handlers
        /// <summary>
        /// Builds view models only for audio keyframe additions; other animation types are ignored.
        /// EffectBeingAdded follows the media's effect-drag state and is false when there is no
        /// drag state. The frame is derived from the parametric time through the project's
        /// DurationPerFrame.
        /// </summary>
        public void DoubleKeyframeAddedHandler(object sender, DoubleKeyframeAddedEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }
            if (args.AnimationType == AnimationType.Audio)
            {
                media.EffectBeingAdded = media.DragState?.IsEffectDragging ?? false;
                // These 'as' casts yield null when the media does not implement the interface, and
                // that null is passed into the new keyframe.
                IKeyframeHost keyframeHost = media as IKeyframeHost;
                ISectionHeightProvider heightProvider = media as ISectionHeightProvider;
                AudioLevelKeyframeViewModel audioKeyframe = new AudioLevelKeyframeViewModel(this, keyframeHost, _pixelsPerFrameProvider, heightProvider,
                    _timelineCommandProvider, _propertiesPanelVisualState, _projectRatesProvider)
                {
                    ParentMediaId = args.MediaId,
                    KeyframeParametricTime = (long)args.ParametricTime,
                    KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame((long)args.ParametricTime, _projectRatesProvider.DurationPerFrame),
                    ParameterTime = (long)args.ParameterTime,
                    Id = args.KeyframeId,
                    KeyframeValue = args.Value
                };
                media.AddAudioLevelKeyframe(audioKeyframe);
            }
        }

        /// <summary>
        /// Handles only visual animations. The animation's keyframe time is its parametric end, and
        /// the parametric duration becomes the lead-in, each also converted to frames.
        /// </summary>
        private void AddAnimation(AnimationEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }
            if (args.AnimationType == AnimationType.Visual)
            {
                IKeyframeHost keyframeHost = media as IKeyframeHost;
                VisualAnimationViewModel anim = new VisualAnimationViewModel(this, keyframeHost, _mediaProvider, _mediaTimeCalculationService, _pixelsPerFrameProvider,
                    _timelineCommandProvider, _projectRatesProvider, _propertiesPanelVisualState)
                {
                    ParentMediaId = args.MediaId,
                    KeyframeParametricTime = (long)args.ParametricEnd,
                    LeadInDuration = (long)args.ParametricDuration,
                    KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame((long)args.ParametricEnd, _projectRatesProvider.DurationPerFrame),
                    LeadInDurationInFrames = TimeHelper.TimeUnitsToFrame((long)args.ParametricDuration, _projectRatesProvider.DurationPerFrame),
                    Id = args.AnimationId,
                    CurrentInterpolater = args.InterpolaterType
                };
                media.VisualAnimationList.Add(anim);
            }
        }

        /// <summary>
        /// Routes track animation events by action, and actions not listed are ignored. An unknown
        /// media or keyframe ends handling without change.
        /// </summary>
        private void AnimationEventHandler(object sender, AnimationEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }

            AnimationEventAction action = args.EventAction;

            switch (action)
            {
                case AnimationEventAction.Add:
                    {
                        // The flag is set before the view model is created, so it is already in
                        // place when the animation appears in the list.
                        media.AnimationBeingAdded = media.DragState?.IsAnimationDragging == true;
                        AddAnimation(args);

                        if (media.IsSelected)
                        {
                            //This sets a flag of which animation is selected in the track to draw the cps on the main SuperTimeline
                            //Keyframe is selected when it is added
                            media.SetActiveAnimation();
                        }
                        break;
                    }
                case AnimationEventAction.Remove:
                    {
                        //This should remove the animations from the animation list on the SuperTimeline.
                        media.RemoveKeyframe(args.AnimationId, args.AnimationType);
                        // Removing an animation also ends any in-progress add state on the media.
                        media.AnimationBeingAdded = false;
                        break;
                    }
                case AnimationEventAction.Duration:
                    {
                        // A duration change rewrites both the end time and the lead-in, in time
                        // units and in frames, so the frame values stay consistent with the times.
                        DurationKeyframeViewModel anim = (DurationKeyframeViewModel)KeyframeWithId(args.MediaId, args.AnimationId, args.AnimationType);
                        if (anim == null)
                        {
                            return;
                        }
                        anim.KeyframeParametricTime = (long)args.ParametricEnd;
                        anim.LeadInDuration = (long)args.ParametricDuration;
                        anim.KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame((long)args.ParametricEnd, _projectRatesProvider.DurationPerFrame);
                        anim.LeadInDurationInFrames = TimeHelper.TimeUnitsToFrame((long)args.ParametricDuration, _projectRatesProvider.DurationPerFrame);
                        if (media.IsSelected)
                        {
                            media.SetActiveAnimation();
                        }
                        break;
                    }
                case AnimationEventAction.Time:
                    {
                        // A time change updates no fields here and only notifies the view model to
                        // refresh.
                        IKeyFrameViewModel keyframe = KeyframeWithId(args.MediaId, args.AnimationId, args.AnimationType);
                        if (keyframe == null)
                        {
                            return;
                        }
                        keyframe.TriggerValueChanged();
                        break;
                    }
                case AnimationEventAction.Interpolator:
                    {
                        VisualAnimationViewModel anim = (VisualAnimationViewModel)KeyframeWithId(args.MediaId, args.AnimationId, args.AnimationType);
                        if (anim == null)
                        {
                            return;
                        }

                        anim.CurrentInterpolater = args.InterpolaterType;
                        break;
                    }
            }
        }
        #endregion //Track Event Handlers

        #region Timeline UI
        /// <summary>
        /// The selected zoom ids are sent to the track in one call first, and the view models then
        /// refresh their interpolater properties. GetAllSelectedZooms is queried separately for
        /// each step.
        /// </summary>
        public void SetInterpolater(InterpolaterType newInterpolater)
        {
            List<ObjectId> selectedIds = (from visualAnimationViewModel 
                    in _mediaProvider.GetAllSelectedZooms() 
                        select visualAnimationViewModel.Id).ToList();
            _track.SetInterpolaterOnKeyframe(selectedIds, newInterpolater);

            foreach (VisualAnimationViewModel visualAnimationViewModel in _mediaProvider.GetAllSelectedZooms())
            {
                visualAnimationViewModel.UpdateInterpolaterProperties();
            }
        }

        /// <summary>
        /// Unknown media is reported as unlocked.
        /// </summary>
        public bool IsMediaLocked(ObjectId mediaID)
        {
            IMediaViewModel media = _mediaProvider.MediaFromId(mediaID);

            if (media == null)
            {
                return false;
            }

            return media.IsLocked;
        }

        /// <summary>
        /// For audio, EffectBeingAdded is cleared before the keyframe is removed from the media.
        /// </summary>
        private void KeyframeRemovedHandler(object sender, KeyframeRemovedEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }

            if (args.AnimationType == AnimationType.Audio)
            {
                media.EffectBeingAdded = false;
            }
            media.RemoveKeyframe(args.KeyframeId, args.AnimationType);
        }

        /// <summary>
        /// Copies the track's new value and times onto the existing view model and recomputes the
        /// frame from the parametric time. Missing media or keyframes are ignored.
        /// </summary>
        private void DoubleKeyframeChangedHandler(object sender, DoubleKeyframeChangedEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }

            DoubleKeyframeViewModel keyframe = (DoubleKeyframeViewModel)media.KeyframeWithId(args.KeyframeId, args.AnimationType);
            if (keyframe == null)
            {
                return;
            }

            keyframe.KeyframeValue = args.Value;
            // The parametric and parameter times arrive as doubles and are truncated to long.
            keyframe.KeyframeParametricTime = (long)args.ParametricTime;
            keyframe.KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame((long)args.ParametricTime, _projectRatesProvider.DurationPerFrame);
            keyframe.ParameterTime = (long)args.ParameterTime;
            // The waveform layout is recomputed for every change except those raised while
            // trimming.
            if (args.IsTrimming == false)
            {
                media.UpdateWaveformLayout();
            }
        }
        #endregion //Timeline UI
    }
}
