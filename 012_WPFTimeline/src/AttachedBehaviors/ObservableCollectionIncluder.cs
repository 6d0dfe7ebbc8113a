/*
 * Keeps the attached shape in the collection bound to ObservableCollectionToIncludeIn while the
 * shape is loaded. The shape is added on Loaded and removed on Unloaded, on detach, or when the
 * property points to another collection. The _isInCollection flag guards both directions, so this
 * behavior adds the shape at most once and removes it only after it added it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Shapes;

namespace WPFTimeline.AttachedBehaviors
{
    internal class ObservableCollectionIncluder : Behavior<Shape>
    {
        public static readonly DependencyProperty ObservableCollectionToIncludeInProperty =
            DependencyProperty.Register("ObservableCollectionToIncludeIn",
                typeof(ObservableCollection<Shape>), typeof(ObservableCollectionIncluder),
                new PropertyMetadata(null, OnObservableCollectionChanged));

        public ObservableCollection<Shape> ObservableCollectionToIncludeIn
        {
            get { return (ObservableCollection<Shape>)GetValue(ObservableCollectionToIncludeInProperty); }
            set { SetValue(ObservableCollectionToIncludeInProperty, value); }
        }

        /// <summary>
        /// True only between a successful Add and the next Remove made by this behavior.
        /// </summary>
        private bool _isInCollection;

        /// <summary>
        /// Removes the shape from the old collection first, which clears the flag, then adds it to
        /// the new one if the shape is already attached; a new value of null leaves it in no
        /// collection.
        /// </summary>
        private static void OnObservableCollectionChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            var setManagerAssociated = sender as ObservableCollectionIncluder;

            var observableCollectionIncluder = sender as ObservableCollectionIncluder;
            if (!(sender is ObservableCollectionIncluder))
            {
                return;
            }

            observableCollectionIncluder.RemoveElementFromCollection((ObservableCollection<Shape>)e.OldValue);

            if (setManagerAssociated == null)
            {
                return;
            }

            setManagerAssociated.AddElementToCollection();
        }

        public void AddElementToCollection()
        {
            // Does nothing before attach or without a collection; the shape then joins on its next
            // Loaded.
            if (!_isInCollection && AssociatedObject != null && ObservableCollectionToIncludeIn != null)
            {
                ObservableCollectionToIncludeIn.Add(AssociatedObject);
                _isInCollection = true;
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // The Unloaded handler removes its own subscription, so each load subscribes it again
            // for the next unload.
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            AddElementToCollection();
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            RemoveElementFromCollection(ObservableCollectionToIncludeIn);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        public void RemoveElementFromCollection(ObservableCollection<Shape> collection)
        {
            // Works on the collection passed in rather than the current property value, which lets
            // the property-change callback clear the old collection.
            if (_isInCollection && collection != null)
            {
                collection.Remove(AssociatedObject);
                _isInCollection = false;
            }
        }

        /// <summary>
        /// Unhooks both events and takes the shape out of the current collection.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            RemoveElementFromCollection(ObservableCollectionToIncludeIn);
        }
    }
}
