/*
 * Declares evaluation of track matte affiliations over a given set of tracks.
 */
using System.Collections.Generic;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TrackMatte
{
    public interface ITrackMatteAffiliationEvaluator
    {
        void Evaluate(IEnumerable<ITrackViewModel> tracks);
    }
}
