/*
 * Design-time root view model exposing one sample measurement view model for binding.
 */
namespace WPFTimeline.VUMeter.DesignTimeViewModels
{
    using WPFCommonViewModel.ViewModel;

    public class DesignTimeVUMeterTimelineVM : ViewModelBase
    {
        public DesignTimeAudioPlaybackMeasurementsViewModel AudioPlaybackMeasurementsViewModel { get; } = new DesignTimeAudioPlaybackMeasurementsViewModel();
    }
}
