using InteropDependencies;
using InteropDependencies.Timeline;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors;

/// <summary>
/// Describes what lies under the pointer during a timeline drag: host, track, media and edge.
/// </summary>
public class UnderMouseTargetInfo
{
    public IMediaHost MediaHostUnderTarget { get; set; }

    /// <summary>
    /// When not above the tracks, the OffsetFromBottomOfMediaHost is actually relative to the bottom of the
    /// media host the mouse is over
    /// </summary>
    public double OffsetFromBottomOfMediaHost { get; set; }
    public bool IsAboveTracks { get; set; }
    public ObjectId TrackIdUnderTarget { get; set; }
    public IMediaViewModel MediaUnderTarget { get; set; }
    public DragPosition DragPositionUnderTarget { get; set; }
}
