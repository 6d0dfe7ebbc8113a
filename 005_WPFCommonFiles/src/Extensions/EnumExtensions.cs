/*
 * Extension that returns the next enum index and wraps to zero: with three names, index 2 gives 0.
 */
using System;

namespace WPFCommonFiles.Extensions
{
    public static class EnumExtensions
    {
        public static int GetNextIndex(this Type enumType, int index)
        {
            var length = Enum.GetNames(enumType).Length;
            return (index + 1) % length;
        }
    }
}
