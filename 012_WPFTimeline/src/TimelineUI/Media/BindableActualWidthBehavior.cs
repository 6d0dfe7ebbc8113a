/*
 * Mirrors the attached element's rendered width into the ActualWidthBinding dependency property,
 * where bindings can observe it. The SizeChanged subscription is added in OnAttached and removed
 * in OnDetaching, so the value stops updating once the behavior is detached.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace WPFTimeline.TimelineUI.Media
{
    public class BindableActualWidthBehavior : Behavior<FrameworkElement>
    {
        public double ActualWidthBinding
        {
            get => (double)GetValue(ActualWidthBindingProperty);
            set { }
        }

        public static readonly DependencyProperty ActualWidthBindingProperty =
        DependencyProperty.Register(
            "ActualWidthBinding",
            typeof(double),
            typeof(BindableActualWidthBehavior),
            new PropertyMetadata(0.0));

        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += UpdateActualWidth;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= UpdateActualWidth;
        }

        private void UpdateActualWidth(object sender, SizeChangedEventArgs e)
        {
            // Runs after each layout size change. Until the first one fires, the property keeps
            // its 0.0 default.
            SetValue(ActualWidthBindingProperty, AssociatedObject.ActualWidth);
        }
    }
}
