using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using NeverTranslateNS;

namespace WPFSharedFiles.DataTypes
{
    //This removes the need to individually add/remove items to a collection by supporting
    //  range based addition and removal
    //It is useful when databinding a ListView to a collection, but want to minimize updating the target each
    //  time individual items are added/removed
    //  For example if we have a collection with 10 items, but adding one item causes the collection to be reordered
    //  within itself, this would cause the binding target to be updated 10 times (remove item, reorder, insert). When using this class
    //  and using add range, the binding target is only updated one time
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection() : base()
        {
        }
        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Items are added without individual notifications; one Reset is raised at the end, and
        /// none at all for an empty input.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("collection"));
            bool noItems = true;
            foreach (T item in collection)
            {
                Items.Add(item);
                noItems = false;
            }
            if (noItems)
                return;
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Count")));
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Item[]")));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("collection"));
            bool noItems = true;
            // noItems stays true only while every removal fails; one removed item is enough for a
            // Reset to be raised.
            foreach (T item in collection)
                noItems = !Items.Remove(item) && noItems;
            if (noItems)
                return;
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Count")));
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Item[]")));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Replace(T item)
        {
            ReplaceRange(new[] { item });
        }

        public void ReplaceRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("collection"));
            // Unlike AddRange, a Reset is raised even when both the old contents and the input are
            // empty.
            Items.Clear();
            foreach (T item in collection)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Count")));
            OnPropertyChanged(new PropertyChangedEventArgs(NeverTranslateClass.NeverTranslate("Item[]")));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
