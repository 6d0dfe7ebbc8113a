using InteropDependencies;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFTimeline.Interfaces;
using WPFTimeline.Tracks;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    /// <summary>
    /// Contract for the per-mixer track lists and track state shared during drags and resizes.
    /// </summary>
    public interface ITrackProvider
    {
        /// <summary>
        /// True while a media drag is in progress.
        /// </summary>
        bool IsMediaDragging { get; set; }
        /// <summary>
        /// True while a track is being resized.
        /// </summary>
        bool IsResizingTrack { get; set; }
        /// <summary>
        /// Tracks that are marked as temporary.
        /// </summary>
        ObservableCollection<ITrackViewModel> TemporaryTracks { get; }

        /// <summary>
        /// Marks the given tracks as temporary.
        /// </summary>
        /// <param name="trackIds"></param>
        void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds);

        /// <summary>
        /// Builds a fresh track list for the media host.
        /// </summary>
        void InitializeNewTrackList(IMediaHost mediaHost);

        /// <summary>
        /// Clears every track list.
        /// </summary>
        void ResetAll();

        /// <summary>
        /// Adds the track to the mixer at the given index.
        /// </summary>
        void AddTrack(ObjectId mixerId, ITrackViewModel trackVM, int trackIndex);

        /// <summary>
        /// Will remove the given ITrackViewModel from whatever TrackList its contained in
        ///
        /// </summary>
        /// <param name="track"></param>
        void RemoveTrack(ITrackViewModel track);

        /// <summary>
        /// Moves the track to the new index.
        /// </summary>
        void ReindexTrack(ITrackViewModel track, int newTrackIndex);

        /// <summary>
        /// True if the mixer has empty tracks that can be removed.
        /// </summary>
        bool CanRemoveEmptyTracks(ObjectId mixerId);

        /// <summary>
        /// Opens a resize session; EndTrackResize must close it.
        /// </summary>
        void StartTrackResize(ITrackViewModel trackVM = null);

        /// <summary>
        /// Closes the resize session.
        /// </summary>
        void EndTrackResize();

        /// <summary>
        /// Distance in pixels from the track's top edge to the bottom of the timeline.
        /// </summary>
        double GetHeightFromTopOfTrackToBottomOfTimeline(ObjectId trackId);

        /// <summary>
        /// Index of the track in its list.
        /// </summary>
        int GetIndexOfTrack(ITrackViewModel trackVm);

        /// <summary>
        /// Topmost track of the mixer.
        /// </summary>
        ITrackViewModel GetTopTrack(ObjectId mixerId);

        /// <summary>
        /// Looks up a track by id.
        /// </summary>
        ITrackViewModel GetTrack(ObjectId trackId);

        /// <summary>
        /// Track of the mixer at the given index.
        /// </summary>
        ITrackViewModel GetTrackAtIndex(ObjectId mixerId, int trackIndex);

        /// <summary>
        /// Looks up a track, scoped to the given mixer.
        /// </summary>
        ITrackViewModel SafeGetTrack(ObjectId mixerId, ObjectId trackId);

        /// <summary>
        /// Track info of the mixer, keyed by track id.
        /// </summary>
        Dictionary<ObjectId, TrackInfo> TrackInfoDictionary(ObjectId mixerId);

        /// <summary>
        /// Observable track list of the mixer.
        /// </summary>
        ObservableCollection<ITrackViewModel> TrackList(ObjectId mixerId);

        /// <summary>
        /// Handles the removal of the given media.
        /// </summary>
        /// <param name="media"></param>
        void MediaRemoved(IMediaViewModel media);

        /// <summary>
        /// Returns all of the soloed tracks for the mixer.
        /// </summary>
        /// <param name="mixerId"></param>
        IEnumerable<ITrackViewModel> GetAllSoloTracks(ObjectId mixerId);
    }
}
