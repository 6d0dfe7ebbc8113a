/*
 * Pushes the attached ScrollViewer's visible region to a bound IViewportInfoProvider. Reports are
 * sent on every layout pass and on scrolls that move horizontally. Each report carries the
 * horizontal bounds as whole pixels, the vertical bounds as doubles, and the full extent size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.AttachedBehaviors
{
    internal class ScrollViewerViewportInfoReporterBehavior : Behavior<ScrollViewer>
    {
        protected override void OnAttached()
        {
            AssociatedObject.ScrollChanged += AttachedObjectScrollChanged;
            AssociatedObject.LayoutUpdated += AttachedObjectLayoutUpdated;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ScrollChanged -= AttachedObjectScrollChanged;
            AssociatedObject.LayoutUpdated -= AttachedObjectLayoutUpdated;
            base.OnDetaching();
        }

        private void AttachedObjectScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Purely vertical scrolls send nothing from this handler; vertical bounds reach the
            // provider only through the LayoutUpdated path.
            if (e.HorizontalChange == 0)
            {
                return;
            }
            UpdateViewportProperties();
        }

        private void AttachedObjectLayoutUpdated(object sender, EventArgs e)
        {
            UpdateViewportProperties();
        }

        private void UpdateViewportProperties()
        {
            // A missing data context also suppresses reporting, even though the provider is bound
            // separately.
            if (AssociatedObject == null ||  AssociatedObject.DataContext == null ||
                ViewportInfoProvider == null)
            {
                return;
            }

            // Casting to long truncates: offset 120.7 and width 300 give minX 120 and maxX 420.
            long minX = (long)AssociatedObject.HorizontalOffset;
            long maxX = (long)(AssociatedObject.HorizontalOffset + AssociatedObject.ViewportWidth);

            double minY = AssociatedObject.VerticalOffset;
            double maxY = minY + AssociatedObject.ViewportHeight;

            ViewportInfoProvider.SetViewportProperties(minX, maxX, minY, maxY,
                AssociatedObject.ExtentWidth, AssociatedObject.ExtentHeight);
        }

        /// <summary>
        /// Target of the reports. It has no default value, so it stays null until bound, and each
        /// update does nothing until then.
        /// </summary>
        public IViewportInfoProvider ViewportInfoProvider
        {
            get => (IViewportInfoProvider) GetValue(ViewportInfoProviderProperty);
            set => SetValue(ViewportInfoProviderProperty, value);
        }

        public static readonly DependencyProperty ViewportInfoProviderProperty =
        DependencyProperty.Register(
        nameof(ViewportInfoProvider), typeof(IViewportInfoProvider), typeof(ScrollViewerViewportInfoReporterBehavior)
        , new PropertyMetadata((PropertyChangedCallback)null));
    }
}
