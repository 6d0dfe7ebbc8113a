/*
 * Recomputes derived track state for one mixer by passing that mixer's current track list to
 * specialised evaluators. Track-matte affiliation is evaluated on its own. Visibility is a
 * two-step pass: the solo evaluator runs first, then each track's IsInvisible value is copied onto
 * its media through the property service. Each step fetches the track list from the provider again
 * rather than sharing one.
 */
using WPFTimeline.TrackMatte;
using WPFTimeline.TrackSoloing;
using WPFTimeline.ViewModel.MediaViewModel;
using InteropDependencies;

namespace WPFTimeline.ViewModel.TrackViewModel;

public class TrackEvaluator : ITrackEvaluator
{
    readonly ITrackProvider _trackProvider;
    readonly ITrackMatteAffiliationEvaluator _trackMatteAffiliationEvaluator;
    readonly ITrackSoloEvaluator _trackSoloEvaluator;
    readonly IMediaTrackPropertyService _mediaTrackPropertyService;
    public TrackEvaluator(ITrackProvider trackProvider, ITrackMatteAffiliationEvaluator trackMatteAffiliationEvaluator, ITrackSoloEvaluator trackSoloEvaluator, IMediaTrackPropertyService mediaTrackPropertyService)
    {
        _trackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
        _trackMatteAffiliationEvaluator = trackMatteAffiliationEvaluator ?? throw new ArgumentNullException(nameof(trackMatteAffiliationEvaluator));
        _trackSoloEvaluator = trackSoloEvaluator ?? throw new ArgumentNullException(nameof(trackSoloEvaluator));
        _mediaTrackPropertyService = mediaTrackPropertyService ?? throw new ArgumentNullException(nameof(mediaTrackPropertyService));
    }
    public void EvaluateTrackMatte(ObjectId mixerId)
    {
        _trackMatteAffiliationEvaluator.Evaluate(_trackProvider.TrackList(mixerId));
    }
    public void EvaluateTrackAndMediaVisibility(ObjectId mixerId)
    {
        // The solo evaluation must come before the media pass, because the media pass reads each
        // track's IsInvisible as it stands at that moment.
        EvaluateTrackIsInvisibleFromSolo(mixerId);
        UpdateMediaVisibilityOnAllTracks(mixerId);
    }
    void EvaluateTrackIsInvisibleFromSolo(ObjectId mixerId)
    {
        _trackSoloEvaluator.Evaluate(_trackProvider.TrackList(mixerId));
    }
    void UpdateMediaVisibilityOnAllTracks(ObjectId mixerId)
    {
        // Each track's IsInvisible value goes to all of its media in a single call, and is written
        // to the media whether or not it changed.
        foreach (ITrackViewModel ivm in _trackProvider.TrackList(mixerId))
        {
            _mediaTrackPropertyService.SetTrackPropertyOnMedia(ivm.MediaList, MediaPropertyName.IsInvisible, ivm.IsInvisible);
        }
    }
}
