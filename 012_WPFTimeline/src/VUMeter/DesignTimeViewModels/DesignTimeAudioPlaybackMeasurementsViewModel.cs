/*
 * Supplies two fixed measurement view models for the designer and, after one second, overwrites
 * their peak and RMS values with a second set that includes a peak of 0 dB.
 */
namespace WPFTimeline.VUMeter.DesignTimeViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Timers;
    using WPFTimeline.AudioAnalyzer;

    public class DesignTimeAudioPlaybackMeasurementsViewModel
    {
        public List<AudioPlaybackMeasurementValuesViewModel> AudioValuesInDecibel { get; } = new List<AudioPlaybackMeasurementValuesViewModel>();

        public DesignTimeAudioPlaybackMeasurementsViewModel()
        {
            this.AudioValuesInDecibel.AddRange(new AudioPlaybackMeasurementValuesViewModel[]
            {
                new AudioPlaybackMeasurementValuesViewModel
                {
                    PeakInDecibel = -10f,
                    RMSInDecibel = -45f
                },
                new AudioPlaybackMeasurementValuesViewModel
                {
                    PeakInDecibel = -35f,
                    RMSInDecibel = -50f
                }
            });

            // System.Timers.Timer repeats by default, so the same values are written every second.
            Timer timer = new Timer(1000);
            timer.Elapsed += this.Timer_Elapsed;
            timer.Start();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so the writes are marshalled onto the UI
            // thread with a blocking Invoke.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.AudioValuesInDecibel[0].PeakInDecibel = -30;
                this.AudioValuesInDecibel[0].RMSInDecibel = -40;
                this.AudioValuesInDecibel[1].PeakInDecibel = 0;
                this.AudioValuesInDecibel[1].RMSInDecibel = -20;
            }));
        }
    }
}
