using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Conversions of sequences to bindable collections.
    /// </summary>
    public static class EnumerableExtensionMethods
    {
        /// <summary>
        /// Returns a new observable collection holding the items of <paramref name="source"/>, in order.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
