namespace WPFCommonFiles.Collections;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// Adds a sort to the ObservableCollection class using Linq.
/// </summary>
public static class CollectionExtensions
{
    /// <summary>
    /// Sorts in place with Move calls so bound views see moves instead of a reset. The sort is
    /// stable.
    /// </summary>
    public static void Sort<T, TKey>(
        this ObservableCollection<T> collection,
        Func<T, TKey> keySelector,
        ListSortDirection direction)
    {
        List<T> sorted;
        switch (direction)
        {
            case ListSortDirection.Ascending:
                sorted = collection.OrderBy(keySelector).ToList();
                break;
            case ListSortDirection.Descending:
                sorted = collection.OrderByDescending(keySelector).ToList();
                break;
            default:
                // Reached only for values outside the enum.
                throw new ArgumentOutOfRangeException(nameof(direction));
        }

        for (int i = 0; i < sorted.Count; i++)
        {
            // The search starts at i, so items already placed before i are never moved again.
            // Each Move raises a change notification, and with n items the
            // loop costs O(n²).
            int from = i;
            while (!EqualityComparer<T>.Default.Equals(collection[from], sorted[i]))
            {
                from++;
            }

            collection.Move(from, i);
        }
    }
}
