/*
 * Stores an inclusive range of long values, prints it in brackets and finds where two ranges
 * overlap; Intersects just checks whether Intersection found an overlap.
 */
#region Using directives

using System;

using NeverTranslateNS;
#endregion

/// <summary>
/// Sets minimum/maximum ranges of ints
/// </summary>

namespace WPFTimeline.DataTypes
{
    public class IntRange
    {
        public IntRange(long min, long max)
        {
            Minimum = min;
            Maximum = max;
        }

        public long Minimum
        {
            get;
            set;
        }

        public long Maximum
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format(NeverTranslateClass.NeverTranslate("[{0} - {1}]"),
                                 Minimum,
                                 Maximum);
        }

        public IntRange Intersection(IntRange Range)
        {
            long min = Math.Max(Range.Minimum, Minimum);
            long max = Math.Min(Range.Maximum, Maximum);

            // The bounds are inclusive, so [0 - 5] and [5 - 9] overlap at [5 - 5]; ranges that do
            // not overlap return null rather than an empty range.
            if (min <= max)
            {
                return new IntRange(min, max);
            }
            return null;
        }

        public bool Intersects(IntRange Range)
        {
            return (Intersection(Range) != null);
        }
    }
}
