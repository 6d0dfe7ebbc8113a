/*
 * Copies the associated element's width into ActualWidthBinding. Each SizeChanged event of the
 * element writes its current ActualWidth into the property, so the property reads 0 until the
 * element's size first changes after attachment.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class BindableActualWidthBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ActualWidthBindingProperty = DependencyProperty.Register(
            nameof(ActualWidthBinding),
            typeof(double),
            typeof(BindableActualWidthBehavior),
            new PropertyMetadata(0.0D)
        );

        public double ActualWidthBinding
        {
            get => (double)GetValue(ActualWidthBindingProperty);
            set { }
        }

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
            // SetValue writes the dependency property directly, so a OneWayToSource binding on
            // ActualWidthBinding pushes each new width to its source.
            SetValue(ActualWidthBindingProperty, AssociatedObject.ActualWidth);
        }
    }
}
