/*
 * Converts an amplitude sample to decibels as 20·log10(|x|), floored at -60.
 */
using System;

namespace WPFTimeline.AudioAnalyzer
{
    public interface IDecibelCalculator
    {
        float Calculate(float audioMeasurement);
    }

    public class DecibelCalculator : IDecibelCalculator 
    { 
        public float Calculate(float audioMeasurement)
        {
            float decibels = (float)(Math.Log10(Math.Abs(audioMeasurement)) * 20);
            // Zero gives negative infinity, which is returned unclamped; 0.0001 gives -80, which
            // is raised to -60.
            if (float.IsNegativeInfinity(decibels))
            {
                return decibels;
            }

            return Math.Max(decibels, -60);
        }
    }
    
}
