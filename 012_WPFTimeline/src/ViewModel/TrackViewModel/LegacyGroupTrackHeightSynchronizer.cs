using System;
using System.Linq;
using System.Runtime.CompilerServices;
using InteropDependencies;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    /// <summary>
    /// A <see cref="ITrackHeightSynchronizer"/> that synchronizes group track heights with their root parent.
    /// </summary>
    public class LegacyGroupTrackHeightSynchronizer : ITrackHeightSynchronizer
    {
        #region Private Fields

        /// <summary>
        /// The provider used to retrieve tracks.
        /// </summary>
        private readonly ITrackProvider _trackProvider;

        /// <summary>
        /// The provider used to retrieve media and media hosts.
        /// </summary>
        private readonly IMediaProvider _mediaProvider;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Constructs an instance of the class.
        /// </summary>
        /// <param name="trackProvider">An <see cref="ITrackProvider"/> to use for retrieving <see cref="ITrackViewModel"/> items.</param>
        /// <param name="mediaProvider">An <see cref="IMediaProvider"/> to use to retrieve the containing media host.</param>
        /// <exception cref="ArgumentNullException">Raised when one or more arguments are <c>null</c>.</exception>
        public LegacyGroupTrackHeightSynchronizer(ITrackProvider trackProvider, IMediaProvider mediaProvider)
        {
            // Both providers are needed to walk from a nested track up to the timeline, so null is
            // rejected here instead of failing later during a sync.
            _trackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        }

        #endregion Constructors

        #region ITrackHeightSynchronizer Implementation

        /// <inheritdoc />
        public void SyncTrackHeightsForMixer(ObjectId mixerId)
        {
            // Only the tracks of the given mixer are walked at the top level; any nested groups
            // are reached through the recursion in SyncTrackHeight.
            foreach (var currentTrackViewModel in _trackProvider.TrackList(mixerId))
            {
                SyncTrackHeight(currentTrackViewModel);
            }
        }

        #endregion ITrackHeightSynchronizer Implementation

        #region Private Methods

        /// Sync Group Track Heights
        private void SyncTrackHeight(ITrackViewModel track)
        {
            // Sets the height first so that every group nested on this track is synced against the
            // height that was just resolved.
            track.Height = GetRootTrackHeight(track);

            foreach (var mediaVM in track.MediaList)
            {
                if (mediaVM is GroupViewModel groupViewModel)
                {
                    // Into the Group. Recurse.
                    foreach (ITrackViewModel groupTrackViewModel in groupViewModel.MediaHostViewModel.Tracks.ToList())
                    {
                        SyncTrackHeight(groupTrackViewModel);
                    }
                    // Raised once for each group, after all of its tracks have been updated.
                    groupViewModel.MediaHostViewModel.RaiseTrackInfoDictionaryChanged();
                }

                // Raised for every media item on the track, not only for groups, so plain clips
                // also pick up the new height.
                mediaVM.RaiseHeightChanged();
            }
        }

        /// Calculate the height according to the root    
        private double GetRootTrackHeight(ITrackViewModel track)
        {
            var mediaHost = _mediaProvider.MediaHostWithMixerId(track.ParentMixerId);

            // Reached the root
            if (mediaHost == _mediaProvider.GetTimelineMediaHost())
            {
                // At the root the track's own height is used as it stands.
                return track.Height;
            }

            // Otherwise, recurse
            GroupViewModel groupViewModel = _mediaProvider.MediaFromMediaHost(mediaHost) as GroupViewModel;
            if (groupViewModel != null)
            {
                var trackAbove = _trackProvider.GetTrackAtIndex(groupViewModel.ParentMixerId, groupViewModel.TrackIndex + track.TrackIndex);
                if (trackAbove == null)
                {
                    // 56 is used when the group's tracks reach past the last track of the parent,
                    // or when the host does not belong to a group.
                    return 56; // return default track height, top track height is always normal.
                }
                return GetRootTrackHeight(trackAbove);
            }
            return 56; // return default track height, top track height is always normal.
        }

        #endregion Private Methods
    }
}
