using InteropDependencies;
using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IMixer
    {
        event EventHandler<TrackAddedEventArgs> TrackAdded;
        event EventHandler<TrackEventArgs> TrackRemoved;
        // This method provides a mechanism for the native editor to provide us
        //  a structure that contains function pointers to methods that update
        //  this UI classes viewmodel.
        void SetReporter(IntPtr trackReporter);
        /// <summary>
        /// index is the position among the mixer's tracks.
        /// </summary>
        void AddTrack(ObjectId mixerId, int index);
        void RemoveTrack(ObjectId trackId);
        void RemoveEmptyTracks(ObjectId mixerId);
        void SwapTracks(ObjectId mixerId, ObjectId trackId1, ObjectId trackId2);
        /// <summary>
        /// Wrap several track changes between StartMixerChanges and StopMixerChanges so they are
        /// handled as one batch.
        /// </summary>
        void StartMixerChanges();
        void StopMixerChanges();
    }
}
