/*
 * Compares two sequences as sets that must have equal counts. For example, {1,1,2} and {1,2,2}
 * both count 3 and each Except is empty, so they compare equal.
 */
using System.Collections.Generic;
using System.Linq;

namespace WPFCommonFiles.Extensions
{
    public static class IEnumerableExtensions
    {
        public static bool IsEqual<T>(this IEnumerable<T> thisEnumerable, IEnumerable<T> theOtherEnumerable)
        {
            return thisEnumerable.Count() == theOtherEnumerable.Count()
                && !thisEnumerable.Except(theOtherEnumerable).Any()
                && !theOtherEnumerable.Except(thisEnumerable).Any();
        }
    }
}
