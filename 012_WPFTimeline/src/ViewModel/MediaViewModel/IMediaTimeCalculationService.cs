using InteropDependencies;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Converts between global and local times and computes the visible span of media, which
    /// stitches can cover.
    /// </summary>
    public interface IMediaTimeCalculationService
    {
        /// <summary>
        /// Attempts to find the media at a given time on the track.
        ///
        /// returns null if nothing is at the time.
        /// </summary>
        /// <param name="trackId"></param>
        /// <param name="relativeTime"></param>
        /// <returns></returns>
        IMediaViewModel MediaAtTime(
            ObjectId trackId,
            long relativeTime);

        /// <summary>
        /// Converts the global time to the time as it relates to the given mixer.
        /// </summary>
        /// <param name="globalTime">Global time.</param>
        /// <param name="mixerId"></param>
        /// <returns></returns>
        long GlobalTimeToMixerTime(long globalTime, ObjectId mixerId);
        /// <summary>
        /// Converts the global time to the parametric time as it relates to the parent mixer,
        /// without including the trim of the parent mixer.
        /// </summary>
        /// <param name="globalTime">Global time.</param>
        /// <param name="mixerId"></param>
        /// <returns></returns>
        public long GlobalTimeToParentNoTrimParametricTime(long globalTime, ObjectId mixerId);

        /// <summary>
        /// Gets the global start time of media in the context.
        /// </summary>
        /// <param name="media">Child media</param>
        /// <param name="visibleStart">returns the visible global start of the media</param>
        /// <returns></returns>
        long GlobalStartTimeOfMedia(
            IMediaViewModel media, bool visibleStart = false);

        /// <summary>
        /// Gets the global start frame of media in the context.
        /// </summary>
        /// <param name="media">Child media</param>
        /// <param name="visibleStart">returns the visible global start of the media</param>
        /// <returns>global frame timing.</returns>
        long GlobalStartFrameOfMedia(IMediaViewModel media, bool visibleStart = false);

        /// <summary>
        /// Helper method to find the start time that is visible in the timeline
        /// </summary>
        /// <param name="media">The child media</param>
        /// <returns>The start time displayed in the timeline</returns>
        long VisibleStartTimeOfMedia(IMediaViewModel media);

        /// <summary>
        /// Helper method to find the end offset not covered by stitches in the timeline.
        /// </summary>
        /// <param name="media">The child media</param>
        /// <returns>The visible end offset of the media</returns>
        long VisibleEndOffsetOfMedia(IMediaViewModel media);

        /// <summary>
        /// Helper method to find the visible duration of the media in the timeline.
        /// </summary>
        /// <param name="media">The child media</param>
        /// <returns>The visible duration of the media</returns>
        long VisibleDurationOfMedia(IMediaViewModel media); 
    }
}
