/*
 * Finds the position of a value among an OrderedDictionary's values by a linear scan from the
 * start, returning false and -1 when no value equals it.
 */
using System.Collections.Specialized;

namespace WPFCamtasia.MediaBin;

public static class OrderedDictionaryExtensions
{
    public static bool TryGetIndexOf(this OrderedDictionary @this, object value, out int index)
    {
        index = 0;
        foreach (object valueInDict in @this.Values)
        {
            if (valueInDict.Equals(value))
            {
                return true;
            }

            index++;
        }

        index = -1;
        return false;
    }
}
