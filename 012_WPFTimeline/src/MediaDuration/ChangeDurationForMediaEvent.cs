using InteropDependencies;
using Prism.Events;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.MediaDuration
{
    /// <summary>
    /// Event to request a media duration change
    /// </summary>
    public class ChangeDurationForMediaEvent : PubSubEvent<ChangeDurationForMediaEventArgs>
    {
    }
}
