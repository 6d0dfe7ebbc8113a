/*
 * Declares per-mixer evaluation of track mattes and of track and media visibility.
 */
using InteropDependencies;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    public interface ITrackEvaluator
    {
        void EvaluateTrackMatte(ObjectId mixerId);
        void EvaluateTrackAndMediaVisibility(ObjectId mixerId);
    }
}
