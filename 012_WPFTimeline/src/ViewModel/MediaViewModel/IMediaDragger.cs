using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;
using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Contract for dragging media on the timeline and for adding files or callouts to a track.
    /// </summary>
    public interface IMediaDragger
    {
        /// <summary>
        /// Applies smart focus dragdrop for the media.
        /// </summary>
        /// <param name="mediaId">Media id to check</param>
        void ApplySmartFocusDragDrop(ObjectId mediaId);

        /// <summary>
        /// Updates a ripple insert drag on the given track at the given time.
        /// </summary>
        /// <param name="currentTrackId"></param>
        /// <param name="time"></param>
        void RippleInsertUpdateDrag(ObjectId currentTrackId, long time);

        /// <summary>
        /// Determines if dragging of a media can start.
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        bool StartDrag(MediaViewModelBase media);

        /// <summary>
        /// Updates the mixer/timeline using the location on the timeline
        /// as passed.
        /// </summary>
        /// <param name="currentTrackId"></param>
        /// <param name="time"></param>
        void UpdateDrag(ObjectId currentTrackId, long time);


        /// <summary>
        /// Completes the drag operation.
        /// </summary>
        /// <param name="media"></param>
        void EndDrag(MediaViewModelBase media, bool dragSuccess = true);

        /// <summary>
        /// Call this when a drag enters the timeline area.
        /// </summary>
        void OnDragEnterTimeline();

        /// <summary>
        /// Call this when a drag leaves the timeline area.
        /// </summary>
        void OnDragLeaveTimeline();

        /// <summary>
        /// Expands the number of visible tracks for drag so if the user drops on the last two tracks, the drop can happen - there will be additional temporary space available.
        /// </summary>
        void AddTemporaryTracksForDrag();

        /// <summary>
        /// See <see cref="ITrackProvider.MarkTracksAsTemporary"/>
        /// </summary>
        /// <param name="trackIds"></param>
        void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds);

        /// <summary>
        /// Adds asset files at the given offset and returns the ids of the objects created.
        /// </summary>
        CreatedObjectIds AddAssetsToTrack(ITrackViewModel track, long offset, string[] files);

        /// <summary>
        /// Adds media files at the given offset and returns the ids of the objects created.
        /// </summary>
        CreatedObjectIds AddMediasToTrack(ITrackViewModel track, long offset, string[] files);

        /// <summary>
        /// Adds a callout of the given type and theme and returns the ids of the objects created.
        /// </summary>
        CreatedObjectIds AddCalloutToTrack(ITrackViewModel track, long offset, string fileName, string calloutType, string themeId);
    }
}
