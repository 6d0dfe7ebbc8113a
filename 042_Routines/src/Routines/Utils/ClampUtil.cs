/*
 * Returns a comparable value limited to a range, giving the nearer bound when it falls outside.
 */
using System;

namespace Routines.Utils;

public static class ClampUtil
{
    public static T Clamp<T>(T min, ref T value, T max) where T : IComparable<T>
    {
        // Checked before max, so a value below min gives min; for example 15 in 0..10 gives 10.
        if (value.CompareTo(min) < 0)
        {
            return min;
        }
        if (value.CompareTo(max) > 0)
        {
            return max;
        }
        return value;
    }
}
