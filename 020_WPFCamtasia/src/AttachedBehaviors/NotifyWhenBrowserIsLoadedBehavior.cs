using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Navigation;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// If finishing loading navigation is too quick, you may
    /// need to add a Visibility="Hidden" to the web browser
    /// element until the LoadCompleted event triggers!
    /// </summary>
    public class NotifyWhenBrowserIsLoadedBehavior : Behavior<WebBrowser>
    {
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            // Hooked only once per attach. After Unloaded removes these handlers, a reloaded
            // browser no longer updates IsLoaded.
            AssociatedObject.LoadCompleted += LoadCompleted;
            AssociatedObject.Unloaded += Unloaded;
        }

        private void Unloaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.LoadCompleted -= LoadCompleted;
            AssociatedObject.Unloaded -= Unloaded;
        }

        private void LoadCompleted(object sender, NavigationEventArgs e)
        {
            // This is only ever set to true. Later navigations do not reset it to false.
            IsLoaded = true;
        }


        public bool IsLoaded
        {
            get => (bool)GetValue(IsLoadedProperty);
            set => SetValue(IsLoadedProperty, value);
        }

        /// <summary>
        /// Stays false until the first LoadCompleted, so bindings can hide the browser until then.
        /// </summary>
        public static readonly DependencyProperty IsLoadedProperty =
            DependencyProperty.Register("IsLoaded",
                                        typeof(bool),
                                        typeof(NotifyWhenBrowserIsLoadedBehavior),
                                        new PropertyMetadata(false));
    }
}
