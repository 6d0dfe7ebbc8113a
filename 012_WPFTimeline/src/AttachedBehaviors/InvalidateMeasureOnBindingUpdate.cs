/*
 * Forces the attached element to re-measure whenever a bound boolean becomes true.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace WPFTimeline.AttachedBehaviors
{
    public class InvalidateMeasureOnBindingUpdate : Behavior<FrameworkElement>
    {
        private FrameworkElement? _attachedElement;

        static InvalidateMeasureOnBindingUpdate()
        {
            BoolBindingProperty = DependencyProperty.Register(
                 "BoolBinding",
                 typeof(bool),
                 typeof(InvalidateMeasureOnBindingUpdate),
                new PropertyMetadata(false, new PropertyChangedCallback(OnBoolBindingChanged)));
        }

        public static readonly DependencyProperty BoolBindingProperty;

        public bool BoolBinding
        {
            get
            {
                return (bool)GetValue(BoolBindingProperty);
            }
            set
            {
                SetValue(BoolBindingProperty, value);
            }
        }

        /// <summary>
        /// Only a change to true triggers work. A dependency property raises its changed callback
        /// only when the value actually changes, so the bound value must return to false before
        /// another true can trigger a new re-measure.
        /// </summary>
        private static void OnBoolBindingChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ((InvalidateMeasureOnBindingUpdate)sender).OnBoolBindingChanged();
            }
        }

        /// <summary>
        /// Changes that arrive before the behavior is attached are dropped and are not replayed in
        /// OnAttached.
        /// </summary>
        private void OnBoolBindingChanged()
        {
            if (_attachedElement is null)
            {
                return;
            }

            _attachedElement.InvalidateMeasure();
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
        }
    }
}
