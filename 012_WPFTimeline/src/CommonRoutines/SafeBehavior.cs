using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace CommonRoutines
{
    /// <summary>
    /// A behavior whose setup runs once the element is loaded and whose cleanup runs when it is
    /// unloaded or the behavior is detached, so handlers are never left on an unloaded element.
    /// </summary>
    public abstract class SafeBehavior<T> : Behavior<T> where T : FrameworkElement
    {
        private bool _isSetup;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnAssociatedObjectLoaded;
            AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
            if (AssociatedObject.IsLoaded)
            {
                Setup();
            }
        }

        protected override void OnDetaching()
        {
            Cleanup();
            AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
            AssociatedObject.Unloaded -= OnAssociatedObjectUnloaded;
            base.OnDetaching();
        }

        protected abstract void OnSetup();

        protected abstract void OnCleanup();

        private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e) => Setup();

        private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs e) => Cleanup();

        private void Setup()
        {
            if (_isSetup)
            {
                return;
            }
            _isSetup = true;
            OnSetup();
        }

        private void Cleanup()
        {
            if (!_isSetup)
            {
                return;
            }
            _isSetup = false;
            OnCleanup();
        }
    }
}
