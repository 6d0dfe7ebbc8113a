/*
 * Builds timeline tab view models by constructing a TimelineTabViewModel around the supplied media
 * host.
 */
using WPFTimeline;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public class TimelineTabViewModelFactory : ITimelineTabViewModelFactory
    {
        public ITimelineTabViewModel CreateTimelineTabViewModel(IMediaHost mediaHost, bool permanent)
        {
            return new TimelineTabViewModel(mediaHost);
        }
    }
}
