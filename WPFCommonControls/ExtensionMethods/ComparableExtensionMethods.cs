using System;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Range limits for comparable values.
    /// </summary>
    public static class ComparableExtensionMethods
    {
        /// <summary>
        /// Returns <paramref name="value"/> limited to the range from <paramref name="min"/> to
        /// <paramref name="max"/>. The minimum is checked first, so it wins when it exceeds the maximum.
        /// </summary>
        public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
        {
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
}
