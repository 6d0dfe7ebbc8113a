/*
 * Keeps the IsMouseOverBinding dependency property in step with the attached element's IsMouseOver
 * state so XAML can bind to it. MouseEnter and MouseLeave both feed one handler, which is wired in
 * OnAttached and unwired in OnDetaching.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Input;

namespace WPFTimeline.TimelineUI.Media
{
    public class BindableIsMouseOverBehavior : Behavior<UIElement>
    {
        public bool IsMouseOverBinding
        {
            get => (bool)GetValue(IsMouseOverBindingProperty);
            set { }
        }

        public static readonly DependencyProperty IsMouseOverBindingProperty =
        DependencyProperty.Register(
            "IsMouseOverBinding",
            typeof(bool),
            typeof(BindableIsMouseOverBehavior),
            new PropertyMetadata(false));

        protected override void OnAttached()
        {
            AssociatedObject.MouseEnter += UpdateMouseOver;
            AssociatedObject.MouseLeave += UpdateMouseOver;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseEnter -= UpdateMouseOver;
            AssociatedObject.MouseLeave -= UpdateMouseOver;
        }

        private void UpdateMouseOver(object sender, MouseEventArgs e)
        {
            // Reads IsMouseOver instead of inferring the state from which event fired, so one
            // handler serves both events. Before any mouse event, the value stays false.
            SetValue(IsMouseOverBindingProperty, AssociatedObject.IsMouseOver);
        }
    }
}
