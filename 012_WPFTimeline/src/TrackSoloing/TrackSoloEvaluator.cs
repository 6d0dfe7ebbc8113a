/*
 * Applies solo state across a set of tracks. Once any track is soloed, every non-solo track is
 * marked invisible and every track is told the mixer has solo tracks. Null or empty input changes
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TrackSoloing
{
    public class TrackSoloEvaluator : ITrackSoloEvaluator
    {
        public void Evaluate(IEnumerable<ITrackViewModel> tracks)
        {
            if (tracks == null || !tracks.Any())
            {
                return;
            }

            bool anyTracksSolo = tracks.Any(t => t.IsSolo);

            foreach (ITrackViewModel track in tracks)
            {
                track.IsInvisibleFromSolo = !track.IsSolo && anyTracksSolo;
                track.DoesMixerHaveSoloTracks = anyTracksSolo;
            }
        }
    }
}
