using ObsaDex.ExtensibilityFramework;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// NOTE: This interface was needed to get the
    /// LayoutFileControlViewModel to talk to the container (in this case host) for the WPFTimeline to
    /// get the current timeline's QuizManager.
    /// </summary>
    public interface ITimelineContainer
    {
        /// <summary>
        /// Lets non-timeline code reach the current timeline's managers.
        /// </summary>
        ITimelineViewModel GetTimelineViewModel();
    }
}
