/*
 * When the attached window loads, finds a WebBrowser in its visual tree and navigates it to
 * UrlToNavigate; both handlers are removed when the window unloads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Created for the Privacy Settings Pop Up, but it could probably be used for
    /// other Windows that might need to do similar
    /// </summary>
    public class NavigateToURLOnWindowLoadedBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += Loaded;
            AssociatedObject.Unloaded += Unloaded;
        }

        /// <summary>
        /// After this runs, a later Loaded on the same window no longer triggers navigation.
        /// </summary>
        private void Unloaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Loaded -= Loaded;
            AssociatedObject.Unloaded -= Unloaded;
        }

        private void Loaded(object sender, RoutedEventArgs e)
        {
            var webBrowser = AssociatedObject.FindChildInVisualTree<WebBrowser>();
            // Nothing happens if no WebBrowser is found; the URL is read only at load time, so
            // later changes to UrlToNavigate do not navigate again.
            webBrowser?.Navigate(UrlToNavigate);
        }

        public string UrlToNavigate
        {
            get => (string)GetValue(UrlToNavigateProperty);
            set => SetValue(UrlToNavigateProperty, value);
        }

        public static readonly DependencyProperty UrlToNavigateProperty =
            DependencyProperty.Register("UrlToNavigate",
                                        typeof(string),
                                        typeof(NavigateToURLOnWindowLoadedBehavior),
                                        new PropertyMetadata(string.Empty));
    }
}
