/*
 * Declares one call that syncs track heights for a given mixer id.
 */
using InteropDependencies;


namespace WPFTimeline.ViewModel.TrackViewModel
{
    public interface ITrackHeightSynchronizer
    {
        void SyncTrackHeightsForMixer(ObjectId mixerId);
    }
}
