namespace WPFCommonFiles.Collections;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// This inherits from the ObservableCollection class and adds
/// a sort by member. The sort will happen during the construction
/// of the object as well as with every update to the collection,
/// including calls to Add and AddRange. This does not provide an
/// interface for sorting by more than one memeber. Derivation from
/// IEumerable is done so that it has all of the same behaviors as
/// the ObservableCollection including being data-bindable to a
/// ListView.
/// </summary>
/// <typeparam name="T">Data Type of Collection</typeparam>
/// <typeparam name="TKey">Data Type of Key</typeparam>
public class SortableObservableCollection<T, TKey> : ObservableCollection<T>
{
    private ListSortDirection _sortDirection;

    private Func<T, TKey> _keySelector;

    public SortableObservableCollection(
        Func<T, TKey> keySelector,
        ListSortDirection direction = ListSortDirection.Ascending)
        : base(new List<T>())
    {
        _keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));

        _sortDirection = direction;
        Sort();
    }

    public SortableObservableCollection(
        List<T> list,
        Func<T, TKey> keySelector,
        ListSortDirection direction = ListSortDirection.Ascending)
        : base(list)
    {
        _keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));

        _sortDirection = direction;
        Sort();
    }

    public SortableObservableCollection(
        IEnumerable<T> collection,
        Func<T, TKey> keySelector,
        ListSortDirection direction = ListSortDirection.Ascending)
        : base(collection)
    {
        _keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));

        _sortDirection = direction;
        Sort();
    }

    /// <summary>
    /// An invalid direction value silently leaves the order as it is.
    /// </summary>
    public void Sort()
    {
        switch (_sortDirection)
        {
            case ListSortDirection.Ascending:
                ApplySort(Items.OrderBy(_keySelector));
                break;
            case ListSortDirection.Descending:
                ApplySort(Items.OrderByDescending(_keySelector));
                break;
        }
    }

    private void ApplySort(IEnumerable<T> sortedItems)
    {
        var sortedItemsList = sortedItems.ToList();

        for (var i = 0; i < sortedItemsList.Count; i++)
        {
            // Search only the positions not yet placed, so equal duplicates each get their own slot.
            var item = sortedItemsList[i];
            var oldIndex = i;
            while (!EqualityComparer<T>.Default.Equals(this[oldIndex], item))
            {
                oldIndex++;
            }

            Move(oldIndex, i);
        }
    }

    /// <summary>
    /// This hides the base Add with `new`, so calls through ObservableCollection or IList skip
    /// sorting. Insert and indexer sets are not re-sorted either.
    /// </summary>
    public void Add(T item)
    {
        base.Add(item);
        Sort();
    }

    /// <summary>
    /// Items are inserted without sorting and sorted once at the end. Each base Add still raises
    /// its own notification.
    /// </summary>
    public void AddRange(IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            base.Add(item);
        }

        Sort();
    }
}
