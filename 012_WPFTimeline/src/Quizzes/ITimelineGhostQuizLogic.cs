using WPFTimeline.Parameters;

namespace WPFTimeline.Quizzes;

/// <summary>
/// Ghost quiz preview and click-to-add on the timeline.
/// </summary>
public interface ITimelineGhostQuizLogic : ITimelineGhostParameterLogic
{
}
