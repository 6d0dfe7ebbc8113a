/*
 * Swallows RequestBringIntoView events that reach the attached element, so ancestors such as a
 * ScrollViewer that only act on unhandled requests do not scroll for them. When MouseDownOnly is
 * set, a request is blocked only while the left mouse button is held down. Otherwise every request
 * is marked handled.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    public class BlockBringIntoViewRequests : Behavior<FrameworkElement>
    {
        FrameworkElement _AttachedElement;

        protected override void OnAttached()
        {
            _AttachedElement = AssociatedObject;
            _AttachedElement.RequestBringIntoView += OnRequestBringIntoView;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Unsubscribes through the element stored in OnAttached, which is the same element the
            // handler was added to.
            _AttachedElement.RequestBringIntoView -= OnRequestBringIntoView;
        }

        void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            bool shouldBlockRequest = true;

            if (MouseDownOnly)
            {
                // With the button released, the request is left unhandled and passes on to
                // ancestors as usual.
                shouldBlockRequest = System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed;
            }

            if (shouldBlockRequest)
            {
                e.Handled = true;
            }
        }

        public bool MouseDownOnly
        {
            get { return (bool)GetValue(MouseDownOnlyProperty); }
            set { SetValue(MouseDownOnlyProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so a behavior without this setting blocks all requests.
        /// </summary>
        public static readonly DependencyProperty MouseDownOnlyProperty =
            DependencyProperty.Register("MouseDownOnly",
                                        typeof(bool),
                                        typeof(BlockBringIntoViewRequests),
                                        new PropertyMetadata(false));
    }
}
