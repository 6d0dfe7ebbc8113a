/*
 * Declares one solo evaluation pass over a given set of tracks.
 */
using System.Collections.Generic;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TrackSoloing
{
    public interface ITrackSoloEvaluator
    {
        void Evaluate(IEnumerable<ITrackViewModel> tracks);
    }
}
