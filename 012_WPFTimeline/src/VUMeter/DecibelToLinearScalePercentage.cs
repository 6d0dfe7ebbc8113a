/*
 * Maps a decibel level to a 0 to 1 fill fraction along a meter scale made of four linear segments
 * between -60 and 0 dB, each given its own share of the height.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DecibelToLinearScalePercentage
    {
        private const double MinimumProportionForNonNegativeInfinity = 0.0234;

        private static readonly int[] _range1 = { -60, -50 };
        private static readonly int[] _range2 = { -50, -30 };
        private static readonly int[] _range3 = { -30, -24 };
        private static readonly int[] _range4 = { -24, 0 };

        private const double _proportion1 = 0.0687;
        private const double _proportion2 = 0.2748;
        private const double _proportion3 = 0.0835;
        private const double _proportion4 = 0.5496;

        public double Convert(float decibelValue)
        {
            if (float.IsNegativeInfinity(decibelValue))
            {
                return 0;
            }

            // The base 0.0234 plus the four shares sum to 1, so 0 dB or more gives 1 and any
            // finite level at or below -60 dB gives 0.0234; for example, -30 dB gives 0.0234 +
            // 0.0687 + 0.2748 = 0.3669.
            return MinimumProportionForNonNegativeInfinity +
                this.PercentageValueFillsRange(decibelValue, _range1) * _proportion1 +
                this.PercentageValueFillsRange(decibelValue, _range2) * _proportion2 +
                this.PercentageValueFillsRange(decibelValue, _range3) * _proportion3 +
                this.PercentageValueFillsRange(decibelValue, _range4) * _proportion4;
        }

        private double PercentageValueFillsRange(float value, IEnumerable<int> range)
        {
            double rangeMax = range.Last();
            double rangeMin = range.First();
            double rangeSpan = rangeMax - rangeMin;

            // Clamps the value into the range and returns how far along it lies, from 0 at or
            // below the range to 1 at or above it; for example, -12 in { -24, 0 } gives 0.5.
            return (Math.Min(Math.Max(value, rangeMin), rangeMax) - rangeMin) / rangeSpan;
        }
    }
}
