/*
 * Declares the contract a timeline track service offers the WPF layer: change notifications as
 * events, and commands on tracks, media, transitions, animations, keyframes, captions and
 * stitches, all addressed by ObjectId. Interactive edits are split into start, update and end
 * calls (trim, keyframe drag, duration drag, range drags, clip speed, effect), so an implementer
 * can keep gesture state between them and callers are expected to keep that order. Queries such as
 * CanStitch or CanEdgeExtendFrame are declared next to the commands they go with. Only signatures
 * are declared here.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.PlaceholderMedia;
using AnimationType = InteropDependencies.Animations.AnimationType;
using InterpolaterType = InteropDependencies.Animations.InterpolaterType;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFCommonFiles.Interfaces
{
    public interface ITrack
    {
        /// <summary>
        /// Each event has its own argument type, so a subscriber picks the exact change it needs.
        /// The path-edit events share one argument type for media and cursor keyframes being added,
        /// removed or changed.
        /// </summary>
        event EventHandler<TrackChangedEventArgs> TrackChanged;
        event EventHandler<TrackHiddenChangedEventArgs> TrackHiddenChanged;
        event EventHandler<TrackLockedChangedEventArgs> TrackLockedChanged;
        event EventHandler<TrackMatteModeChangedEventArgs> TrackMatteModeChanged;
        event EventHandler<TrackIsMagneticChangedEventArgs> TrackIsMagneticChanged;
        event EventHandler<TrackIsSoloChangedEventArgs> TrackIsSoloChanged;
        event EventHandler<MediaAddedToTrackEventArgs> MediaAddedToTrack;
        event EventHandler<MediaRemovedFromTrackEventArgs> MediaRemovedFromTrack;
        event EventHandler<MediaMovedToTrackEventArgs> MediaMovedToTrack;
        event EventHandler<MediaChangedOnTrackEventArgs> MediaChangedOnTrack;
        event EventHandler<CursorClicksLoadedArgs> CursorClicksLoaded;
        event EventHandler<TimelineMediaEventArgs> AutoAppliedSmartFocusToMedia;
        event EventHandler<AnimationEventArgs> AnimationEvent;
        event EventHandler<CalloutChangedArgs> CalloutChanged;
        event EventHandler<TransitionChangedArgs> TransitionChanged;
        event EventHandler<GroupChangedArgs> GroupChanged;
        event EventHandler<InteropDependencies.Timeline.Tracks.GroupAddedArgs> GroupAdded;
        event EventHandler<PlaceholderMediaChangedArgs> PlaceholderMediaChanged;
        event EventHandler<KeyframeRemovedEventArgs> KeyframeRemoved;
        event EventHandler<KeyframeMovedEventArgs> KeyframeMoved;
        event EventHandler<DoubleKeyframeAddedEventArgs> DoubleKeyframeAdded;
        event EventHandler<DoubleKeyframeChangedEventArgs> DoubleKeyframeChanged;
        event EventHandler<DoubleAttributeChangedEventArgs> DoubleAttributeChanged;
        event EventHandler<MediaWaveformIdEventArgs> MediaWaveformIdChanged;
        event EventHandler<EffectEventArgs> EffectEvent;
        event EventHandler<CaptionAddedEventArgs> CaptionAdded;
        event EventHandler<CaptionsAddedEventArgs> CaptionsAdded;
        event EventHandler<CaptionsRemovedEventArgs> CaptionsRemoved;
        event EventHandler<CaptionKeyframeMovedEventArgs> CaptionKeyframeMoved;
        event EventHandler<CaptionKeyframeChangedEventArgs> CaptionKeyframeChanged;
        event EventHandler<StitchInfoChangedEventArgs> StitchInfoChanged;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> MediaPathKeyframesAdded;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> MediaPathKeyframesRemoved;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> MediaPathKeyframesChanged;
        event EventHandler<InteropDependencies.CursorImage.CursorImagesEventArgs> CursorImagesUpdated;
        event EventHandler<InteropDependencies.CursorImage.CursorImagesFrameChangedEventArgs> CursorImagesFrameChanged;
        event EventHandler<InteropDependencies.DynamicCaption.DynamicCaptionWordsUpdatedEventArgs> DynamicCaptionWordsUpdated;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> CursorPathKeyframesAdded;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> CursorPathKeyframesRemoved;
        event EventHandler<InteropDependencies.PathEdit.PathEditKeyframeEventArgs> CursorPathKeyframesChanged;

        /// <summary>
        /// The reporter arrives as a raw IntPtr, so nothing in the type is checked at this
        /// boundary.
        /// </summary>
        void SetReporter(IntPtr reporter);

        /// <summary>
        /// Media and assets share one signature: the caller passes a mixer, a suggested track and a
        /// start offset, and learns which objects were created from the returned CreatedObjectIds.
        /// </summary>
        CreatedObjectIds AddMediasToTrack(ObjectId mixerId, ObjectId suggestedTrackId, long offset, string[] files);

        CreatedObjectIds AddAssetsToTrack(ObjectId mixerId, ObjectId suggestedTrackId, long offset, string[] files);

        CreatedObjectIds AddCalloutToTrack(ObjectId trackId, long offset, string fileName, string calloutType, string themeId);

        /// <summary>
        /// Transitions can be added to the current selection or to one media by id;
        /// IsValidMediaForTransitionSelected is the selection-side check declared with them.
        /// </summary>
        void AddTransitionToSelectedMedia(string transitionName, TransitionPosition pos);
        void AddTransitionToMedia(ObjectId mediaId, string transitionName, TransitionPosition pos);
        bool IsValidMediaForTransitionSelected();
        void AddTransitionToSelectedMedias(string transitionName);


        void RemoveMedias(List<ObjectId> mediaIds);

        /// <summary>
        /// The shorter overload leaves out applyToGroups, so how it treats groups is up to the
        /// implementer.
        /// </summary>
        void SetTrackLocked(ObjectId trackId, bool locked, bool applyToGroups);
        void SetTrackLocked(ObjectId trackId, bool locked);

        void SetTrackHidden(ObjectId trackId, bool hidden, bool applyToGroups);
        void SetTrackHidden(ObjectId trackId, bool hidden);

        void SetTrackMatteMode(ObjectId trackId, MatteModes matteMode);

        void SetTrackIsMagnetic(ObjectId trackId, bool isMagnetic);

        /// <summary>
        /// The List overload takes applyToGroups and the IEnumerable overload does not, so the
        /// argument count picks the overload: a List passed with two arguments binds to the
        /// IEnumerable version.
        /// </summary>
        void SetTracksIsSolo(List<ObjectId> trackIds, bool isSolo, bool applyToGroups);
        void SetTracksIsSolo(IEnumerable<ObjectId> trackIds, bool isSolo);

        // Animations

        void AddAnimationDragDropToMedia(ObjectId mediaId, InteropDependencies.Animations.CannedAnimationType animationType, long globalTime);

        /// <summary>
        /// AnimationDrop and RemoveAllAnimationDragDrops take no ids, so the pending drag-drop
        /// begun by AddAnimationDragDropToMedia has to be held by the implementer between calls.
        /// </summary>
        void AnimationDrag(ObjectId mediaId, long newTime);

        void AnimationDrop();

        void RemoveAllAnimationDragDrops();

        bool IsValidMediaForAddAnimation(ObjectId mediaId);
        bool IsValidMediaForCursorEffect(ObjectId mediaId);

        ObjectId GetActiveAnimation(ObjectId mediaId, long globalTime);

        ObjectId GetPrimaryAnimationId();


        // Zoom Stuff

        void ApplyOneToOneScaling();

        void ExpandZoomTrackerToFitMedias(bool recordAnimations, bool useSelection);

        // Selections
        void SetIsTransitionSelected(ObjectId mediaId, bool selected, bool multiple);

        /// <summary>
        /// Single-item selection calls carry a multiple flag, while SetAreMultipleMediasSelected
        /// applies one selected value to a whole list.
        /// </summary>
        void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple);

        void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected);

        void SetKeyframeIsSelected(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool selected, bool multiple);

        void ClearSelectedKeyframes();

        void SetIsGroupExpanded(ObjectId mediaId, bool expanded);

        // Trimming

        void StartTrim(ObjectId mediaId, DragPosition dragPosition);

        /// <summary>
        /// A trim runs StartTrim, any number of DragTrim calls, then EndTrim; the one-argument
        /// EndTrim leaves out success, so its outcome is up to the implementer.
        /// </summary>
        void DragTrim(ObjectId mediaId, DragPosition dragPosition, long trimAmount);

        void EndTrim(ObjectId mediaId, bool success);
        void EndTrim(ObjectId mediaId);
        void SetAreMultipleTransitionsSelected(List<ObjectId> transitionIds, bool selected);

        void RenameMedia(ObjectId mediaId, string displayName);

        // Keyframes

        void StartKeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType);

        /// <summary>
        /// StartKeyframeDrag names the keyframe, but EndKeyframeDrag gets only its type, so the
        /// implementer tracks which keyframe is being dragged.
        /// </summary>
        void KeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, long newTime);

        void EndKeyframeDrag(AnimationType keyframeType);

        void StartDurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool isStart);

        /// <summary>
        /// Duration drags take newTime as a double, unlike the long times of keyframe drags.
        /// isStart is passed to the start and drag calls, but EndDurationDrag leaves it out.
        /// </summary>
        void DurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, double newTime, bool isStart);

        void EndDurationDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType);

        void DoubleKeyframeDrag(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, long newTime, double value);

        void AddDoubleKeyframeToMedia(ObjectId mediaId, AnimationType type, long offset);

        void RemoveKeyframeFromMedia(ObjectId mediaId, ObjectId keyframeId, AnimationType type);

        void StartDoubleKeyframeRangeDrag();

        /// <summary>
        /// Each update names a media, a left and right keyframe and a double delta, while the start
        /// and end calls take no ids, so one gesture can cover updates to several medias.
        /// </summary>
        void DragDoubleKeyframeRangeForMedia(ObjectId mediaId, AnimationType keyframeType, ObjectId leftKeyframeId, ObjectId rightKeyframeId, double delta);

        void EndDoubleKeyframeRangeDrag();

        void StartDoubleKeyframeRangeSelectionDrag(ObjectId mediaId, AnimationType kfType, long globalStartTime, long duration);

        void DragDoubleKeyframeRangeSelectionForMedia(ObjectId mediaId, AnimationType kfType, long globalStartTime, long duration, double delta);

        void EndDoubleKeyframeRangeSelectionDrag(bool continueDrag);

        void StartCaptionKeyframeDrag();
        void CaptionKeyframeDrag(ObjectId mediaId, ObjectId captionKeyframeId, long newTime);
        void EndCaptionKeyframeDrag();

        bool CanExtendFrameAtPlayhead();

        void ExtendFrameAtPlayhead();

        void RemoveAllStitches();

        /// <summary>
        /// The overload without mediaId matches EdgeExtendFrame, which also takes no media; the
        /// other overload asks about a named media.
        /// </summary>
        bool CanEdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);
        bool CanEdgeExtendFrame(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode);

        void EdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);

        /// <summary>
        /// Brackets an edge frame extension during a trim; successful tells whether to keep it.
        /// </summary>
        void StartExtendFrame();

        void EndExtendFrame(bool successful);

        /// <summary>
        /// A drag from outside entered or left the timeline.
        /// </summary>
        void OnDragEnterTimeline();

        void OnDragLeaveTimeline();

        void RenameTrack(ObjectId trackId, string newName);
        void ChangeTrackHeight(ObjectId trackId, double newHeight);

        bool IsCaptionVisible(ObjectId mediaId, ObjectId captionId);
        void SplitCaption(ObjectId mediaId, ObjectId captionId);
        bool CanMergeCaptionWithPrevious(ObjectId fromMediaId, ObjectId fromCaptionId);
        void MergeCaptionWithPrevious(ObjectId fromMediaId, ObjectId fromCaptionId);
        void DeleteCaptionText(ObjectId mediaId, ObjectId captionId);
        void StartModifyingMediaClipSpeed(ObjectId mediaId);
        /// <summary>
        /// Clip speed and effect edits follow the same start, update, end pattern; each update
        /// passes a long offset and a DragPosition.
        /// </summary>
        void ModifyMediaClipSpeed(ObjectId mediaId, long offset, DragPosition dragPosition);
        void EndModifyingMediaClipSpeed();
        void StartModifyingMediaEffect(ObjectId mediaId, ObjectId effectId);
        void ModifyMediaEffect(ObjectId mediaId, ObjectId effectId, long offset, DragPosition dragPosition);
        void EndModifyingMediaEffect(ObjectId mediaId, ObjectId effectId);

        void ExceptionCaught(string message);

        void UpdateMediaSource(ObjectId mediaId);

        /// <summary>
        /// Stitch positions are doubles, while most other times here are long. CanStitch and
        /// CanUnstitch are the checks declared with StitchMedia and UnstitchMedia.
        /// </summary>
        void UnstitchMedia(ObjectId mediaId, double stitchTime);
        bool CanUnstitch(ObjectId mediaId);
        void StitchMedia(ObjectId mediaId, double offset);
        bool CanStitch(ObjectId mediaId, double offset);

        /// <summary>
        /// One interpolater type is passed for the whole list of keyframe ids.
        /// </summary>
        void SetInterpolaterOnKeyframe(List<ObjectId> keyframeIDs, InterpolaterType interpType);
        int GetZoomScaleFactor();
        void PasteAtTrack(ObjectId trackId, long startTime);
    }
}
