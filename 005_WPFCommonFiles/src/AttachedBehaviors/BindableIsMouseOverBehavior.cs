using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    /// <summary>
    ///  Creates a bindable IsMouseOver property
    /// </summary>
    public class BindableIsMouseOverBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Mirrors the element's IsMouseOver into a dependency property so it can be the source of
        /// a one-way-to-source or two-way binding.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverBindingProperty =
            DependencyProperty.Register(
                nameof(IsMouseOverBinding),
                typeof(bool), typeof(BindableIsMouseOverBehavior),
                new PropertyMetadata(false));

        /// <summary>
        ///     Registration for the bindablemouseover property
        /// </summary>
        public bool IsMouseOverBinding
        {
            // The setter is empty, so only SetValue in UpdateMouseOver changes the value; binding
            // updates go through the dependency property, not this wrapper.
            get { return (bool)GetValue(IsMouseOverBindingProperty); }
            // we don't have to implement the setter as WPF handles this registration call for us
            set { }
        }

        /// <summary>
        /// Both events share one handler, which reads the element's live IsMouseOver instead of
        /// assuming enter or leave.
        /// </summary>
        protected override void OnAttached()
        {
            // listen for the mouse to enter or leave, updating our state appropriately
            AssociatedObject.MouseEnter += UpdateMouseOver;
            AssociatedObject.MouseLeave += UpdateMouseOver;
        }

        protected override void OnDetaching()
        {
            // clean up our event subscriptions
            AssociatedObject.MouseEnter -= UpdateMouseOver;
            AssociatedObject.MouseLeave -= UpdateMouseOver;
        }

        private void UpdateMouseOver(object sender, MouseEventArgs e)
        {
            // update the binding each time we enter or leave.
            SetValue(IsMouseOverBindingProperty, AssociatedObject.IsMouseOver);
        }
    }
}
