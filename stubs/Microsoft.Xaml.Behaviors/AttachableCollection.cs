// Stands in for Microsoft.Xaml.Behaviors.AttachableCollection<T> of the Microsoft.Xaml.Behaviors.Wpf package.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A collection attached to one element; it attaches its items to that element, including
    /// items added later, and detaches items that are removed.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> _snapshot = new List<T>();

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// The library's Attach also calls the subclass's OnAttached hook, and Detach calls
        /// OnDetaching; this stub has no such hooks and only attaches or detaches the items.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
            {
                return;
            }

            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The collection is already attached to another element.");
            }

            AssociatedObject = dependencyObject;
            foreach (var item in this)
            {
                item.Attach(dependencyObject);
            }
        }

        public void Detach()
        {
            foreach (var item in this)
            {
                item.Detach();
            }

            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var removed in _snapshot)
            {
                if (!Contains(removed) && AssociatedObject != null)
                {
                    removed.Detach();
                }
            }

            if (AssociatedObject != null)
            {
                foreach (var item in this)
                {
                    if (!_snapshot.Contains(item))
                    {
                        item.Attach(AssociatedObject);
                    }
                }
            }

            _snapshot.Clear();
            _snapshot.AddRange(this);
        }
    }
}
