/*
 * Delegate types returning the marker manager, quiz manager or timeline duration on demand.
 */
using WPFTimeline.Markers;
using WPFTimeline.Quizzes;

namespace WPFTimeline
{
    public delegate IMarkerManager GetMarkerManagerFunction();

    public delegate IQuizManager GetQuizManagerFunction();

    public delegate long GetTimelineDurationFunction();
}
