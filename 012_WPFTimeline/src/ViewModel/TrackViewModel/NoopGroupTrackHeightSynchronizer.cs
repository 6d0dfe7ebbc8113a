using InteropDependencies;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    /// <summary>
    /// A <see cref="ITrackHeightSynchronizer"/> that performs no synchronization.
    /// </summary>
    public class NoopGroupTrackHeightSynchronizer : ITrackHeightSynchronizer
    {
        #region ITrackHeightSynchronizer Implementation

        /// <inheritdoc />
        public void SyncTrackHeightsForMixer(ObjectId mixerId)
        {
            // no-op
            return;
        }

        #endregion ITrackHeightSynchronizer Implementation
    }
}
