/*
 * Assigns each track a track-matte role by walking the tracks in reverse order. A visible matte
 * track pairs with the next visible non-matte track that follows it in that walk; that track
 * becomes MatteAffected. Invisible tracks are marked Unaffiliated and do not break a pairing.
 */
using System.Collections.Generic;
using System.Linq;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TrackMatte
{
    public class TrackMatteAffiliationEvaluator : ITrackMatteAffiliationEvaluator
    {
        #region Implementation of ITrackMatteAffiliationEvaluator

        public void Evaluate(IEnumerable<ITrackViewModel> tracks)
        {
            if (tracks == null || !tracks.Any())
                return;

            ITrackViewModel currentMatteAppliedTrack = null;

            var matteSequenceBegan = false;

            var matteSequenceEnded = false;

            // Walking backwards puts each matte track before the track it affects. For the
            // reversed sequence matte A, then normal B, A becomes MatteApplied and B becomes
            // MatteAffected.
            foreach (var track in tracks.Reverse())
            {
                if (track.IsInvisible)
                {
                    track.TrackMatteAffiliation = TrackMatteAffiliations.Unaffiliated;

                    continue;
                }

                // Any visible track after a matte closes that matte's sequence, including a second
                // matte.
                if (matteSequenceBegan)
                    matteSequenceEnded = true;

                if (track.IsMatte)
                {
                    matteSequenceBegan = true;

                    currentMatteAppliedTrack = track;

                    track.TrackMatteAffiliation = TrackMatteAffiliations.MatteApplied;

                    continue;
                }

                if (matteSequenceEnded)
                {
                    matteSequenceBegan = false;

                    matteSequenceEnded = false;

                    track.TrackMatteAffiliation = TrackMatteAffiliations.MatteAffected;
                }
                else
                    track.TrackMatteAffiliation = TrackMatteAffiliations.Unaffiliated;
            }

            // This only applies when the walk ends inside a sequence. A matte seen last with
            // nothing after it is reset to Unaffiliated.
            if (matteSequenceBegan)
                currentMatteAppliedTrack.TrackMatteAffiliation =
                    matteSequenceEnded
                        ? TrackMatteAffiliations.MatteApplied
                        : TrackMatteAffiliations.Unaffiliated;
        }

        #endregion
    }
}
