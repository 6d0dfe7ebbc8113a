/*
 * Declares the timeline contract and extends IUncertain. A large set of events reports changes to
 * selection, markers, quizzes, the playhead, play state, mixers, transitions, keyframes and
 * command history, while methods edit the timeline. Many edits come as a bool Can… query beside a
 * void action of the same name. Drags are split into start, update and end calls for media,
 * markers, quizzes, effects and playhead ripple, and several of these calls omit the ids given at
 * start, so an implementation has to keep that state between the calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Annotations;
using InteropDependencies.Animations;
using InteropDependencies.Effects;
using InteropDependencies.Thumbnail;
using InteropDependencies.Timeline;
using QuickProperties = InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using CannedAnimationType = InteropDependencies.Animations.CannedAnimationType;
using ClearSelectionFlags = InteropDependencies.Timeline.ClearSelectionFlags;
using EffectType = InteropDependencies.Effects.EffectType;
using MovePlayheadContext = InteropDependencies.Timeline.MovePlayheadContext;
using ReplaceMediaOptions = InteropDependencies.ReplaceMediaOptions;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// ThumbnailLoaded and GetCurrentDimensions appear here with the same signatures as on
    /// IPropertiesPanel.
    /// </summary>
    public interface ITimeline : IUncertain
    {                
        event EventHandler<CommandHistoryEventArgs> CommandHistoryChanged;
        event EventHandler<CopyPasteErrorEventArgs> CopyPasteError;
        event EventHandler<HighFrameRateMessageEventArgs> HighFrameRateMediaAdded;
        event EventHandler<MediaDurationRequestEventArgs> MediaDurationRequest;
        event EventHandler<MediaSelectionChangedEventArgs> MediaSelectionChanged;
        event EventHandler<DoubleClickOnCanvasMediaEventArgs> DoubleClickOnCanvasMedia;

        // marker related events
        event EventHandler<ParameterAddedToTimelineEventArgs> MarkerAddedToTimeline;
        event EventHandler<ParameterRemovedFromTimelineEventArgs> MarkerRemovedFromTimeline;
        event EventHandler<ParameterChangedOnTimelineEventArgs> MarkerChangedOnTimeline;
        event EventHandler<ParameterMovedEventArgs> MarkerMovedOnTimeline;
        event EventHandler<ParameterAddedToMediaEventArgs> MarkerAddedToMedia;
        event EventHandler<ParameterRemovedFromMediaEventArgs> MarkerRemovedFromMedia;
        event EventHandler<ParameterChangedOnMediaEventArgs> MarkerChangedOnMedia;
        event EventHandler<ParameterMovedOnMediaEventArgs> MarkerMovedOnMedia;
        event EventHandler<ParameterSelectionChangedEventArgs> MarkerSelectionChanged;
        event EventHandler<MediaParameterSelectionChangedEventArgs> MediaMarkerSelectionChanged;

        // quiz related events
        event EventHandler<ParameterAddedToTimelineEventArgs> QuizAddedToTimeline;
        event EventHandler<ParameterAddedToMediaEventArgs> QuizAddedToMedia;
        event EventHandler<ParameterMovedEventArgs> QuizMovedOnTimeline;
        event EventHandler<ParameterMovedOnMediaEventArgs> QuizMovedOnMedia;
        event EventHandler<ParameterRemovedFromTimelineEventArgs> QuizRemovedFromTimeline;
        event EventHandler<ParameterChangedOnTimelineEventArgs> QuizChangedOnTimeline;
        event EventHandler<ParameterRemovedFromMediaEventArgs> QuizRemovedFromMedia;
        event EventHandler<ParameterChangedOnMediaEventArgs> QuizChangedOnMedia;
        event EventHandler<ParameterSelectionChangedEventArgs> QuizSelectionChanged;
        event EventHandler<MediaParameterSelectionChangedEventArgs> MediaQuizSelectionChanged;

        // other events
        event EventHandler<WaveFormLoadEventArgs> WaveFormLoaded;
        event EventHandler<ThumbnailLoadedEventArgs> ThumbnailLoaded;
        event EventHandler<MediaBeingAddedChangedEventArgs> BrandNewMediaBeingAddedChanged;
        event EventHandler<TimelineDurationEventArgs> TimelineDurationChanged;
        event EventHandler<TimelinePlayStateEventArgs> TimelinePlayStateChanged;
        /// <summary>
        /// MixerAdded and MixerRemoved share MixerEventArgs.
        /// </summary>
        event EventHandler<MixerEventArgs> MixerAdded;
        event EventHandler<MixerEventArgs> MixerRemoved;
        event EventHandler<PlayHeadEventArgs> PlayHeadChanged;
        event EventHandler<SelectedRangeChangedEventArgs> SelectedRangeChanged;
        event EventHandler<PlayheadSelectorsAttachedEventArgs> PlayheadSelectorsAttached;
        event EventHandler<SmartFocusRequestEventArgs> SmartFocusRequest;
        /// <summary>
        /// Effect selection reuses MediaParameterSelectionChangedEventArgs, the same type as media
        /// marker and media quiz selection.
        /// </summary>
        event EventHandler<MediaParameterSelectionChangedEventArgs> EffectSelectionChanged;
        event EventHandler<TransitionSelectionChangedEventArgs> TransitionSelectionChanged;
        event EventHandler<DraggingToTimelineTransitionChangedEventArgs> DraggingToTimelineTransitionChanged;
        event EventHandler<KeyframeSelectionChangedEventArgs> KeyframeSelectionChanged;
        event EventHandler<TimelineResetEventArgs> TimelineReset;
        
        /// <summary>
        /// The reporter is passed as a raw IntPtr, so the type system does not check what it points
        /// to.
        /// </summary>
        void SetReporter(IntPtr reporter);

        void ResetTimeline();

        /// <summary>
        /// Every time, frame and position argument in this interface is a long, apart from the
        /// placeholder durations, which come in seconds as a double or in milliseconds as an int.
        /// </summary>
        void SetPlayHeadPosition(long position);
        /// <summary>
        /// Split, cut, copy and paste each pair a bool query with a void action; the action reports
        /// nothing back.
        /// </summary>
        bool CanSplitAtPlayheadPosition();
        void SplitAtPlayheadPosition();
        bool CanSplitAllAtPlayheadPosition();
        void SplitAllAtPlayheadPosition();

        bool CanCutAtPlayheadPosition();
        void CutAtPlayheadPosition();

        bool CanCopyAtPlayheadPosition();
        void CopyAtPlayheadPosition();
        bool CanPaste();
        void PasteAtPlayheadPosition();
        void VerifyProject();

        /// <summary>
        /// Four overloads: by label and mixer; by seconds and Size, returning CreatedObjectIds,
        /// optionally placed on a given track and position; and by milliseconds. For example, a
        /// 2.5-second placeholder is 2.5 in the double overload and 2500 in the int one.
        /// </summary>
        void AddPlaceholder(string label, ObjectId mixerId);
        CreatedObjectIds AddPlaceholder(string label, string metaDataIdentifier, double durationInSeconds, Size dimensions);
        CreatedObjectIds AddPlaceholder(string label, string metaDataIdentifier, double durationInSeconds, Size dimensions, ObjectId trackId, long trackPosition);
        /// <summary>
        /// Adds a placeholder of the given length in milliseconds at the playhead.
        /// </summary>
        void AddPlaceholder(string label, string metaDataIdentifier, int durationMs);

        /// <summary>
        /// Effects and visual properties are copied and pasted separately, and only PasteEffects
        /// returns a list of ObjectId.
        /// </summary>
        bool CanCopyEffects();
        void CopyEffects();
        bool CanPasteEffects();
        List<ObjectId> PasteEffects();

        bool CanCopyVisualProperties();
        void CopyVisualProperties();
        bool CanPasteVisualProperties();
        void PasteVisualProperties();

        // Gets the current project media dimensions.  Returns true if the dimensions were set.
        bool GetCurrentDimensions(ref int width, ref int height);

        /// <summary>
        // Methods to support drag/drop media into the timeline
        /// </summary>
        bool StartDrag(ObjectId mediaId);
        void UpdateDrag(ObjectId currentTrackId, long time);
        void RippleInsertUpdateDrag(ObjectId currentTrackId, long time);
        /// <summary>
        /// One call creates temporary tracks for a drag; the other marks tracks given by id as
        /// temporary.
        /// </summary>
        void AddTemporaryTracksForDrag();
        void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds);
        void EndDrag(bool dragSuccess);
        /// <summary>
        /// Takes the media and transition ids and an insertAtBeginning flag, and returns bool.
        /// </summary>
        bool UpdateTransitionDragToTimeline(ObjectId mediaIdWithTransition, ObjectId transitionId, bool insertAtBeginning);
        void ApplySmartFocusDragDrop(ObjectId mediaId);

        // marker specific operations
        void StartMarkerDrag();
        /// <summary>
        /// StartMarkerDrag and EndMarkerDrag take no ids; only the moves in between name the
        /// marker, and the media when there is one, with a new long time.
        /// </summary>
        void MarkerDragOnTimeline(ObjectId markerId, long newTime);
        void MarkerDragOnMedia(ObjectId mediaId, ObjectId markerId, long newTime);
        void EndMarkerDrag();

        /// <summary>
        // Methods to support snapping media with click drag
        /// </summary>
        void PrepareForSnapping(SnapDragContext context, long snapRadius);
        /// <summary>
        /// Only PrepareForSnapping receives the SnapDragContext and snapRadius. The snap queries
        /// take at most a time plus invertSnapBehavior, so they rely on the state that call
        /// prepared.
        /// </summary>
        IEnumerable<SnapContext> GetDragSnapPointsAtTime(long time, bool invertSnapBehavior);
        IEnumerable<SnapContext> GetDragSnapPointsOnSelectedMedia(bool invertSnapBehavior);
        IEnumerable<SnapContext> GetDragSnapPointsOnDraggingAnimations(bool invertSnapBehavior);
        void DragFinished();

        void MovePlayhead(MovePlayheadContext mpContext);

        // marker operations
        void AddMarkerToTimeline(long time);
        /// <summary>
        /// Markers are added by time and removed by id; the media forms take an extra media id.
        /// </summary>
        void RemoveMarkerFromTimeline(ObjectId markerId);
        void AddMarkerToMedia(ObjectId mediaId, long time);
        void RemoveMarkerFromMedia(ObjectId mediaId, ObjectId markerId);
        void SelectMarker(ObjectId markerId, bool isSelected, bool multiple);
        void SelectMarker(ObjectId mediaId, ObjectId markerId, bool isSelected, bool multiple);
        void ClearMarkerSelection();        

        // removes markers from the timeline and from medias
        void RemoveMarkers(IEnumerable<ObjectId> markerIds);   
        void RemoveAllMarkersFromSelectedMedia();
        bool CanSplitAtAllMarkers();
        void SplitAtAllMarkers();

        void RemoveAllTransitionsOnSelectedMedia();

        // quiz operations
        void AddQuizToTimeline(long time);
        /// <summary>
        /// Unlike marker drags, quiz drags pass the quiz id, and for media the media id too, at
        /// start, at each move and at end.
        /// </summary>
        void RemoveQuizFromTimeline(ObjectId quizId);
        void AddQuizToMedia(ObjectId mediaId, long time);
        void AddQuizToSelectedMedia();
        bool CanAddQuizToSelectedMedia();
        void RemoveQuizFromMedia(ObjectId mediaId, ObjectId quizId);
        void StartQuizDragOnTimeline(ObjectId quizId);
        void QuizDragOnTimeline(ObjectId quizId, long newTime);
        void EndQuizDragOnTimeline(ObjectId quizId);
        void StartQuizDragOnMedia(ObjectId mediaId, ObjectId quizId);
        void QuizDragOnMedia(ObjectId mediaId, ObjectId quizId, long newTime);
        void EndQuizDragOnMedia(ObjectId mediaId, ObjectId quizId);
        void SelectQuiz(ObjectId quizId, bool isSelected, bool multiple);
        void SelectQuiz(ObjectId mediaId, ObjectId quizId, bool isSelected, bool multiple);
        void ClearQuizSelection();
        void RemoveAllQuizzesFromSelectedMedia();
        void RemoveQuizzes(IEnumerable<ObjectId> quizIds);

        // callout operations
        void AddCalloutToTimeline(ObjectId mixerId, string filePath, string typeName, string themeId);
        /// <summary>
        /// Takes only a mixer id, so the callout file is not passed in; SetLastUsedCallout is the
        /// member here that takes a file path and type.
        /// </summary>
        void AddLastUsedCalloutToTimeline(ObjectId mixerId);
        void SetLastUsedCallout(string filePath, string fileType);

        /// <summary>
        /// Replacement by callout file, asset name or placeholder name takes no target id;
        /// ReplaceMediaOnTimeline instead names its target media and takes a collection of
        /// replacement ids.
        /// </summary>
        void ReplaceSelectedMediaOnTimelineWithCallout(string filePath, string typeName, string themeId);
        void ReplaceSelectedMediaOnTimelineWithAsset(string replacementAssetName, ReplaceMediaOptions replaceMediaOption);
        void ReplaceMediaOnTimeline(ObjectId mediaOnTrackId, IEnumerable<ObjectId> replacementMediaIds, ReplaceMediaOptions replaceMediaOptions);
        void ReplaceSelectedMediaOnTimelineWithPlaceholder(string replacementPlaceholderName);

        // effect operations
        void SelectEffect(ObjectId mediaId, ObjectId effectId, EffectType effectType, bool isSelected, bool multiple);
        void ClearEffectSelection();
        void SetSelectedEffectsBypassAttributeValues(bool isBypassed);
        /// <summary>
        /// RemoveEffects takes a concrete List of EffectInfo, while RemoveMarkers and RemoveQuizzes
        /// take an IEnumerable of ids.
        /// </summary>
        void RemoveEffects(List<EffectInfo> effectInfoList);
        void RemoveEffectsOfType(EffectType effectType);
        /// <summary>
        /// Both add methods return a List of ObjectId.
        /// </summary>
        List<ObjectId> AddEffectToSelectedMedia(string effectFilePath);
        List<ObjectId> AddClipSpeedToSelectedMedia();
        bool IsValidMediaForEffect(ObjectId mediaId, EffectType effectType);
        /// <summary>
        /// The model-name overloads mirror the EffectType ones, as they do in IPropertiesPanel.
        /// </summary>
        void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool isSelected, bool multiple);
        bool IsValidMediaForEffect(ObjectId mediaId, string effectModelName);
        List<ObjectId> GetParentMediaOfAllSelectedEffects();
        bool IsAnyEffectSelected();
        /// <summary>
        /// EnterMedia names the media, the effect file and a global time; OverMedia takes only a
        /// new time, and Drop and LeaveMedia take nothing, so the entered media and file have to be
        /// kept between these calls.
        /// </summary>
        void DragDropEffect_EnterMedia(ObjectId mediaId, string effectFilePath, long globalTime);
        void DragDropEffect_OverMedia(long newTime);
        void DragDropEffect_Drop();
        void DragDropEffect_LeaveMedia();

        /// <summary>
        /// The audio keyframe drag has only enter and leave; AddAudioKeyframeEffectToSelectedMedia
        /// is the direct form without a drag.
        /// </summary>
        void DragDropAudioKeyframeEffect_EnterMedia(ObjectId mediaId, EffectType effectType);
        void DragDropAudioKeyframeEffect_LeaveMedia();
        void AddAudioKeyframeEffectToSelectedMedia(EffectType effectType);

        // selection context operations
        void SetSelectionStartFrame(long frame);
        void SetSelectionEndFrame(long frame);
        void AttachSelectionStartToPlayhead(bool attach);
        void AttachSelectionEndToPlayhead(bool attach);

        List<ObjectId> GetSelectedMedia();  
        bool IsAnyMediaSelected();
        void RemoveSelectedItems(bool ripple);
        /// <summary>
        /// The playhead time is passed in as a long, not read from the timeline by this signature.
        /// </summary>
        void SelectAllMedia(long playheadTime);
        void ClearSelection(ClearSelectionFlags clearSelectionFlags);
        bool IsPlayheadOverMedia(bool includeStart, bool includeEnd);
        void SetPlayheadRangeToMediaStartOrEnd(bool setStart);

        /// <summary>
        /// Both overloads take default quick property names keyed by QuickPropertyType; only this
        /// one also takes shouldCreateAutoQuickProperties.
        /// </summary>
        void GroupSelectedItems(bool shouldCreateAutoQuickProperties, Dictionary<QuickProperties.QuickPropertyType, string> defaultQuickPropertyNames);
        void GroupSelectedItems(Dictionary<QuickProperties.QuickPropertyType, string> defaultQuickPropertyNames);
        void UngroupSelectedItems();
        bool CanGroupSelectedItems();
        bool IsGroupSelected();
        /// <summary>
        /// Groups can be resized in three ways: to the canvas size, to the visible size, or to an
        /// explicit Size. GetSelectedGroupSize returns a Size.
        /// </summary>
        void ResizeSelectedGroupsToCanvasSize();
        void ResizeSelectedGroupsToVisibleSize();
        void ResizeSelectedGroups(Size size);
        Size GetSelectedGroupSize();
       
        void StitchSelectedItems();
        bool CanStitchSelectedItems();

        void Undo();
        void Redo();

        bool CanApplySmartFocus();
        void ApplySmartFocus();
        bool CanApplySmartFocusToTimeline();
        void ApplySmartFocusToTimeline();

        //remove all audio points
        bool CanRemoveAllAudioPoints(bool usePlayheadSelection);
        /// <summary>
        /// Both the check and the action take the same usePlayheadSelection flag.
        /// </summary>
        void RemoveAllAudioPoints(bool usePlayheadSelection);

        //adjust volume
        bool CanAdjustVolume();

        //Silence Audio
        void SilenceAudio();

        // animation operations
        void RemoveAllAnimationsOnSelectedMedia();
        void UnlinkAudio();
        bool CanUnlinkAnySelected();
        /// <summary>
        /// Takes fullOverlap, while IPropertiesPanel.ChangeTransitionStyle takes useTrimmedContent.
        /// </summary>
        void ChangeTransitionStyle(bool fullOverlap);
        void ChangeTransitionReverseFlag(bool isReversed);

        // adding new animations
        void AddAnimationAtPlayhead(CannedAnimationType type);

        // loads the waveform clip
        void LoadWaveform(ObjectId waveformId);
        /// <summary>
        /// Both loads return void; WaveFormLoaded and ThumbnailLoaded are the events whose argument
        /// types match them.
        /// </summary>
        void LoadThumbnailForMedia(ObjectId mediaId, string requestSource);

        void ChangeMediaDuration(List<ObjectId> mediaIds, long duration);
        /// <summary>
        /// One duration applied to a list of media, or one id and Range&lt;long&gt; pair for each
        /// media.
        /// </summary>
        void ChangeMediaDuration(IEnumerable<(ObjectId MediaId, Range<long> ParametricRange)> durationChanges);

        // passes exception called from PresenterManager to asl.log
        void ExceptionCaught(string message);

        // playhead ripple editing operations
        void PlayheadRippleDragStart();
        /// <summary>
        /// The delta call takes no argument, so the amount of movement is not passed in.
        /// </summary>
        void PlayheadRippleDragDelta();
        void PlayheadRippleDragEnd();

        void InsertSpace();
        bool IsAnythingInPlayheadSelection();

        // notigies the timeline model of the active timeline mixer id
        void NotifyActiveMixerChanged(ObjectId mixerId);

        // Set and determine remix line status
        bool IsRemixLine(ObjectId mediaID);
        bool IsRemixArrow(ObjectId mediaID);

        //Callout Properties
        bool IsCalloutWithText(ObjectId mediaID);
        bool IsTextOnlyCallout(ObjectId mediaID);
        
        //Bring to front / back
        bool CanBringToFront();
        void BringToFront();
        /// <summary>
        /// Each z-order move has its own bool query next to it.
        /// </summary>
        bool CanBringForward();
        void BringForward();
        bool CanSendBackward();
        void SendBackward();
        bool CanSendToBack();
        void SendToBack();

        // Check if timeline has captions under its playhead range
        bool HasCaptionsUnderPlayheadRange();

        // Pass Timeline playhead range to the SaveFileDialog path for exporting captions without the entire timeline duration
        void ExportCaptionRange(string filePath);

        // playhead navigation; selectRange extends the playhead selection to the new position
        bool CanSeekPreviousMedia();
        bool CanSeekNextMedia();
        bool CanStepBackward();
        bool CanStepForward();
        bool CanSeekToBeginning();
        bool CanSeekToEnd();
        /// <summary>
        /// Each of these six moves has a bool query above it; the Set… calls and
        /// CollapseSelectionToPlayhead that follow have none.
        /// </summary>
        void PreviousMedia(bool selectRange);
        void NextMedia(bool selectRange);
        void StepBackward(bool selectRange);
        void StepForward(bool selectRange);
        void SeekToBeginning(bool selectRange);
        void SeekToEnd(bool selectRange);
        /// <summary>
        /// Takes a long, like SetPlayHeadPosition near the top.
        /// </summary>
        void SetPlayheadTime(long time);
        void SetSelectionStartTime(long time);
        void SetSelectionEndTime(long time);
        void CollapseSelectionToPlayhead();

        // media operations
        bool CanRepeatMediaToLeft(ObjectId mediaId);
        /// <summary>
        /// Repeating to the left or to the right is checked for each media id.
        /// </summary>
        bool CanRepeatMediaToRight(ObjectId mediaId);
        void RepeatMediaToLeft(ObjectId mediaId);
        void RepeatMediaToRight(ObjectId mediaId);
        void DuplicateMedia();
        void UnpackSelectedRevMedia();
        /// <summary>
        /// The color is a WPF System.Windows.Media.Color.
        /// </summary>
        void SetMediaColor(System.Windows.Media.Color color);
        /// <summary>
        /// Volume is a double; the signature sets no range.
        /// </summary>
        void SetVolume(double volume);
        void SetSelectedTransitionsBypassAttributeValues(bool isBypassed);
        bool IsDynamicCaptionVisualizerCallout(ObjectId mediaId);

        // library assets placed on the timeline, found by their metadata identifier
        void FindAndRemoveMedia(string metaDataIdentifier);
        /// <summary>
        /// Both take the metadata identifier by the same parameter name that AddPlaceholder uses.
        /// </summary>
        void FindAndReplaceMediaWithFile(string metaDataIdentifier, string filePath);

        // effects the engine knows of
        bool IsSupportedEffect(string modelName);
        bool IsKnownUnimplementedVisualEffect(string modelName);
        bool IsKnownUnimplementedAudioEffect(string modelName);

        void NotifyPreviewWithContextChanged(bool previewWithContext);
        event EventHandler<OpenTabForMixerEventArgs> OpenTabForMixer;
        /// <summary>
        /// A plain EventHandler that carries no data.
        /// </summary>
        event EventHandler ShowWhisperDisclosureDlg;

        // the host's keyboard accelerators, held off under a key while a menu of the timeline is open
        void SuppressAcceleratorTable(string key);
        void ResumeAcceleratorTable(string key);
    }
}
