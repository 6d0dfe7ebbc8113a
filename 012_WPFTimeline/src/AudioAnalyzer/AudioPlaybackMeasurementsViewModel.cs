/*
 * Keeps one decibel-value view model per audio channel and refreshes them from measurements
 * reported by the analyzer gate. The constructor sizes the collection from the gate's channel
 * count and subscribes to its measurement event. Each event converts peak and RMS through the
 * calculator and assigns the results to the channels in order. Values start at, and are reset to,
 * negative infinity, which is what ConvertToDecibels yields for a zero measurement.
 */
using InteropDependencies.AudioAnalyzer;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.EventArguments;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.AudioAnalyzer
{
    public class AudioPlaybackMeasurementsViewModel : ViewModelBase, IAudioPlaybackMeasurementsViewModel
    {
        private readonly IAudioAnalyzerGate _audioAnalyzerGate;
        private readonly IAudioValueCalculator _audioValueCalculator;

        public ObservableCollection<AudioPlaybackMeasurementValuesViewModel> AudioValuesInDecibel { get; }

        public AudioPlaybackMeasurementsViewModel(IAudioAnalyzerGate audioAnalyzerGate, IAudioValueCalculator audioValueCalculator)
        {
            _audioAnalyzerGate = audioAnalyzerGate ?? throw new ArgumentNullException(nameof(audioAnalyzerGate));
            _audioValueCalculator = audioValueCalculator ?? throw new ArgumentNullException(nameof(audioValueCalculator));

            AudioValuesInDecibel = new ObservableCollection<AudioPlaybackMeasurementValuesViewModel>();
            InitializeAudioValuesInDecibel();

            _audioAnalyzerGate.AudioPlaybackMeasurementsCalculated += OnAudioPlaybackMeasurementsCalculated;
        }

        public void InitializeAudioValuesInDecibel()
        {
            // Clearing first lets this run again when the channel count changes. Items are
            // replaced rather than reused, so code holding the old items stops seeing updates.
            AudioValuesInDecibel.Clear();
            var numberOfAudioChannels = _audioAnalyzerGate.GetNumberOfAudioChannels();
            for (var i = 0; i < numberOfAudioChannels; i++)
            {
                var defaultAudioValue = new AudioPlaybackMeasurementValuesViewModel
                {
                    PeakInDecibel = float.NegativeInfinity,
                    RMSInDecibel = float.NegativeInfinity
                };
                AudioValuesInDecibel.Add(defaultAudioValue);
            }
        }

        public void ResetAudioValuesInDecibel()
        {
            foreach (var audioValuesInDecibel in AudioValuesInDecibel)
            {
                audioValuesInDecibel.PeakInDecibel = float.NegativeInfinity;
                audioValuesInDecibel.RMSInDecibel = float.NegativeInfinity;
            }
        }

        /// <summary>
        /// Pairs measurements with channels by position: the first measurement goes to the first
        /// channel, and so on. With 2 channels and 3 measurements, the third is ignored. With 3
        /// channels and 2 measurements, the third channel keeps its previous values.
        /// </summary>
        private void OnAudioPlaybackMeasurementsCalculated(object sender, AudioPlaybackMeasurementsCalculatedEventArgs e)
        {
            // Copied to a list so items can be removed from the front as they are consumed,
            // without touching the event's sequence.
            var audioPlaybackMeasurementsList = e.AudioPlaybackMeasurements.ToList();
            foreach (var audioValuesInDecibel in AudioValuesInDecibel)
            {
                if (audioPlaybackMeasurementsList.Any())
                {
                    var audioValues = audioPlaybackMeasurementsList.ElementAt(0);
                    audioValuesInDecibel.PeakInDecibel = _audioValueCalculator.ConvertToDecibels(audioValues.Peak);
                    audioValuesInDecibel.RMSInDecibel = _audioValueCalculator.ConvertToDecibels(audioValues.RMS);
                    audioPlaybackMeasurementsList.RemoveAt(0);
                }
            }
        }
    }
}
