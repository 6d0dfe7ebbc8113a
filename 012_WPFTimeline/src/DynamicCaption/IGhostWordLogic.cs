using WPFTimeline.Parameters;

namespace WPFTimeline.DynamicCaption;

/// <summary>
/// Ghost word preview and click-to-add on a clip's transcript.
/// </summary>
public interface IGhostWordLogic : IMediaGhostParameterLogic
{
}
