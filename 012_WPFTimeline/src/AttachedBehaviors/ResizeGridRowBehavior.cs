/*
 * Grows or shrinks a Grid row by ResizeAmount according to Condition. When Condition is true, a
 * row with ActualHeight 0 is set to ResizeAmount; when it is false, ResizeAmount is taken off a
 * row that has height. The check runs once when the behavior is attached and again on every
 * Condition change.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    public class ResizeGridRowBehavior : Behavior<RowDefinition>
    {
        public static readonly DependencyProperty ConditionProperty =
            DependencyProperty.Register("Condition", typeof(bool), typeof(ResizeGridRowBehavior),
                                        new PropertyMetadata(false, OnConditionChanged));

        private RowDefinition _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            UpdateSize();
        }

        public double ResizeAmount { get; set; }

        public bool Condition
        {
            get { return (bool) GetValue(ConditionProperty); }
            set { SetValue(ConditionProperty, value); }
        }

        private static void OnConditionChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
                ((ResizeGridRowBehavior)sender).UpdateSize();
        }

        private void UpdateSize()
        {
            // Condition changes that arrive before attachment do nothing.
            if (_attachedElement == null) { return; }

            double currentValue = _attachedElement.ActualHeight;

            if ((Condition) && (currentValue == 0))
            {
                // Example: ResizeAmount 120 with ActualHeight 0 gives a fixed 120-pixel row, which
                // replaces any star or auto sizing.
                _attachedElement.Height = new GridLength(currentValue + ResizeAmount);
            }
            else if ((!Condition) && (currentValue > 0))
            {
                // Example: ActualHeight 120 with ResizeAmount 120 gives a 0-pixel row;
                // ActualHeight comes from the last layout pass.
                _attachedElement.Height = new GridLength(currentValue - ResizeAmount);
            }
        }
    }
}
