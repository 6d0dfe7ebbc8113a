/*
 * Keeps a decibel slider value and the audio analyzer gate's timeline gain in step in both
 * directions. Gain changes from the gate are converted to decibels and set on the slider. Slider
 * changes are converted to gain and sent to the gate, unless the gain barely differs from the last
 * one received.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using InteropDependencies.AudioAnalyzer;
    using InteropDependencies.Project;
    using WPFCommonFiles.Interfaces;
    using WPFTimeline.AudioAnalyzer;

    public class MasterGainSliderViewModel : Prism.Mvvm.BindableBase, IMasterGainSliderViewModel, IControlCommandCombinerProvider
    {
        private readonly IAudioAnalyzerGate _audioAnalyzerGate;
        private readonly IAudioValueCalculator _audioValueCalculator;

        /// <summary>
        /// Last gain received from the gate, or the gain for 0 dB at construction, used to keep a
        /// gate update from being sent straight back.
        /// </summary>
        private double _gain;
        private double _decibels;

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public MasterGainSliderViewModel(IAudioAnalyzerGate audioAnalyzerGate, IAudioValueCalculator audioValueCalculator, IControlCommandCombiner controlCommandCombiner)
        {
            this._audioAnalyzerGate = audioAnalyzerGate ?? throw new ArgumentNullException(nameof(audioAnalyzerGate));
            this._audioValueCalculator = audioValueCalculator ?? throw new ArgumentNullException(nameof(audioValueCalculator));
            this.ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));

            this._gain = this._audioValueCalculator.ConvertToGain(this._decibels);
            this._audioAnalyzerGate.TimelineGainChanged += this.TimelineGainChanged;
        }

        private void TimelineGainChanged(object sender, TimelineGainChangedEventArgs e)
        {
            // Stored before Decibels is set so the setter compares against the gain that just came
            // in.
            this._gain = e.Gain;
            double decibels = this._audioValueCalculator.ConvertToDecibels(e.Gain);
            // A gain whose decibels are negative infinity is shown as -60.1, just below the -60
            // threshold used by IsNegativeInfinity.
            this.Decibels = double.IsNegativeInfinity(decibels) ? -60.1 : decibels;
        }

        public double Decibels
        {
            get => this._decibels;
            set
            {
                if (this.SetProperty(ref this._decibels, value))
                {
                    double gain = this._audioValueCalculator.ConvertToGain(this._decibels);
                    this.RaisePropertyChanged(nameof(this.IsNegativeInfinity));
                    // Differences in gain under 0.00001 are treated as no change.
                    if (!this.IsAlmostTheSame(this._gain, gain))
                    {
                        this._audioAnalyzerGate.SetTimelineGain(gain);
                    }
                }
            }
        }

        private bool IsAlmostTheSame(double oldValue, double newValue)
        {
            return Math.Abs(oldValue - newValue) < 0.00001;
        }

        public bool IsNegativeInfinity => this.Decibels < -60;
    }
}
