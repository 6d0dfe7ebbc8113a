using WPFTimeline.Parameters;

namespace WPFTimeline.Quizzes;

/// <summary>
/// Ghost quiz preview and click-to-add on a clip.
/// </summary>
public interface IMediaGhostQuizLogic : IMediaGhostParameterLogic
{
}
