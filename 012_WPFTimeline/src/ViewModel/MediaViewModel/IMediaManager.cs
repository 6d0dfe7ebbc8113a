using InteropDependencies;
using InteropDependencies.Timeline;
using System;
using System.Collections.Generic;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// IMediaViewModel should be used instead of MediaViewModelBase when searching for or retrieving
    /// media view models.
    /// </summary>
    public interface IMediaManager : IDisposable, IMediaSelector
    {
        /// <summary>
        /// Raised when a media trim starts, changes or ends.
        /// </summary>
        event EventHandler<TrimmingEventArgs> TrimStateChanged;

        /// <summary>
        /// Check this before calling StitchMedia at the same time.
        /// </summary>
        bool CanStitchMedia(ObjectId mediaId, long time);
        /// <summary>
        /// Closes the keyframe drawer of every media.
        /// </summary>
        void CollapseAllKeyframeDrawers();
        /// <summary>
        /// Closes every keyframe drawer except the one belonging to the given media.
        /// </summary>
        void CollapseAllOtherKeyframeDrawers(IMediaViewModel mediaToRemainOpen);
        /// <summary>
        /// Closes the session opened by StartModifyingMediaClipSpeed.
        /// </summary>
        void EndModifyingMediaClipSpeed(ObjectId mediaId);
        /// <summary>
        /// Closes the session opened by StartModifyingMediaEffect.
        /// </summary>
        void EndModifyingMediaEffect(ObjectId mediaId, ObjectId effectId);
        /// <summary>
        /// True if the media's track cannot be edited.
        /// </summary>
        bool IsMediaOnNotEditableTrack(ObjectId mediaID);
        /// <summary>
        /// Changes clip speed from the dragged edge; valid only inside a Start and End pair.
        /// </summary>
        void ModifyMediaClipSpeed(ObjectId mediaId, long timeOffset, DragPosition dragPosition);
        /// <summary>
        /// Changes an effect's span from the dragged edge; valid only inside a Start and End pair.
        /// </summary>
        void ModifyMediaEffect(ObjectId mediaId, ObjectId effectId, long timeOffset, DragPosition dragPosition);
        /// <summary>
        /// Removes every listed media.
        /// </summary>
        void RemoveMedias(List<ObjectId> mediaIds);
        /// <summary>
        /// Sets the name shown for the media.
        /// </summary>
        void RenameMedia(ObjectId mediaId, string newDisplayName);
        /// <summary>
        /// Opens a clip speed edit session.
        /// </summary>
        void StartModifyingMediaClipSpeed(ObjectId mediaId);
        /// <summary>
        /// Opens an effect span edit session.
        /// </summary>
        void StartModifyingMediaEffect(ObjectId mediaId, ObjectId effectId);
        /// <summary>
        /// Joins media at the given time.
        /// </summary>
        void StitchMedia(ObjectId mediaId, long time);
        /// <summary>
        /// Removes the stitch at the given time, which is passed as a double unlike the other times
        /// here.
        /// </summary>
        void Unstitch(ObjectId mediaId, double stitchTime);
        /// <summary>
        /// Removes every stitch.
        /// </summary>
        void RemoveAllStitches();
        /// <summary>
        /// Reloads the source of the media.
        /// </summary>
        void UpdateMediaSource(ObjectId mediaID);
        /// <summary>
        /// Opens a trim session; the MediaTrim and EndMediaTrim calls must use the same edge.
        /// </summary>
        void StartMediaTrim(ObjectId mediaId, DragPosition dragPosition);
        /// <summary>
        /// Trims to the given time from the dragged edge.
        /// </summary>
        void MediaTrim(ObjectId mediaId, long trimTime, DragPosition dragPosition);
        /// <summary>
        /// Closes the trim session.
        /// </summary>
        void EndMediaTrim(ObjectId mediaId, DragPosition dragPosition);

        /// <summary>
        /// Updates whether all selected transitions are disabled.
        /// </summary>
        void UpdateAreAllSelectedTransitionsDisabled();

        /// <summary>
        /// Replaces the old file name with the new file name on the media using it.
        /// </summary>
        void UpdateMediasFileName(string oldFileName, string newFileName);

        /// <summary>
        /// True if the media is a dynamic caption visualizer callout.
        /// </summary>
        bool IsDynamicCaptionVisualizerCallout(IMediaViewModel media);

        /// <summary>
        /// Tells the engine whether the group shows its tracks.
        /// </summary>
        void SetIsGroupExpanded(ObjectId mediaId, bool expanded);
    }
}
