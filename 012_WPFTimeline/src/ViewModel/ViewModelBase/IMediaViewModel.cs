using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.CursorImage;
using InteropDependencies.Media;
using InteropDependencies.Timeline;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using WPFTimeline.Waveform;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.Quizzes;
using WPFTimeline.ViewModel.ViewModelBase;
using System.Windows.Input;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.Markers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Drags;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Playhead;
using WPFCommonFiles.Logging;
using WPFCommonFiles;
using WPFSharedFiles.DataTypes;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.ViewModel.CursorClickViewModel;
using WPFTimeline.PathEdit;
using WPFTimeline.DynamicCaption;
using WPFCommonFiles.Exceptions;
using WPFCommonFiles.Onboarding;
using AnimationType = InteropDependencies.Animations.AnimationType;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// This interface defines the methods, commands and properties that are common to all types of media on the timeline.
    /// </summary>
    public interface IMediaViewModel
    {
        #region Properties
        /// <summary>
        /// Gets the MediaMetadata associated with this media instance.
        /// </summary>
        IMediaMetadata MediaMetadata { get; }

        /// <summary>
        /// Pimpl holding logic for finding the media in the media library, or returning a copy of it.
        /// </summary>
        IMediaHost MediaHostViewModel { get; }

        /// <summary>
        /// The command handler to add an audio keyframe.
        /// </summary>
        ICommand AddAudioKeyframeCommand { get; }

        /// <summary>
        /// Command to add or remove clip speed.
        /// </summary>
        ICommand AddRemoveClipSpeedCommand { get; }
        
        /// <summary>
        /// Whether or not the new keyframes are being created in response to export settings changes. 
        /// </summary>
        bool AnimationBeingAdded { get; set; }

        /// <summary>
        /// The list of audio keyframes on the media.
        /// </summary>
        ObservableCollection<AudioLevelKeyframeViewModel> AudioLevelKeyframeList { get; }

        /// <summary>
        /// Gets whether the duration of this media can be adjusted. It is read-only here, so the
        /// implementing type decides it from its own state.
        /// </summary>
        bool CanAdjustDuration { get;  }

        /// <summary>
        /// Returns true if this media is one that can have cursor effects.
        /// </summary>
        bool CanHaveCursorFX { get; set; }

        /// <summary>
        /// Gets the clip speed of this media.
        /// </summary>
        double ClipSpeed { get;  }

        /// <summary>
        /// Gets the total height of the composite keyframe panel, which contains 4 keyframe tracks.
        /// </summary>
        double CompositeKeyframePanelHeight { get; }

        //Cursor Clicks
        ObservableCollection<CursorClickViewModel.CursorClickViewModel> CursorLeftClickList { get; }

        /// <summary>
        /// Right-click cursor events, kept separate from CursorLeftClickList. There is no setter,
        /// so callers change the collection's contents rather than replace it, and bindings to it
        /// stay attached.
        /// </summary>
        ObservableCollection<CursorClickViewModel.CursorClickViewModel> CursorRightClickList { get; }

        /// <summary>
        /// Gets the drag state of associated with this media instance.
        /// </summary>
        IDragState DragState { get; }

        /// <summary>
        /// Command handler to add, edit, or remove audio on the media.
        /// </summary>
        ICommand EditAudioCommand { get; }

        /// <summary>
        /// Provides access to the EditingStateSignaller.
        /// </summary>
        IEditingStateSignaller EditingStateSignaller { get; }

        /// <summary>
        /// Whether or not the new effect are being created in response to export settings changes. 
        /// </summary>
        bool EffectBeingAdded { get; set; }

        /// <summary>
        /// Gets the effect manager for this media instance.
        /// </summary>
        IEffectManager EffectManager { get; }

        /// <summary>
        /// Gets or sets the file name of the current media asset.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets the Gain property of this media.
        /// </summary>
        double Gain { get; set; }

        /// <summary>
        /// Get The Positional Offset for the Ghosting to Indicate when/if a marker will be added mid-word
        /// </summary>
        double GhostMarkerAdjustedHorizontalPixelOffsetForMedia { get; }

        /// <summary>
        /// Get The Positional Offset for the Ghosting to Indicate when/if a quiz will be added mid-word
        /// </summary>
        double GhostQuizAdjustedHorizontalPixelOffsetForMedia { get; }

        /// <summary>
        /// Get The Positional Offset for the Ghosting to Indicate when/if a word will be added mid-word
        /// </summary>
        double GhostWordAdjustedHorizontalPixelOffsetForMedia { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has audio animation.
        /// </summary>
        bool HasAnimation { get; }

        /// <summary>
        /// Gets a value indicating whether or not the active animation is attached to this media.
        /// </summary>
        bool HasAnimationOnSelectedMedia { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has audio.
        /// </summary>
        bool HasAudio { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has audio effects.
        /// </summary>
        bool HasAudioEffects { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has audio points.
        /// </summary>
        bool HasAudioPoints { get; }

        /// <summary>
        /// Gets a value indicating whether or not the active audio level curve is attached to this media.
        /// </summary>
        bool HasAudioPointsOnSelectedMedia { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance is a placeholder media and captions were removed.
        /// </summary>
        bool HasCaptions { get; }

        /// <summary>
        /// Returns whether this media has clip speed.
        /// </summary>
        bool HasClipSpeed { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has a connected transition.
        /// </summary>
        bool HasConnectedTransition { get; }

        /// <summary>
        /// Gets a value indicating whether or not the connected transition is selected.
        /// </summary>
        bool HasConnectedTransitionOnSelectedMedia { get; }

        /// <summary>
        /// By default, the projects can not have any cursor path animations (this can be turned on in a settings tab)
        /// and we expect the view to react accordingly even if its actually has cursor path animations.
        /// </summary>
        bool HasCursorEffects { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has a timeline effects.
        /// </summary>
        bool HasEffects { get; }

        /// <summary>
        /// Gets a value indicating whether or not the selected effect is attached to this media.
        /// </summary>
        bool HasEffectsOnSelectedMedia { get; }

        /// <summary>
        /// Whether or not the media has identified items in the drawer. 
        /// </summary>
        bool HasItemsInMediaDrawer { get; }

        /// <summary>
        /// Whether or not the media has identified items to remove. 
        /// </summary>
        bool HasItemsToRemove { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance has a left side transition.
        /// </summary>
        bool HasLeftTransition { get; }

        /// <summary>
        /// Gets a value indicating whether this media instance has at least one marker.  
        /// </summary>
        bool HasMarkers { get; }

        /// <summary>
        /// Gets a value indicating whether the selected marker is attached to this media instance.
        /// </summary>
        bool HasMarkersOnSelectedMedia { get; }

        /// <summary>
        /// Gets a value indicating whether this media instance has a quiz.
        /// </summary>
        bool HasQuizzes { get; }

        /// <summary>
        /// Gets a value indicating whether the actively selected quiz was created on this instance of media.
        /// </summary>
        bool HasQuizzesOnSelectedMedia { get; }

        /// <summary>
        /// Returns true if the media has at least one transcript word.
        /// </summary>
        bool HasTranscript { get; }
        /// <summary>
        /// Gets a value indicating whether or not this media instance has a right side transition.
        /// </summary>
        bool HasRightTransition { get; }

        /// <summary>
        /// Gets a boolean that specifies whether or not a media has visual effects.
        /// </summary>
        bool HasVisualEffects { get; }

        /// <summary>
        /// Gets the height of this media.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the ending time of the visible media relative to the "zero time" in the visible media range.
        /// </summary>
        long InternalVisibleEndTime { get; }

        /// <summary>
        /// Gets a value indicating whether the timeline is in audio editing mode and this media has audio.
        /// </summary>
        bool IsAudioEditing { get; }

        /// <summary>
        /// Gets a value indicating whether or no this media instance has a behavior.
        /// </summary>
        bool IsBehaviorAdded { get; set; }

        /// <summary>
        /// Gets a boolean that indicates whether this media is a callout.
        /// </summary>
        bool IsCallout { get; }

        /// <summary>
        /// Returns if the media object is if either video or audio media type.
        /// </summary>
        bool IsVideoOrAudio { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media instance is rev media.
        /// </summary>
        bool IsRevMedia { get; }

        /// <summary>
        /// Gets a value indicating whether or not this media is a group.
        /// </summary>
        bool IsGroup { get; }

        /// <summary>
        /// Determines whether or not the device ID is caption
        /// </summary>
        bool IsCaption { get; }

        /// <summary>
        /// Determines whether or not the device ID is Extend Frame
        /// </summary>
        bool IsExtendFrame { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not this media instance is invisible.
        /// </summary>
        bool IsInvisible { get; set; }

        /// <summary>
        /// Gets a value indicating whether this media object is an image.
        /// </summary>
        bool IsImage { get; }

        /// <summary>
        /// Gets a value indicating if media is the placeholder media
        /// </summary>
        bool IsPlaceholderMedia { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the properties window for this media is locked open while re-selecting other media.
        /// </summary>
        bool IsKeyframePanelLockedOpen { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this media is locked.  Locked media cannot be selected on the timeline.
        /// </summary>
        bool IsLocked { get; set; }

        /// <summary>
        /// Returns true if this is a media type with source that is not a group and not a placeholder.
        /// </summary>
        bool IsMediaTypeWithSource { get; }

        /// <summary>
        /// Returns whether the media is currently modifying the clip speed. 
        /// </summary>
        bool IsModifyingClipSpeed { get; set; }
        
        /// <summary>
        /// Gets a value indicating if media is the duration of the media is not editable.
        /// </summary>
        bool IsNotEditable { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not this media instance is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets the internal value for IsSelected.
        /// </summary>
        bool IsInternalRevMediaSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that this media instance should display the tool tip.
        /// </summary>
        bool IsSmartFocusToolTipOpen { get; set; }

        /// <summary>
        /// Returns if the media is stitchable, Group, Video or Audio type.
        /// </summary>
        bool IsStitchedMedia { get; }

        /// <summary>
        /// Gets a value indicating whether this media instance is Trec media.
        /// </summary>
        bool IsTrec { get; }

        /// <summary>
        /// Gets a value indicating whether this media is currently trimming.
        /// </summary>
        bool IsTrimming { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this media is currently trimming from its end edge.
        /// </summary>
        bool IsTrimmingEnd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this media is currently trimming from its start edge.
        /// </summary>
        bool IsTrimmingStart { get; set; }

        /// <summary>
        /// Gets whether this instance of media is an Audiate linked video.
        /// </summary>
        bool IsUnified { get; }
        /// <summary>
        /// Gets a value indicating whether or not the audio animation being dragged on the timeline can be dropped on this instance of media.
        /// </summary>
        bool IsValidAnimationDrag { get; }

        /// <summary>
        /// Gets a value indicating whether or not the audio level curve being dragged on the timeline can be dropped on this instance of media.
        /// </summary>
        bool IsValidEffectDrag { get; }

        /// <summary>
        /// Returns if the media object is of video media type.
        /// </summary>
        bool IsVideo { get; }

        /// <summary>
        /// Gets a value indicating whether this media instance is visual media.
        /// </summary>
        bool IsVisual { get; }

        /// <summary>
        /// Returns true if the type of media is Video or Audio
        /// </summary>
        bool IsVisualOrAudio { get; }

        /// <summary>
        /// Returns whether or not this instance is non-speaking rev media.
        /// </summary>
        bool IsInternalRevMedia { get; }

        /// <summary>
        /// Provides access to the keyframe modifier.
        /// </summary>
        IKeyframeModifier KeyframeModifier { get; }

        /// <summary>
        /// Gets or sets the logical height of the keyframe panel for this media instance.
        /// </summary>
        double KeyframePanelExpanderHeight { get; set; }

        /// <summary>
        /// Gets or sets the physical height of the keyframe panel for this media instance.
        /// </summary>
        double KeyframePanelHeight { get; set; }

        /// <summary>
        /// Gets or sets the left transition associated with this media instance.
        /// </summary>
        ITransitionViewModel LeftTransition { get; set; }

        /// <summary>
        /// Gets the marker manager for this media instance.
        /// </summary>
        IMarkerManager MarkerManager { get; }

        /// <summary>
        /// Gets the media dragger that is handling dragging of this media instance around on the timeline.
        /// </summary>
        IMediaDragger MediaDragger { get; }

        /// <summary>
        /// Gets or sets the media effects applied to this instance.
        /// </summary>
        MediaEffectsViewModel MediaEffects { get; set; }

        /// <summary>
        /// Gets the ID associated with this media instance.
        /// </summary>
        ObjectId MediaId { get; }

        /// <summary>
        /// Gets the media manager associated with this media instance.
        /// </summary>
        IMediaManager MediaManager { get; }

        /// <summary>
        /// Provides access to the MediaProvider interface.
        /// </summary>
        IMediaProvider MediaProvider { get; }

        /// <summary>
        /// Gets the media time calculation service associated with this instance of media.
        /// </summary>
        IMediaTimeCalculationService MediaTimeCalculationService { get; }

        /// <summary>
        /// Gets or sets the type of media.
        /// </summary>
        MediaTypes MediaType { get; set; }

        /// <summary>
        /// Gets a viewport state for this media instance.
        /// </summary>
        MediaViewModelBase.ViewportState MediaViewportState { get; set; }

        /// <summary>
        /// A bool indicating whether the media should have a boundary line on the right side.
        /// </summary>
        bool NeedsRemoveItemsSeparator { get; }

        /// <summary>
        /// Gets the parameter track state.
        /// </summary>
        ParameterTrackVisibility ParameterTrackState { get; }
        
        /// <summary>
        /// Gets the type of parameter being edited on this media, None if not editing parameters.
        /// </summary>
        ParameterEditingType ParameterTypeBeingEdited { get; }

        /// <summary>
        /// Gets the parent-adjusted duration of this instance of media.
        /// </summary>
        long ParentedDuration { get; }

        /// <summary>
        /// Gets the parent-adjusted start time of this instance of media.
        /// </summary>
        long ParentedStartTime { get; }

        /// <summary>
        /// Gets the parent media instance of this instance of media.
        /// </summary>
        IMediaViewModel ParentMedia { get; }

        /// <summary>
        /// Gets or sets the parent mixer object id for this media instance.
        /// </summary>
        ObjectId ParentMixerId { get; set; }

        /// <summary>
        /// Gets the parent stretch value of this instance of media.
        /// </summary>
        double ParentStretch { get; }

        /// <summary>
        /// Gets the parent track for this media instance (if any).
        /// </summary>
        ITrackViewModel ParentTrack { get; }

        /// <summary>
        /// Gets the pixels per frame provider for this instance of media.
        /// </summary>
        IPixelsPerFrameProvider PixelsPerFrameProvider { get; }

        /// <summary>
        /// Gets the playhead view model for this media instance.
        /// </summary>
        IPlayheadViewModel PlayheadViewModel { get; }

        /// <summary>
        /// Exposes the project rates provider.
        /// </summary>
        IProjectRatesProvider ProjectRatesProvider { get; }

        /// <summary>
        /// Exposes the project properties provider.
        /// </summary>
        IProjectPropertiesProvider ProjectPropertiesProvider { get; }

        /// <summary>
        /// Provides access to the state of the video/audio properties (e.g. "locked/animations/effects").
        /// </summary>
        IPropertiesPanelVisualState PropertiesPanelVisualState { get; }

        /// <summary>
        /// The media's quiz manager.
        /// </summary>
        IQuizManager QuizManager { get; }

        /// <summary>
        /// Gets the quiz list (property is here to avoid making media go through the IMediaHost).
        /// </summary>
        ObservableCollection<IQuizViewModel> Quizzes { get; }

        /// <summary>
        /// Gets or sets the right transition associated with this media instance.
        /// </summary> 
        ITransitionViewModel RightTransition { get; set; }

        /// <summary>
        /// Gets or sets a private boolean for whether or not the start edge ripple insert timer is running. 
        /// </summary>
        bool RippleInsertStartEdgeTimerRunning { get; set; }

        /// <summary>
        /// Gets or sets a private boolean for whether or not the end edge ripple insert timer is running. 
        /// </summary>
        bool RippleInsertEndEdgeTimerRunning { get; set; }

        /// <summary>
        /// Gets a boolean that indicates whether the ghost marker should be shown.
        /// </summary>
        bool ShouldShowGhostMarker { get; set; }

        /// <summary>
        /// Gets a boolean that indicates whether the ghost quiz should be shown.
        /// </summary>
        bool ShouldShowGhostQuiz { get; set; }

        /// <summary>
        /// Gets a boolean that indicates whether the ghost word should be shown.
        /// </summary>
        bool ShouldShowGhostWord { get; set; }

        /// <summary>
        /// Gets a boolean that indicates whether or not to show add/remove clip speed markers.
        /// </summary>
        bool ShowAddRemoveClipSpeed { get; }

        /// <summary>
        /// Returns whether or not the Effect Added popup should be shown (only when item is dragged down from an effect bin).
        /// </summary>
        bool ShowEffectAdded { get; set; }

        /// <summary>
        /// Provides access to the snapline manager.
        /// </summary>
        ISnaplineManager SnaplineManager { get; }
        
        /// <summary>
        /// Command handler to combine several media instances of visual and audio media into a single instance of stitched media.
        /// </summary>
        ICommand StitchMediaCommand { get; }

        /// <summary>
        /// Gets or sets the stream tag of the audio track.
        /// </summary>
        StreamTag StreamTag { get; set; }

        /// <summary>
        /// Gets the stretch or slip/slide value of this instance of media.
        /// </summary>
        double Stretch { get; }

        /// <summary>
        /// Gets or sets the thumbnail for this instance of media.
        /// </summary>
        ImageSource Thumbnail { get; set; }

        /// <summary>
        /// Gets the global end time of this instance of media, with any transitions and thumbnails/waveforms taken into account.
        /// </summary>
        long ThumbnailAndDisplayNameGlobalEndTime { get; }

        /// <summary>
        /// Gets the global start time of this instance of media, with any transitions and thumbnails/waveforms taken into account.
        /// </summary>
        long ThumbnailAndDisplayNameGlobalStartTime { get; }

        /// <summary>
        /// Gets or sets the horizontal offset to use when drawing the thumbnail/display name.
        /// </summary>
        double ThumbnailAndDisplayNameOffset { get; set; }

        /// <summary>
        /// Gets or sets the width to use when drawing the thumbnail/display name.
        /// </summary>
        double ThumbnailAndDisplayNameWidth { get; set; }

        /// <summary>
        /// Provides access to the Timeline command provider.
        /// </summary>
        ITimelineCommandProvider TimelineCommandProvider { get; }

        /// <summary>
        /// Gets the amount of time between this media and the media after it on the track.
        /// </summary>
        long TimeToNextMedia { get; }

        /// <summary>
        /// Gets a command for toggling the Panel Lock status.
        /// </summary>
        ICommand TogglePanelLockCommand { get; }

        /// <summary>
        /// Gets the total height (including the keyframe panel) of this instance of media.
        /// </summary>
        double TotalHeight { get; }

        /// <summary>
        /// Gets or sets the track id associated with this media instance.
        /// </summary>
        ObjectId TrackId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this media instance is matte media.
        /// </summary>
        bool IsMatte { get; set; }

        /// <summary>
        /// Gets the track index where this media instance is located.
        /// </summary>
        int TrackIndex { get; }
        /// <summary>
        /// Gets the track provider for this instance of media.
        /// </summary>
        ITrackProvider TrackProvider { get; }

        /// <summary>
        /// Command handler to allow the user to stitch media together.
        /// </summary>
        ICommand UpdateMediaCommand { get; }

        /// <summary>
        /// Gets a viewport info provider.
        /// </summary>
        IViewportInfoProvider ViewportInfoProvider { get; }

        /// <summary>
        /// Gets the list of visual animations.
        /// </summary>
        ObservableCollection<VisualAnimationViewModel> VisualAnimationList { get; }

        /// <summary>
        /// Gets a value indicating whether this media is Audiate linked media. It is declared
        /// separately from IsUnified, so the two flags can be checked on their own.
        /// </summary>
        bool IsAudiateLinkedMedia { get; }

        /// <summary>
        /// Command that replaces this media with placeholder media. It is exposed as an ICommand so
        /// the view can bind to it and query CanExecute.
        /// </summary>
        ICommand ReplaceWithPlaceholderCommand { get; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the global range of this instance of media changes.
        /// </summary>
        event EventHandler MediaGlobalRangeChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Call this to notify listeners which animation effect is currently selected.
        /// </summary>
        void ActiveAnimationEffectSelectionChanged();

        /// <summary>
        /// Call this whenever the active animation's media time changes.
        /// </summary>
        void ActiveAnimationMediaTimeChange();

        /// <summary>
        /// Call this whenever the active animation has changed (including when it is removed).
        /// </summary>
        void ActiveAnimationSelectionChanged();

        /// <summary>
        /// Call this when a new audio keyframe should be created.
        /// </summary>
        /// <param name="keyframeVMToAdd">The keyframe to add.</param>
        void AddAudioLevelKeyframe(AudioLevelKeyframeViewModel keyframeVMToAdd);

        /// <summary>
        /// Call this to get the audio keyframe that corresponds to the given ID.
        /// </summary>
        /// <param name="audioLevelKeyframeId">The ID of the audio level keyframe to get.</param>
        /// <returns>An audio level keyframe view model.</returns>
        AudioLevelKeyframeViewModel AudioLevelKeyframeWithId(ObjectId audioLevelKeyframeId);

        /// <summary>
        /// Gets the audio level value at the specified parameter time.
        /// </summary>
        /// <param name="parameterTime">The parameter time used to calculate the audio level value.</param>
        /// <returns>The audio level value at the specified time.</returns>
        double AudioLevelValueAtTime(double parameterTime);

        /// <summary>
        /// Call this to calculate the combined audio keyframe value for this media at a given parameter time.
        /// </summary>
        /// <param name="parameterTime">The time in the parameter for which to calculate the values.</param>
        /// <returns>The combined audio value.</returns>
        double CombinedAudioLevelValueAtTime(double parameterTime);

        /// <summary>
        /// Determines whether or not this media can stitch.
        /// </summary>
        /// <param name="pixelOffset">Allows for the calculation of minimumStitchDuration based on an offset.</param>
        /// <returns>Whether or not this media can stitch.</returns>
        bool CanStitch(double? pixelOffset);

        /// <summary>
        /// Call this to dispose of this media instance.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Gets the effect view model that matches the provided effect ID.
        /// </summary>
        /// <param name="effectId">The ObjectId of the effect to get.</param>
        /// <returns>An effect view model.</returns>
        IEffectViewModel EffectWithId(ObjectId effectId);

        /// <summary>
        /// Notifies the projects view to calculate all of the waveforms and to re-render.
        /// </summary>
        void EndModifyingClipSpeed();

        /// <summary>
        /// Call this to end modifying an effect.
        /// </summary>
        /// <param name="effectId">The unique ID of the effect to end modifying.</param>
        void EndModifyingEffect(ObjectId effectId);

        /// <summary>
        /// Determines whether or not the given keyframe exists between the start and end time of this instance of media (as the visible animation will differ).
        /// </summary>
        /// <param name="keyframe">The keyframe to check for visibility.</param>
        /// <returns>Whether or not the keyframe is within the visible range.</returns>
        bool IsKeyframeInVisibleRange(IKeyFrameViewModel keyframe);

        /// <summary>
        /// Returns whether or not the end of the media is within its visible range.
        /// </summary>
        /// <returns>Whether or not the media end time is within the visible range.</returns>
        bool IsMediaEndInVisibleRange();

        /// <summary>
        /// Gets the keyframe view model that matches the provided ID.
        /// </summary>
        /// <param name="keyframeId">The ObjectId of the keyframe to get.</param>
        /// <returns>A keyframe view model.</returns>
        IKeyFrameViewModel KeyframeWithId(ObjectId keyframeId);

        /// <summary>
        /// Gets the keyframe view model that matches the provided ID.
        /// </summary>
        /// <param name="keyframeId">The ObjectId of the keyframe to get.</param>
        /// <param name="keyframeType">Animation type of the keyframe being fetched.</param>
        /// <returns>A keyframe view model.</returns>
        IKeyFrameViewModel KeyframeWithId(ObjectId keyframeId, AnimationType keyframeType);

        /// <summary>
        /// Call this to start modifying an effect.
        /// </summary>
        /// <param name="timeOffset">How long the effect is going to be moved.</param>
        /// <param name="dragPosition">Drag handle start/end.</param>
        void ModifyClipSpeed(long timeOffset, DragPosition dragPosition);

        /// <summary>
        /// Call this to update an effect that's being modified.
        /// </summary>
        /// <param name="effectId">The unique ID of the effect that's being modified.</param>
        /// <param name="timeOffset">How far the effect was moved.</param>
        /// <param name="dragPosition">Drag handle start/end.</param>
        void ModifyEffect(ObjectId effectId, long timeOffset, DragPosition dragPosition);

        /// <summary>
        /// Call this when the parent stretch of this media changes.
        /// </summary>
        void ParentStretchChange();

        /// <summary>
        /// Call this to notify that the height of the media has changed.
        /// </summary>
        void RaiseHeightChanged();

        /// <summary>
        /// Call this to cause markers to update positions based on media's new start/duration.
        /// </summary>
        void RaiseMarkersPropertyChanged();

        /// <summary>
        /// Raises a quiz PropertyChanged notification.
        /// </summary>
        void RaiseQuizzesPropertyChanged();

        /// <summary>
        /// Removes the specified keyframe from the list of keyframes.
        /// </summary>
        /// <param name="keyframeId">The keyframe id to remove.</param>
        /// <param name="keyframeType">The animation type of the keyframe to remove.</param>
        void RemoveKeyframe(ObjectId keyframeId, AnimationType keyframeType);

        /// <summary>
        /// Removes the specified keyframe from the list of keyframes.
        /// </summary>
        /// <typeparam name="T">The type of keyframe that may be removed.</typeparam>
        /// <param name="keyframeList">The keyframe list from which it will be removed.</param>
        /// <param name="keyframeId">The keyframe id to remove.</param>
        /// <param name="keyframeType">The animation type of the keyframe to remove.</param>
        void RemoveKeyframe<T>(ObservableCollection<T> keyframeList, ObjectId keyframeId, AnimationType keyframeType) where T : KeyframeViewModel.KeyframeViewModel;

        /// <summary>
        /// Removes the specified keyframe from the list of keyframes.
        /// </summary>
        /// <typeparam name="T">The type of keyframe that may be removed.</typeparam>
        /// <param name="keyframeList">The keyframe list from which it will be removed.</param>
        /// <param name="keyframe">The keyframe to remove.</param>
        /// <param name="keyframeType">The animation type of the keyframe to remove.</param>
        void RemoveKeyframe<T>(ObservableCollection<T> keyframeList, T keyframe, AnimationType keyframeType) where T : KeyframeViewModel.KeyframeViewModel;

        /// <summary>
        /// Requests name change from the media Timeline.
        /// </summary>
        /// <param name="newName">New name string.</param>
        void RequestRename(string newName);

        /// <summary>
        /// Sets the active animation to this media's animation, if it's valid (i.e. not keyframe panel height is 100% and media is stitched/visual).
        /// </summary>
        void SetActiveAnimation();

        /// <summary>
        /// Call this to set the selection state without retriggering the media selection logic.
        /// </summary>
        /// <param name="isSelected">If true, then this instance of media is now selected.</param>
        /// <param name="multiSelect">True if this selection is part of a multiselect.</param>
        void SetIsSelected(bool isSelected, bool multiSelect);

        /// <summary>
        /// Fires event for effect added popup.
        /// </summary>
        void ShowEffectAddedPopup(bool isBehavior);

        /// <summary>
        /// Notifies the projects view to stop calculating waveforms while the speed is being applied(drag), as well as hide waveforms for rate change effects.
        /// </summary>
        void StartModifyingClipSpeed();

        /// <summary>
        /// Notifies that effect adjust speed is beginning for hiding a clip's waveform.
        /// </summary>
        /// <param name="effectId">Effect Id of the effect.</param>
        void StartModifyingEffect(ObjectId effectId);

        /// <summary>
        /// Call this to indicate whether the timeline is in audio editing mode.
        /// </summary>
        void TimelineAudioEditingChanged(object sender, EventArgs e);

        /// <summary>
        /// Call this to indicate whether the timeline is in parameter editing mode.
        /// </summary>
        void TimelineParameterEditingChanged(object sender, EventArgs e);

        /// <summary>
        /// Call this to start trimming.
        /// </summary>
        /// <param name="offset">How far the media should be trimmed.</param>
        /// <param name="dragPosition">Whether we're trimming the start or end of the media.</param>
        void Trim(long offset, DragPosition dragPosition);

        /// <summary>
        /// Call this to update the canRemove flag of all of the keyframes on this instance of media.
        /// </summary>
        void UpdateCanRemoveChecks();

        /// <summary>
        /// Call this to update the parameters in the visible range for the first time on media load.
        /// </summary>
        void UpdateParametersInVisibleRange();

        /// <summary>
        /// Call this when the viewport changes to update all of the waveform layouts.
        /// </summary>
        void UpdateWaveformLayout();

        /// <summary>
        /// Gets the zoom view model that matches the provided ID.
        /// </summary>
        /// <param name="zoomId">The ObjectId of the zoom to get.</param>
        /// <returns>A zoom view model.</returns>
        IKeyFrameViewModel ZoomWithId(ObjectId zoomId);

        /// <summary>
        /// An observable property indicating if the media is local or connect (true = media connect or in bin)
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Replaces this media with other media. It takes no arguments, so the implementation finds
        /// the replacement in its own state, such as the drag and drop-zone flags declared below.
        /// </summary>
        void ReplaceMediaWithMedia();

        /// <summary>
        /// Update proxy online status
        /// </summary>
        void UpdateProxyStatus();

        /// <summary>
        /// Indicates if the current drag state contains media.
        /// </summary>
        bool HasMediaDragOverReplaceDropZone { get; set; }

        /// <summary>
        /// Determines whether the media can accept a drop from the current drag state.
        /// </summary>
        bool CanAcceptReplacementMediaDrop { get; set; }

        /// <summary>
        /// If media is OffLine, placeholder has the ability to accept drops and is actively decided on. Determines if placeholder UI is showing option for currently dragged item
        /// </summary>
        bool WillReplaceOnDrop { get; set; }

        /// <summary>
        /// UI showing option for curently dragged item
        /// </summary>
        bool IsShowingReplaceMediaOptions { get; }

        /// <summary>
        /// View model for displaying the properties of a media.
        /// </summary>
        IPlaceholderMediaPropertiesViewModel PlaceholderMediaPropertiesViewModel { get; }

        /// <summary>
        /// Gets and sets the waveform start time of this media.
        /// </summary>
        long WaveformStartTime { get; set; }

        /// <summary>
        /// Gets and sets the waveform end time of this media.
        /// </summary>
        long WaveformEndTime { get; set; }

        /// <summary>
        /// Provides access to the media time details.
        /// </summary>
        IMediaTimeDetails MediaTimeDetails { get; }

        /// <summary>
        /// Gets a keyframe that matches the given ID.
        /// </summary>
        /// <param name="keyframeId">The ID of the keyframe to get.</param>
        /// <returns>The found keyframe, or null if it's not found.</returns>
        IPathEditKeyframeViewModel CursorPathKeyframeWithId(ObjectId keyframeId);

        /// <summary>
        /// Adds keyframes for cursor path edit.
        /// </summary>
        /// <param name="addedKeyframeVMs">Keyframes to be added</param>
        void AddCursorPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs);

        /// <summary>
        /// Removes keyframes for cursor path edit.
        /// </summary>
        /// <param name="removedKeyframeVMs">Keyframes to be removed</param>
        void RemoveCursorPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs);

        /// <summary>
        /// Gets the cursor path segment for the given keyframe.
        /// </summary>
        /// <param name="keyframeId">The id of the keyframe</param>
        /// <returns>The cursor path segment</returns>
        IPathEditSegmentViewModel CursorPathSegmentWithKeyframeId(ObjectId keyframeId);
        
        /// <summary>
        /// Segments of the cursor path edit, found per keyframe with
        /// CursorPathSegmentWithKeyframeId. There is no setter, so bound views keep the same
        /// collection instance.
        /// </summary>
        ObservableCollection<IPathEditSegmentViewModel> CursorPathSegments { get; }

        /// <summary>
        /// Cursor image view models for this media. GetCursorImage adds to this collection when no
        /// image matches the given information. The range collection lets many images be added in
        /// one change.
        /// </summary>
        ObservableRangeCollection<ICursorImageViewModel> CursorImages { get; }

        /// <summary>
        /// Gets the cursor image view model for the given cursor image information. 
        /// Creates one if not available.
        /// </summary>
        /// <param name="cursorImageInformation">The cursor bitmap information</param>
        /// <returns>The cursor image view model</returns>
        ICursorImageViewModel GetCursorImage(CursorImageInformation cursorImageInformation);

        /// <summary>
        /// Gets a keyframe that matches the given ID.
        /// </summary>
        /// <param name="keyframeId">The ID of the keyframe to get.</param>
        /// <returns>The found keyframe, or null if it's not found.</returns>
        IPathEditKeyframeViewModel MediaPathKeyframeWithId(ObjectId keyframeId);

        /// <summary>
        /// Adds keyframes for media path edit.
        /// </summary>
        /// <param name="addedKeyframeVMs">Keyframes to be added</param>
        void AddMediaPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs);

        /// <summary>
        /// Removes keyframes for media path edit.
        /// </summary>
        /// <param name="removedKeyframeVMs">Keyframes to be removed</param>
        void RemoveMediaPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs);

        /// <summary>
        /// Gets the media path segment for the given keyframe.
        /// </summary>
        /// <param name="keyframeId">The id of the keyframe</param>
        /// <returns>The media path segment</returns>
        IPathEditSegmentViewModel MediaPathSegmentWithKeyframeId(ObjectId keyframeId);

        /// <summary>
        /// All transcript words on the media have been changed.
        /// </summary>
        void TranscriptChanged();

        /// <summary>
        /// Segments of the media path edit, the counterpart of CursorPathSegments, found per
        /// keyframe with MediaPathSegmentWithKeyframeId.
        /// </summary>
        ObservableCollection<IPathEditSegmentViewModel> MediaPathSegments { get; }

        /// <summary>
        /// Gets Or sets the waveform Object ID.
        /// </summary>
        ObjectId WaveformId { get; set; }


        /// <summary>
        /// Waveform data drawn for this media, found by WaveformId.
        /// IWaveformManager.GetWaveformData returns null until the waveform has been calculated, so
        /// readers must handle null here too.
        /// </summary>
        IWaveformData WaveformData { get; }
        /// <summary>
        /// Gets the combined waveform gain.
        /// </summary>
        double CombinedGainForWaveformDrawing { get; }

        /// <summary>
        /// Raised when WaveformData changes, for example once a delayed waveform finishes loading,
        /// so the view can redraw.
        /// </summary>
        event EventHandler WaveformDataChanged;
        /// <summary>
        ///  Gets the media segments of this media instance.
        /// </summary>
        List<MediaSegment> MediaSegments { get; }

        /// <summary>
        /// gets and sets the track color
        /// </summary>
        Color MediaColor { get; set; }

        /// <summary>
        /// Gets the state of the transcription tray for this media. It is read-only and separate
        /// from IsTranscriptionInProgress.
        /// </summary>
        TranscriptionTrayState TranscriptionTrayState { get; }

        /// <summary>
        /// Returns true if transcription is in progress.
        /// </summary>
        bool IsTranscriptionInProgress { get; set; }
        /// <summary>
        /// Onboarding tool tip shown for this media. It has a setter, so it can be assigned or
        /// cleared from outside.
        /// </summary>
        OnboardingToolTipViewModel OnboardingToolTipVM { get; set; }
        #endregion
    }

    /// <summary>
    /// Interface for the Time information on the media timeline.
    /// </summary>
    public interface ITimeDetails
    {
        /// <summary>
        /// Common to set the time information.
        /// </summary>
        /// <param name="startTimeOnTrack">StartTimeOnTrack.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="stretch">Stretch.</param>
        /// <param name="parameterStartTime">ParameterStartTime.</param>
        void SetTimeInformation(long startTimeOnTrack, long duration, double stretch, long parameterStartTime);

        /// <summary>
        /// Gets Start time on Track.
        /// </summary>
        long StartTimeOnTrack { get; }

        /// <summary>
        /// Gets Start Frame on Track.
        /// </summary>
        long StartFrameOnTrack { get; }

        /// <summary>
        /// Gets Duration.
        /// </summary>
        long Duration { get; }

        /// <summary>
        /// Gets Duration in Frames.
        /// </summary>
        long DurationInFrames { get; }

        /// <summary>
        /// Gets Media Stretch.
        /// </summary>
        double Stretch { get; }

        /// <summary>
        /// Gets ParameterStartTime.
        /// </summary>
        long ParameterStartTime { get; }

        /// <summary>
        /// Needed for sub classes like Timecode and TimelineMedia.
        /// </summary>
        event EventHandler<MediaRangeChangedEventArgs> MediaRangeChanged;
    }
}
