/*
 * Converts between linear amplitude and decibels with 20·log10, keeping -60 dB as the floor.
 */
using System;

namespace WPFTimeline.AudioAnalyzer
{
    public class AudioValueCalculator : IAudioValueCalculator
    {
        private const float decibelFactor = 20;
        private const float minimumDecibels = -60.0f;

        public float ConvertToDecibels(float audioMeasurement)
        {
            // The absolute value is taken so that negative and positive samples of equal size give
            // the same level.
            return (float)ConvertToDecibels((double)Math.Abs(audioMeasurement));
        }

        public double ConvertToGain(double decibels)
        {
            // Anything below the floor maps to silence; -61 dB gives gain 0.
            if(decibels < minimumDecibels)
            {
                return 0;
            }

            return Math.Pow(10, decibels / decibelFactor);
        }

        public double ConvertToDecibels(double gain)
        {
            var decibels = Math.Log10(gain) * decibelFactor;
            // A gain of 0.0001 gives -80 dB, which is clamped to -60. A gain of 0 gives negative
            // infinity, which is kept unclamped.
            return double.IsNegativeInfinity(decibels) ? decibels : Math.Max(decibels, minimumDecibels);
        }
    }
}
