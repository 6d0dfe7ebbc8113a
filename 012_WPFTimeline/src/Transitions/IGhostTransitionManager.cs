/*
 * Declares a start, update and end call sequence for dragging a named transition onto the timeline
 * over media.
 */
using InteropDependencies.Transitions;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Transitions
{
    public interface IGhostTransitionManager
    {
        void StartTransitionDragToTimeline(string transitionName);
        bool UpdateTransitionDragToTimeline(IMediaViewModel primaryMediaVM, TransitionPosition insertPos);
        void EndTransitionDragToTimeline();
    }
}
