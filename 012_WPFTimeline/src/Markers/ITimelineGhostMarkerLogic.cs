using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

/// <summary>
/// Ghost marker preview and click-to-add on the timeline.
/// </summary>
public interface ITimelineGhostMarkerLogic : ITimelineGhostParameterLogic
{
}
