/*
 * Keeps one timeline track's engine and its media view models in step, in both directions. User
 * actions such as trimming, speed and effect drags, selection, stitching and renaming are
 * forwarded to the ITrack, several of them as start, modify and end calls that the caller must
 * issue in that order. In the other direction, the constructor subscribes to the track's change
 * events and to the timeline's transition selection event. Each handler finds the matching view
 * model by id through the media or transition provider and copies the engine's values into it,
 * refreshing waveforms only when timing inputs changed. Most handlers catch exceptions and pass
 * the message to the track so none escape the event, and Dispose detaches every subscription made
 * in the constructor.
 */
using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.PlaceholderMedia;
using InteropDependencies.Timeline;
using InteropDependencies.Timeline.Tracks;
using InteropDependencies.Transitions;
using Prism.Events;
using SharedManagedTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions.Data;
using WPFTimeline.DynamicCaption;
using WPFTimeline.Interfaces;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.ViewModel.ViewModelBase;
using ClearSelectionFlags = InteropDependencies.Timeline.ClearSelectionFlags;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;
using TimeHelper = SharedManagedTypes.TimeHelper;
using ITransitionProvider = WPFTimeline.Transitions.ITransitionProvider;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Bound to the single ITrack given at construction, so every command it forwards and every
    /// event it handles concerns that track's media, effects and transitions.
    /// </summary>
    public class MediaManager : IMediaManager, IDisposable, IMediaSelector
    {
        /// <summary>
        /// Raised with IsTrimming true when StartMediaTrim begins and false when EndMediaTrim
        /// finishes; it is only raised when at least one handler is attached.
        /// </summary>
        public event EventHandler<TrimmingEventArgs> TrimStateChanged;
        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException before
        /// any event is subscribed, so a half-built manager never receives track events.
        /// </summary>
        public MediaManager(ITrack track,
            ITimeline timeline,
            ISelectionGate selectionGate,
            IMediaProvider mediaProvider,
            IWaveformProvider waveformProvider,
            IViewportInfoProvider viewportInfoProvider,
            ITimelineCommandProvider timelineCommandProvider,
            IEffectManager effectManager,
            ITransitionProvider transitionProvider,
            ITransitionManager transitionManager,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectRatesProvider projectRatesProvider,
            IEventAggregator eventAggregator)
        {
            _track = track ?? throw new ArgumentNullException(nameof(track));

            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _waveformProvider = waveformProvider ?? throw new ArgumentNullException(nameof(waveformProvider));
            _viewportInfoProvider = viewportInfoProvider ?? throw new ArgumentNullException(nameof(viewportInfoProvider));
            _timelineCommandProvider = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
            _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            _transitionProvider = transitionProvider ?? throw new ArgumentNullException(nameof(transitionProvider));
            _transitionManager = transitionManager ?? throw new ArgumentNullException(nameof(transitionManager));
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException(nameof(propertiesPanelVisualState));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // These nine subscriptions make the track and timeline hold a reference to this
            // manager until Dispose removes them. Any handler added here must also be removed in
            // Dispose, or it keeps firing after disposal.
            _track.MediaChangedOnTrack += MediaChangedOnTrackHandler;
            _track.CalloutChanged += CalloutChangedHandler;
            _track.TransitionChanged += TransitionChangedHandler;
            _track.GroupAdded += GroupAddedHandler;
            _track.PlaceholderMediaChanged += PlaceholderMediaChangedHandler;
            _track.EffectEvent += EffectEventHandler;
            _track.StitchInfoChanged += StitchInfoChangedHandler;
            _track.DoubleAttributeChanged += DoubleAttributeChangedHandler;
            _timeline.TransitionSelectionChanged += TransitionSelectionChangedHandler;
        }

        /// <summary>
        /// Removes the event subscriptions through Dispose(true); calling it twice is harmless
        /// because removing a handler that is not attached does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work, because the sole cleanup is detaching managed event
        /// handlers; subclasses that override it should call this base version so the handlers are
        /// still removed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _track.MediaChangedOnTrack -= MediaChangedOnTrackHandler;
                _track.CalloutChanged -= CalloutChangedHandler;
                _track.TransitionChanged -= TransitionChangedHandler;
                _track.GroupAdded -= GroupAddedHandler;
                _track.PlaceholderMediaChanged -= PlaceholderMediaChangedHandler;
                _track.EffectEvent -= EffectEventHandler;
                _track.StitchInfoChanged -= StitchInfoChangedHandler;
                _track.DoubleAttributeChanged -= DoubleAttributeChangedHandler;
                _timeline.TransitionSelectionChanged -= TransitionSelectionChangedHandler;
            }
        }

        /// <summary>
        /// Callers treat a null result as media that this view does not know about, and return
        /// early rather than act on it.
        /// </summary>
        private IMediaViewModel MediaWithId(ObjectId mediaId)
        {
            return _mediaProvider.MediaFromId(mediaId);
        }

        public void SetIsGroupExpanded(ObjectId mediaId, bool expanded) => _track.SetIsGroupExpanded(mediaId, expanded);

        /// <summary>
        /// An unknown id or media without a parent track yields false, so such media is reported as
        /// editable.
        /// </summary>
        public bool IsMediaOnNotEditableTrack(ObjectId mediaID)
        {
            IMediaViewModel media = MediaWithId(mediaID);
            if (media == null || media.ParentTrack == null)
            {
                return false;
            }
            else
            {
                return media.ParentTrack.IsNotEditable;
            }
        }

        public void RemoveMedias(List<ObjectId> mediaIds)
        {
            _track.RemoveMedias(mediaIds);
        }

        /// <summary>
        /// Order matters here: the media's trimming flag is set and TrimStateChanged is raised with
        /// true before the engine starts the trim, so listeners see the trimming state before any
        /// DragTrim updates arrive.
        /// </summary>
        public virtual void StartMediaTrim(ObjectId mediaId, DragPosition dragPosition)
        {
            SetIsTrimmingForMedia(mediaId, dragPosition, true);
            OnTrimStateChanged(true);
            _track.StartTrim(mediaId, dragPosition);
        }

        /// <summary>
        /// Mirrors StartMediaTrim in reverse: the flag is cleared, the engine finishes the trim,
        /// listeners hear false, and only then is DynamicCaptionTimelineChangedEvent published, so
        /// caption consumers read the final trimmed timing.
        /// </summary>
        public virtual void EndMediaTrim(ObjectId mediaId, DragPosition dragPosition)
        {
            SetIsTrimmingForMedia(mediaId, dragPosition, false);
            _track.EndTrim(mediaId);
            OnTrimStateChanged(false);
            _eventAggregator.GetEvent<DynamicCaptionTimelineChangedEvent>().Publish();
        }

        /// <summary>
        /// Meant to be called between StartMediaTrim and EndMediaTrim; trimTime goes to the engine
        /// unchanged, and the resulting timing comes back through MediaChangedOnTrackHandler.
        /// </summary>
        public virtual void MediaTrim(ObjectId mediaId, long trimTime, DragPosition dragPosition)
        {
            _track.DragTrim(mediaId, dragPosition, trimTime);
        }

        /// <summary>
        /// Only DragPosition.Start and DragPosition.End change a flag; any other position, or an id
        /// with no view model, leaves the media untouched.
        /// </summary>
        private void SetIsTrimmingForMedia(ObjectId mediaId, DragPosition DragPosition, bool isTrimming)
        {
            IMediaViewModel media;
            media = _mediaProvider.MediaFromId(mediaId);

            if (media != null)
            {
                switch (DragPosition)
                {
                    case DragPosition.Start:
                        media.IsTrimmingStart = isTrimming;
                        break;
                    case DragPosition.End:
                        media.IsTrimmingEnd = isTrimming;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Opens a speed change that ModifyMediaClipSpeed continues and EndModifyingMediaClipSpeed
        /// closes.
        /// </summary>
        public void StartModifyingMediaClipSpeed(ObjectId mediaId)
        {
            _track.StartModifyingMediaClipSpeed(mediaId);
        }

        public void ModifyMediaClipSpeed(ObjectId mediaId, long timeOffset, DragPosition dragPosition)
        {
            // It is a no op when timeOffset is zero, hence avoiding the call
            if (timeOffset == 0)
            {
                return;
            }
            _track.ModifyMediaClipSpeed(mediaId, timeOffset, dragPosition);
        }

        /// <summary>
        /// The engine call takes no id, so the id here only chooses which media's waveform to
        /// refresh, since a speed change alters how the waveform is laid out.
        /// </summary>
        public void EndModifyingMediaClipSpeed(ObjectId mediaId)
        {
            _track.EndModifyingMediaClipSpeed();
            IMediaViewModel media = _mediaProvider.MediaFromId(mediaId);
            _waveformProvider.UpdateWaveform(media);      // update waveform layout
        }



        /// <summary>
        /// Opens an effect drag for one effect on one media, continued by ModifyMediaEffect and
        /// closed by EndModifyingMediaEffect with the same ids.
        /// </summary>
        public void StartModifyingMediaEffect(ObjectId mediaId, ObjectId effectId)
        {
            _track.StartModifyingMediaEffect(mediaId, effectId);
        }

        public void ModifyMediaEffect(ObjectId mediaId, ObjectId effectId, long timeOffset, DragPosition dragPosition)
        {
            // It is a no op when timeOffset is zero, hence avoiding the call
            if(timeOffset == 0)
            {
                return;
            }
            _track.ModifyMediaEffect(mediaId, effectId, timeOffset, dragPosition);
        }

        public void EndModifyingMediaEffect(ObjectId mediaId, ObjectId effectId)
        {
            _track.EndModifyingMediaEffect(mediaId, effectId);
        }

        /// <summary>
        /// Selection goes straight to the engine; the view models learn the result through the
        /// track's events, not from this call.
        /// </summary>
        public void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple)
        {
            _track.SetIsMediaSelected(mediaId, selected, multiple);
        }

        public void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected)
        {
            _track.SetAreMultipleMediasSelected(mediaIds, selected);
        }

        public void SetIsTransitionSelected(ObjectId transitionId, bool selected, bool multiple)
        {
            _track.SetIsTransitionSelected(transitionId, selected, multiple);
        }

        public void SetAreMultipleTransitionsSelected(List<ObjectId> transitionIds, bool selected)
        {
            _track.SetAreMultipleTransitionsSelected(transitionIds, selected);
        }

        /// <summary>
        /// default(ClearSelectionFlags) is the enum's zero value, so the gate is asked to clear
        /// with no flag set.
        /// </summary>
        public void ClearSelection()
        {
            _selectionGate.ClearSelection(default(ClearSelectionFlags));
        }

        public virtual void Unstitch(ObjectId mediaId, double stitchTime)
        {
            _track.UnstitchMedia(mediaId, stitchTime);
        }

        /// <summary>
        /// Lets a caller test a stitch at a given time before committing it with StitchMedia.
        /// </summary>
        public bool CanStitchMedia(ObjectId mediaId, long time)
        {
            return _track.CanStitch(mediaId, time);
        }

        public void StitchMedia(ObjectId mediaId, long time)
        {
            _track.StitchMedia(mediaId, time);
        }

        public void RemoveAllStitches()
        {
            _track.RemoveAllStitches();
        }

        public virtual void RenameMedia(ObjectId mediaId, string newDisplayName)
        {
            _track.RenameMedia(mediaId, newDisplayName);
        }

        public void UpdateMediaSource(ObjectId mediaID)
        {
            _track.UpdateMediaSource(mediaID);
        }

        /// <summary>
        /// Comparison is by reference, so only the exact instance passed in keeps its keyframe
        /// panel open; every other locked-open panel on this view is closed.
        /// </summary>
        public void CollapseAllOtherKeyframeDrawers(IMediaViewModel mediaToRemainOpen)
        {
            IEnumerable<IMediaViewModel> allMedia = _mediaProvider.AllMedia();
            foreach (IMediaViewModel media in allMedia)
            {
                if (media.IsKeyframePanelLockedOpen && media != mediaToRemainOpen)
                {
                    media.IsKeyframePanelLockedOpen = false;
                }
            }
        }

        /// <summary>
        /// Passing null closes all locked-open panels, because no media instance in the list equals
        /// null.
        /// </summary>
        public void CollapseAllKeyframeDrawers()
        {
            CollapseAllOtherKeyframeDrawers(null);
        }

        //using change args to update media
        private static void updateBaseFromChangeArgs(IMediaViewModel media, MediaChangedOnTrackEventArgs args)
        {
            // Copies only the four timing values; media types without a specialised updater get
            // nothing else from the change.
            media.MediaTimeDetails.SetTimeInformation(args.StartTimeOnTrack, args.Duration, args.Stretch, args.ParameterStartTime);
        }

        /// <summary>
        /// Decides whether a change from the engine alters the waveform, compared against the
        /// view's current values. It must run before updateBaseFromChangeArgs, because that call
        /// overwrites the times it compares. A change in Stretch returns true before any time is
        /// checked.
        /// </summary>
        private static bool getWaveformNeedsUpdate(MediaViewModelBase media, MediaChangedOnTrackEventArgs changeArgs)
        {
            if (media.Stretch != changeArgs.Stretch)
            {
                return true;
            }

            if (media.MediaTimeDetails.StartTimeWithOffset != changeArgs.StartTimeOnTrack)
            {
                return true;
            }

            if (media.MediaTimeDetails.Duration != changeArgs.Duration)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Extends the base check with ParameterStartTime and IsOnline. For example, with equal
        /// stretch, start and duration but ParameterStartTime moving from 0 to 30, the base check
        /// returns false and this one returns true.
        /// </summary>
        private static bool getWaveformNeedsUpdate(MediaViewModel media, MediaChangedOnTrackEventArgs changeArgs)
        {
            if (getWaveformNeedsUpdate((MediaViewModelBase)media, changeArgs))
            {
                return true;
            }

            if (media.MediaTimeDetails.ParameterStartTime != changeArgs.ParameterStartTime)
            {
                return true;
            }

            if (media.IsOnline != changeArgs.IsOnline)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The change check runs before updateBaseFromChangeArgs overwrites the times it compares.
        /// ParameterStartTime also becomes the host's start trim, and the display name is copied
        /// over.
        /// </summary>
        private void updateGroupFromChangeArgs(IMediaViewModel media, MediaChangedOnTrackEventArgs args)
        {
            GroupViewModel groupVM = media as GroupViewModel;
            bool waveformNeedsUpdate = getWaveformNeedsUpdate(groupVM, args);

            groupVM.MediaHostViewModel.MediaHostStartTrim = args.ParameterStartTime;

            updateBaseFromChangeArgs(media, args);

            groupVM.MediaHostViewModel.DisplayName = args.DisplayName;

            if (waveformNeedsUpdate)
            {
                _waveformProvider.UpdateWaveform(groupVM);
            }
        }

        /// <summary>
        /// Entry point for every engine change to a media item. It picks an updater by view model
        /// type, then refreshes markers and quizzes so they follow the new timing.
        /// </summary>
        private void MediaChangedOnTrackHandler(object sender, MediaChangedOnTrackEventArgs args)
        {
            try
            {
                IMediaViewModel media = MediaWithId(args.MediaId);
                if (media != null)
                {
                    // Type checks run in this order, so a view model matching more than one type
                    // takes the first matching branch.
                    if (media is MediaViewModel)
                    {
                        updateMediaFromChangeArgs(media, args);
                    }
                    else if (media is GroupViewModel)
                    {
                        updateGroupFromChangeArgs(media, args);
                    }
                    else if (media is StitchedMediaViewModel)
                    {
                        updateStitchedMediaFromChangeArgs(media, args);
                    }
                    else
                    {
                        updateBaseFromChangeArgs(media, args);
                    }

                    // Update markers any time we update media.
                    media.MarkerManager.UpdateMarkersForMedia(media);
                    media.QuizManager.UpdateQuizzesForMedia(media);
                    media.QuizManager.UpdateBlockedQuizzes();
                }
            }
            catch (Exception e)
            {
                // Any failure while updating is reported to the track as a message instead of
                // being thrown back into the engine's event.
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Compares first, then overwrites the times, then copies the online state. Running the
        /// comparison first matters, because it reads the old IsOnline and times.
        /// </summary>
        private void updateMediaFromChangeArgs(IMediaViewModel media, MediaChangedOnTrackEventArgs args)
        {
            MediaViewModel mediaViewModel = media as MediaViewModel;

            bool waveformNeedsUpdate = getWaveformNeedsUpdate(mediaViewModel, args);

            updateBaseFromChangeArgs(mediaViewModel, args);

            // Graphics media keep their current display name; every other media type takes the
            // engine's name.
            if (mediaViewModel.MediaType != MediaTypes.Graphics)
            {
                mediaViewModel.MediaHostViewModel.DisplayName = args.DisplayName;
            }

            mediaViewModel.IsOnline = args.IsOnline;

            if (waveformNeedsUpdate)
            {
                _waveformProvider.UpdateWaveform(mediaViewModel);
            }
        }

        /// <summary>
        /// Like updateMediaFromChangeArgs, but also replaces the stitch times and segment list, so
        /// the view matches the engine's current stitch layout.
        /// </summary>
        private void updateStitchedMediaFromChangeArgs(IMediaViewModel media, MediaChangedOnTrackEventArgs args)
        {
            StitchedMediaViewModel stitchedMediaVM = media as StitchedMediaViewModel;

            bool waveformNeedsUpdate = getWaveformNeedsUpdate(stitchedMediaVM, args);

            updateBaseFromChangeArgs(stitchedMediaVM, args);

            stitchedMediaVM.IsOnline = args.IsOnline;
            // Each stitch time is cast to long because UpdateStitchTimes receives a list of long
            // values.
            stitchedMediaVM.UpdateStitchTimes(args.StitchTimes.ConvertAll(time => (long)time));
            stitchedMediaVM.UpdateMediaSegments(args.MediaSegments);

            if (waveformNeedsUpdate)
            {
                _waveformProvider.UpdateWaveform(stitchedMediaVM);
            }
        }

        /// <summary>
        /// Only group view models care about this event; it sets the host's start trim from the
        /// engine's trim offset.
        /// </summary>
        private void GroupAddedHandler(object sender, GroupAddedArgs args)
        {
            try
            {
                IMediaViewModel media = MediaWithId(args.MediaId);

                // The negated type pattern is also true for null, so an unknown id and a non-group
                // media both return here.
                if(media is not GroupViewModel groupVM)
                {
                    return;
                }

                groupVM.MediaHostViewModel.MediaHostStartTrim = args.TrimOffset;
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Copies the placeholder note from the engine into the media's placeholder properties view
        /// model.
        /// </summary>
        private void PlaceholderMediaChangedHandler(object sender, PlaceholderMediaChangedArgs placeholderMediaChangedArgs)
        {
            try
            {
                IPlaceholderMediaPropertiesViewModel propertiesViewModel =
                MediaWithId(placeholderMediaChangedArgs.MediaId).PlaceholderMediaPropertiesViewModel;

                // Media without placeholder properties have nothing to update.
                if (propertiesViewModel == null)
                {
                    return;
                }

                propertiesViewModel.Note = placeholderMediaChangedArgs.Note;
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }
        /// <summary>
        /// Updates a transition view model from the engine: its model, name, style, type, direction
        /// and bypass state, its connected media, and finally its timing.
        /// </summary>
        private void TransitionChangedHandler(object sender, TransitionChangedArgs args)
        {
            try
            {
                var transition = _transitionProvider.TransitionFromId(args.MediaId);
                if (transition == null)
                {
                    return;
                }

                // The model transition is looked up by name; if no known transition has that name,
                // First throws and the catch below reports it.
                Transition modelTransition = _transitionManager.Transitions.First(t => t.Name == args.Name);
                transition.Transition = modelTransition;
                transition.DisplayName = args.Name;
                transition.TransitionStyle = args.Style;
                transition.TransitionType = args.Type;
                transition.IsReversed = args.IsReversed;
                transition.IsBypassed = args.IsBypassed;

                // When the transition moves to a different left media, the old left media's
                // RightTransition is cleared only if it still points at this transition, so a link
                // that was already taken over is not broken.
                if (transition.LeftConnectedMediaId != args.LeftMediaId)
                {
                    IMediaViewModel oldLeftMedia = _mediaProvider.MediaFromId(transition.LeftConnectedMediaId);
                    if (oldLeftMedia != null && oldLeftMedia.RightTransition == transition)
                    {
                        oldLeftMedia.RightTransition = null;
                    }

                    transition.LeftConnectedMediaId = args.LeftMediaId;
                }

                // The same rule applies on the right side, using the old right media's
                // LeftTransition.
                if (transition.RightConnectedMediaId != args.RightMediaId)
                {
                    IMediaViewModel oldRightMedia = _mediaProvider.MediaFromId(transition.RightConnectedMediaId);
                    if (oldRightMedia != null && oldRightMedia.LeftTransition == transition)
                    {
                        oldRightMedia.LeftTransition = null;
                    }

                    transition.RightConnectedMediaId = args.RightMediaId;
                }

                // Start time and duration are applied last, after the connections are settled.
                transition.SetStartTimeAndDuration(args.StartTime, args.Duration);
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// The engine's transition selection is applied to the transition view models.
        /// </summary>
        private void TransitionSelectionChangedHandler(object sender, TransitionSelectionChangedEventArgs args)
        {
            // An id with no transition view model is ignored; nothing here catches exceptions.
            if (_transitionProvider.TransitionFromId(args.MediaId) is { } transition)
                transition.IsSelected = args.IsSelected;
        }

        /// <summary>
        /// Only MediaViewModel instances can be callouts here; the display name comes from
        /// CalloutUINameProvider using the callout type, friendly name, id and timeline.
        /// </summary>
        private void CalloutChangedHandler(object sender, CalloutChangedArgs args)
        {
            try
            {
                if (MediaWithId(args.MediaId) is not MediaViewModel calloutMedia)
                {
                    return;
                }
                calloutMedia.CalloutType = args.Type;
                calloutMedia.MediaHostViewModel.DisplayName = CalloutUINameProvider.GetCalloutTimelineDisplayName(args.Type, args.FriendlyName, args.MediaId, _timeline);
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Builds an effect view model from the engine's event, with start and duration converted
        /// to frames, and attaches it to its parent media.
        /// </summary>
        private void AddEffect(EffectEventArgs args)
        {
            try
            {
                IMediaViewModel media = MediaWithId(args.MediaId);
                if (media == null)
                {
                    return;
                }

                // An effect already present under that id is not added twice, so a repeated Add
                // event has no effect.
                if (media.EffectWithId(args.EffectId) != null)
                {
                    return;
                }

                media.MediaEffects.Add(new EffectViewModel.EffectViewModel(_effectManager, 
                    _viewportInfoProvider, 
                    _timelineCommandProvider, 
                    _propertiesPanelVisualState,
                    _pixelsPerFrameProvider,
                    _projectRatesProvider)
                    {
                    ParentMediaId = args.MediaId,
                    EffectId = args.EffectId,
                    EffectModelName = args.EffectModelName,
                    EffectCategoryName = args.EffectCategoryName,
                    IsBypassed = args.IsBypassed,
                    ParametricStartFrame = TimeUnitsToFramesForEffect(args.StartTime),
                    ParametricDurationInFrames = TimeUnitsToFramesForEffect(args.Duration)
                    });
                // EffectBeingAdded is set only while an effect drag is in progress on this media.
                if (media.DragState != null && media.DragState.IsEffectDragging)
                {
                    media.EffectBeingAdded = true;
                }
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Removes the effect and clears both effect-added flags, so a drag that added an effect
        /// does not leave those flags set after the effect is gone.
        /// </summary>
        private void RemoveEffect(EffectEventArgs args)
        {
            try
            {
                IMediaViewModel media = MediaWithId(args.MediaId);
                if (media == null)
                {
                    return;
                }

                media.MediaEffects.Remove(args.EffectId);
                media.EffectBeingAdded = false;
                media.ShowEffectAdded = false;
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Applies new timing and bypass state, converted to frames, to an existing effect.
        /// </summary>
        private void ChangeEffect(EffectEventArgs args)
        {
            try
            {
                IMediaViewModel media = MediaWithId(args.MediaId);

                // Media whose parent is a stitched media are skipped, so their effects are not
                // changed through this path.
                if (media == null ||
                        media.ParentMedia is StitchedMediaViewModel)
                {
                    return;
                }

                media.MediaEffects.Change(args.EffectId, TimeUnitsToFramesForEffect(args.StartTime), args.IsBypassed, TimeUnitsToFramesForEffect(args.Duration));
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// Actions other than Add, Remove and Change fall through without doing anything.
        /// </summary>
        private void EffectEventHandler(object sender, EffectEventArgs args)
        {
            switch (args.EventAction)
            {
                case EffectEventAction.Add:
                    AddEffect(args);
                    break;

                case EffectEventAction.Remove:
                    RemoveEffect(args);
                    break;

                case EffectEventAction.Change:
                    ChangeEffect(args);
                    break;
            }
        }

        /// <summary>
        /// Only stitched media take this event; the engine's trim offset becomes the host's start
        /// trim.
        /// </summary>
        private void StitchInfoChangedHandler(object sender, StitchInfoChangedEventArgs args)
        {
            try
            {
                if (MediaWithId(args.MediaId) is not StitchedMediaViewModel stitchedMedia)
                {
                    return;
                }

                stitchedMedia.MediaHostViewModel.MediaHostStartTrim = args.TrimOffset;
            }
            catch (Exception e)
            {
                _track.ExceptionCaught(e.Message);
            }
        }

        /// <summary>
        /// The handler is invoked with this manager as the sender and a new TrimmingEventArgs for
        /// each call.
        /// </summary>
        protected virtual void OnTrimStateChanged(bool isTrimming)
        {
            if (TrimStateChanged != null)
            {
                var ea = new TrimmingEventArgs { IsTrimming = isTrimming };
                TrimStateChanged(this, ea);
            }
        }
        /// <summary>
        /// Unknown ids are ignored. Gain is stored on the view model at once, and the waveform
        /// layout is rebuilt for every attribute type, not only gain.
        /// </summary>
        private void DoubleAttributeChangedHandler(object sender, DoubleAttributeChangedEventArgs args)
        {
            IMediaViewModel media = MediaWithId(args.MediaId);
            if (media == null)
            {
                return;
            }

            //update instantly for ui
            if(args.AttributeType == AttributeType.A_GAIN)
            {
                media.Gain = args.Value;
            }

            media.UpdateWaveformLayout();
        }

        /// <summary>
        /// All selected transitions receive the same flag. For example, with three selected and two
        /// bypassed the flag is false on all three; with every one bypassed it is true. An empty
        /// selection sets nothing.
        /// </summary>
        public void UpdateAreAllSelectedTransitionsDisabled()
        {
            var selectedTransitions = _transitionProvider.SelectedTransition();
            bool allBypassed = selectedTransitions.All(transition => transition.IsBypassed);

            foreach (var transition in selectedTransitions)
            {
                transition.AreAllSelectedTransitionsDisabled = allBypassed;
            }
        }

        /// <summary>
        /// Converts engine time units to frames using the project's duration per frame.
        /// long.MaxValue and the negative constant below are returned unchanged rather than
        /// converted.
        /// </summary>
        private long TimeUnitsToFramesForEffect(long time)
        {
            if(time == long.MaxValue ||
                time == -134217728L)
            {
                return time;
            }
            return TimeHelper.TimeUnitsToFrame(time, _projectRatesProvider.DurationPerFrame);
        }

        /// <summary>
        /// Renames every media whose FileName exactly matches oldFileName (an ordinal,
        /// case-sensitive string comparison). Each item is tested before it is renamed, so renaming
        /// during the loop does not skip any item.
        /// </summary>
        public void UpdateMediasFileName(string oldFileName, string newFileName)
        {
            IEnumerable<IMediaViewModel> allMedia = _mediaProvider.AllMedia();
            IEnumerable<IMediaViewModel> projectAssetMedias = allMedia.Where(m => m.FileName == oldFileName);
            foreach(var media in projectAssetMedias)
            {
                media.FileName = newFileName;
            }
        }

        /// <summary>
        /// A null media returns false without asking the timeline.
        /// </summary>
        public bool IsDynamicCaptionVisualizerCallout(IMediaViewModel media)
        {
            return media != null && _timeline.IsDynamicCaptionVisualizerCallout(media.MediaId);
        }

        /// <summary>
        /// Only injected services are kept here; no mutable state is stored, so view model state
        /// lives in the providers' objects.
        /// </summary>
        private readonly ITrack _track;
        private readonly ITimeline _timeline;
        private readonly ISelectionGate _selectionGate;
        private readonly IMediaProvider _mediaProvider;
        private readonly ITransitionProvider _transitionProvider;
        private readonly IWaveformProvider _waveformProvider;
        private readonly IViewportInfoProvider _viewportInfoProvider;
        private readonly ITimelineCommandProvider _timelineCommandProvider;
        private readonly IEffectManager _effectManager;
        private readonly ITransitionManager _transitionManager;
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualState;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IEventAggregator _eventAggregator;
    }
}
