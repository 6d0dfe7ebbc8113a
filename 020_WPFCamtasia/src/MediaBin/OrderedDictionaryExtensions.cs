/*
 * Finds a value's position among an OrderedDictionary's values in insertion order, using reference
 * equality, and gives -1 and false when it is absent.
 */
using System.Collections.Specialized;

namespace WPFCamtasia.MediaBin
{
    public static class OrderedDictionaryExtensions
    {
        public static bool TryGetIndexOf(this OrderedDictionary @this, object value, out int index)
        {
            index = 0;
            foreach (var entryValue in @this.Values)
            {
                if (entryValue == value) return true;
                index++;
            }
            index = -1;
            return false;
        }
    }
}
