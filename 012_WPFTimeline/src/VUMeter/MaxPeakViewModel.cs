/*
 * Holds the highest peak level, in decibels, seen across all audio measurements since the last
 * reset, for a max-peak display. Each measurement batch from the analyzer gate yields its largest
 * absolute peak gain. That gain is converted to decibels and kept only if it is above the stored
 * value. The reset command and Initialize set the value back to negative infinity.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using InteropDependencies.AudioAnalyzer;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.EventArguments;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFTimeline.AudioAnalyzer;

    public class MaxPeakViewModel : ViewModelBase, IMaxPeakViewModel
    {
        private readonly IAudioAnalyzerGate _audioAnalyzerGate;
        private readonly IAudioValueCalculator _audioValueCalculator;

        private float _maxPeakInDecibels;
        private ICommand _resetMaxPeakCommand;

        public MaxPeakViewModel(IAudioAnalyzerGate audioAnalyzerGate, IAudioValueCalculator audioValueCalculator)
        {
            this._audioAnalyzerGate = audioAnalyzerGate ?? throw new ArgumentNullException(nameof(audioAnalyzerGate));
            this._audioValueCalculator = audioValueCalculator ?? throw new ArgumentNullException(nameof(audioValueCalculator));

            // Negative infinity marks that no peak has been recorded yet.
            this.MaxPeakInDecibels = float.NegativeInfinity;
            this._audioAnalyzerGate.AudioPlaybackMeasurementsCalculated += this.OnAudioValuesCalculated;
        }

        public float MaxPeakInDecibels
        {
            get => this._maxPeakInDecibels;
            private set
            {
                // The dependent flags are only announced when the stored value actually changes.
                if (this.SetProperty(ref this._maxPeakInDecibels, value))
                {
                    this.OnPropertyChanged(nameof(this.IsClipping));
                    this.OnPropertyChanged(nameof(this.IsNegativeInfinity));
                }
            }
        }

        /// <summary>
        /// 0 dB or more counts as clipping.
        /// </summary>
        public bool IsClipping => this.MaxPeakInDecibels >= 0;

        public bool IsNegativeInfinity => float.IsNegativeInfinity(this.MaxPeakInDecibels);

        public ICommand ResetMaxPeakCommand
        {
            get
            {
                // Created on first use and kept; it can always execute.
                return this._resetMaxPeakCommand ?? (this._resetMaxPeakCommand = new RelayCommand(() => this.ResetMaxPeak(), () => true));
            }
        }

        private void ResetMaxPeak()
        {
            this.MaxPeakInDecibels = float.NegativeInfinity;
        }

        private void OnAudioValuesCalculated(object sender, AudioPlaybackMeasurementsCalculatedEventArgs e)
        {
            var audioPlaybackMeasurements = e.AudioPlaybackMeasurements;
            if (!audioPlaybackMeasurements.Any())
            {
                return;
            }

            // Peaks are taken as absolute values, so a negative sample counts by its size; for
            // example, peaks 0.5 and -0.8 give 0.8.
            float gainMaxPeak = 0;
            foreach (var measurement in audioPlaybackMeasurements)
            {
                float measurementGainMaxPeak = Math.Abs(measurement.Peak);
                if (measurementGainMaxPeak > gainMaxPeak)
                {
                    gainMaxPeak = measurementGainMaxPeak;
                }
            }

            float maxPeakInDecibels = this._audioValueCalculator.ConvertToDecibels(gainMaxPeak);
            // Only a higher value replaces the stored one, so quieter batches leave the maximum in
            // place until a reset.
            if (maxPeakInDecibels > this.MaxPeakInDecibels)
            {
                this.MaxPeakInDecibels = maxPeakInDecibels;
            }
        }

        public void Initialize()
        {
            this.ResetMaxPeak();
        }
    }
}
