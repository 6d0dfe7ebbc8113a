/*
 * Declares how callers obtain a timeline tab view model for a given media host.
 */
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public interface ITimelineTabViewModelFactory
    {
        ITimelineTabViewModel CreateTimelineTabViewModel(IMediaHost mediaHost, bool permanent);
    }
}
