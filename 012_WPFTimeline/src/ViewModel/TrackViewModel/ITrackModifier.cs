/*
 * Declares the edit requests made against tracks: pasting, adding transitions to media, changing a
 * track's height, hidden state, matte mode, magnetism, solo, lock and text, and inserting,
 * removing, swapping or clearing empty tracks within a mixer.
 */
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Transitions;
using System.Collections.Generic;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    public interface ITrackModifier
    {
        /// <summary>
        /// Takes no arguments, unlike PasteAtTrack, which names a track and a start time.
        /// </summary>
        bool CanPasteAtTrack();
        void PasteAtTrack(ObjectId trackId, long startTime);
        void RequestAddTransitionToMedia(ObjectId mediaId, string transitionName, TransitionPosition pos);
        void RequestAddTransitionToSelectedMedia(string transitionName, TransitionPosition pos);
        void RequestChangeHeight(ObjectId trackId, double newHeight);
        void RequestChangeIsHidden(ObjectId trackId, bool isHidden);
        void RequestChangeMatteMode(ObjectId trackId, MatteModes matteMode);
        void RequestChangeIsMagnetic(ObjectId trackId, bool isMagnetic);
        /// <summary>
        /// Solo is the only request here that takes several track ids at once and applies one value
        /// to all of them.
        /// </summary>
        void RequestChangeIsSolo(IEnumerable<ObjectId> trackIds, bool isSolo);
        void RequestChangeIsLocked(ObjectId trackId, bool isLocked);
        void RequestChangeText(ObjectId trackId, string newText);
        void RequestInsertTrack(ObjectId mixerId, int index);
        void RequestRemoveEmptyTracks(ObjectId mixerId);
        void RequestRemoveTrack(ObjectId trackId);
        void RequestSwapTrack(ObjectId mixerId, ObjectId trackId1, ObjectId trackId2);
    }
}
