/*
 * Contract for a view model exposing decibel measurement entries, with methods to initialize and
 * reset them.
 */
using System.Collections.ObjectModel;

namespace WPFTimeline.AudioAnalyzer
{
    public interface IAudioPlaybackMeasurementsViewModel
    {
        ObservableCollection<AudioPlaybackMeasurementValuesViewModel> AudioValuesInDecibel { get; }

        void InitializeAudioValuesInDecibel();
        void ResetAudioValuesInDecibel();
    }
}
