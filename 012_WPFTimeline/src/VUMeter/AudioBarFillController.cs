/*
 * Turns peak and RMS decibel readings into pixel heights for an AudioBar's two indicator
 * rectangles, with a falling decay. New readings only ever raise the held levels. A repeating
 * timer, paired with a stopwatch for the real time between ticks, lowers both levels at a fixed
 * rate and redraws them. Once the peak falls below -60 dB, both levels are cleared and the timer
 * stops.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using WPFSharedFiles;

    public class AudioBarFillController: IAudioBarFillController
    {
        /// <summary>
        /// Decay in decibels per second of stopwatch time; a tick 0.0333 s after the last one
        /// lowers both levels by about 0.39 dB.
        /// </summary>
        private const float _decayRate = 11.8f;

        private readonly AudioBar _audioBar;
        private readonly ITimerWrapper _decayTimer;
        private readonly DecibelToLinearScalePercentage _decibelToLinearScalePercentage = new DecibelToLinearScalePercentage();
        private readonly Stopwatch _stopWatch;

        /// <summary>
        /// Negative infinity means silence, which the converter maps to a height of 0.
        /// </summary>
        private float _currentPeakDecibels = float.NegativeInfinity;
        private float _currentRMSDecibels = float.NegativeInfinity;
        private double _elapsedSecondsCache;

        public AudioBarFillController(AudioBar audioBar, ITimerWrapper decayTimer)
        {
            this._audioBar = audioBar ?? throw new ArgumentNullException(nameof(audioBar));
            this._decayTimer = decayTimer ?? throw new ArgumentNullException(nameof(decayTimer));
            this._stopWatch = new Stopwatch();

            this._decayTimer.Tick += this.OnDecayTick;
        }

        public void UpdatePeak(float peakDecibels)
        {
            // Lower readings are ignored here; the levels only fall through the decay timer.
            if (peakDecibels > this._currentPeakDecibels)
            {
                this._currentPeakDecibels = peakDecibels;
                this.UpdatePeakIndicator();
            }

            this.StartDecayTimerIfNeeded();
        }

        public void UpdateRMS(float rmsDecibels)
        {
            if (rmsDecibels > this._currentRMSDecibels)
            {
                this._currentRMSDecibels = rmsDecibels;
                this.UpdateRMSIndicator();
            }

            this.StartDecayTimerIfNeeded();
        }

        public void RefreshFill()
        {
            this.UpdatePeakIndicator();
            this.UpdateRMSIndicator();
        }

        private void OnDecayTick(object sender, EventArgs e)
        {
            double currentTime = this._stopWatch.Elapsed.TotalSeconds;
            // Uses measured elapsed time rather than the timer interval, so a late tick decays by
            // the time that actually passed.
            float timeDifference = _decayRate * (float)(currentTime - this._elapsedSecondsCache);

            this._currentPeakDecibels -= timeDifference;
            this._currentRMSDecibels -= timeDifference;

            this._elapsedSecondsCache = currentTime;

            // Only the peak decides the reset; the RMS level is cleared along with it.
            if (this._currentPeakDecibels < -60.0f)
            {
                this.Reset();
            }

            this.UpdatePeakIndicator();
            this.UpdateRMSIndicator();
        }

        /// <summary>
        /// Returns to the idle state, with both levels silent, the timer stopped, and the stopwatch
        /// and cached time at zero, so the next reading starts timing afresh.
        /// </summary>
        private void Reset()
        {
            this._currentPeakDecibels = float.NegativeInfinity;
            this._currentRMSDecibels = float.NegativeInfinity;
            this._decayTimer.StopTimer();
            this._stopWatch.Reset();
            this._elapsedSecondsCache = 0d;
        }

        private void UpdatePeakIndicator()
        {
            this._audioBar.PeakIndicator.Height = this.GetHeight(this._currentPeakDecibels);
        }

        private void UpdateRMSIndicator()
        {
            this._audioBar.RMSIndicator.Height = this.GetHeight(this._currentRMSDecibels);
        }

        private double GetHeight(float decibels)
        {
            double percentage = this._decibelToLinearScalePercentage.Convert(decibels);
            // The clip indicator's height is kept out of the fill range so a full bar stops below
            // it.
            double maxBarHeight = this._audioBar.BackgroundBar.ActualHeight - this._audioBar.ClipIndicator.ActualHeight;

            // For example, -12 dB gives 0.7252 of a 200 px range, which is 145.04, rounded up to
            // 146.
            return Math.Ceiling(percentage * maxBarHeight);
        }

        private void StartDecayTimerIfNeeded()
        {
            // An enabled timer means the stopwatch is already running too, so nothing is restarted
            // mid-decay.
            if (this._decayTimer.IsEnabled)
            {
                return;
            }

            this._decayTimer.StartTimer();
            this._stopWatch.Start();
        }
    }
}
