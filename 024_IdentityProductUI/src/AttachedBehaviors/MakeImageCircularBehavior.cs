/*
 * Clips an Image to a circle centred in its bounds while Enabled is true, recomputing on each size
 * change and whenever Enabled changes. The width and height last used are cached, so a repeated
 * size skips rebuilding the clip.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Media;
using System;

namespace Identity.Product.UI.AttachedBehaviors
{
    internal sealed class MakeImageCircularBehavior : Behavior<System.Windows.Controls.Image>
    {
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.Register("Enabled", typeof(bool), typeof(MakeImageCircularBehavior), new PropertyMetadata(false, new PropertyChangedCallback(OnEnabledChanged)));

        /// <summary>
        /// A value of -1 means no clip has been computed, so the next enabled pass always rebuilds
        /// it.
        /// </summary>
        private double _lastUsedWidth = -1.0f;
        private double _lastUsedHeight = -1.0f;

        public bool Enabled
        {
            get => (bool)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += ClipImage;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= ClipImage;
        }

        private static void OnEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (MakeImageCircularBehavior)sender;
            // Runs the clip with no event, so toggling Enabled takes effect without waiting for a
            // resize.
            behavior.ClipImage(null, null);
        }

        private void ClipImage(object sender, EventArgs e)
        {
            if (!Enabled)
            {
                _lastUsedWidth = -1.0f;
                _lastUsedHeight = -1.0f;
                return;
            }
            else if (AssociatedObject == null)
            {
                // Enabled can change before the behavior is attached to an image.
                return;
            }
            else if ((Math.Abs(_lastUsedWidth - AssociatedObject.ActualWidth) < double.Epsilon) &&
                (Math.Abs(_lastUsedHeight - AssociatedObject.ActualHeight) < double.Epsilon))
            {
                // Same as last time. Don't bother updating.
                return;
            }

            _lastUsedWidth = AssociatedObject.ActualWidth;
            _lastUsedHeight = AssociatedObject.ActualHeight;
            // For 200 by 100, min is 100, x is 50 and y is 0, giving a 100-wide circle centred
            // horizontally.
            var min = Math.Min(_lastUsedWidth, _lastUsedHeight);
            var x = (_lastUsedWidth - min) / 2;
            var y = (_lastUsedHeight - min) / 2;
            EllipseGeometry ellipseGeometry = new EllipseGeometry(new Rect(x, y, min, min));
            AssociatedObject.Clip = ellipseGeometry;
        }
    }
}
