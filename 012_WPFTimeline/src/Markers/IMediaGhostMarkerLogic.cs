using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

/// <summary>
/// Ghost marker preview and click-to-add on a clip.
/// </summary>
public interface IMediaGhostMarkerLogic : IMediaGhostParameterLogic
{
}
