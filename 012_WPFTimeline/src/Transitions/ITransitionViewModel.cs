/*
 * Declares a transition's view model: its id, the media ids connected on its left and right, start
 * time, duration, trim offset and state flags.
 */
using InteropDependencies;

namespace WPFTimeline.Transitions
{
    public interface ITransitionViewModel
    {
        ObjectId LeftConnectedMediaId { get; set; }
        ObjectId RightConnectedMediaId { get; set; }
        void SetStartTimeAndDuration(long startTime, long duration);
        long StartTrimOffset { get; set; }
        ObjectId TransitionId { get; }
        bool IsReplacingAnotherTransition { get; set; }
        bool ShowOnTimeline { get; set; }
    }
}
