/*
 * Holds the peak and RMS levels in decibels for one audio channel, and raises a separate event
 * each time either level is assigned.
 */
using System;
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.AudioAnalyzer
{
    public class AudioPlaybackMeasurementValuesViewModel : ViewModelBase
    {
        public event EventHandler PeakInDecibelCalculated;
        public event EventHandler RMSInDecibelCalculated;

        private float _peakInDecibel;
        public float PeakInDecibel
        {
            get => _peakInDecibel;
            set
            {
                SetProperty(ref _peakInDecibel, value);
                // Raised on every assignment with null event args, even when the value is
                // unchanged.
                PeakInDecibelCalculated?.Invoke(this, null);
            }
        }

        private float _rmsInDecibel;
        public float RMSInDecibel
        {
            get => _rmsInDecibel;
            set
            {
                SetProperty(ref _rmsInDecibel, value);
                RMSInDecibelCalculated?.Invoke(this, null);
            }
        }
    }
}
