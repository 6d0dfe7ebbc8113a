/*
 * Moves a RichTextBox's caret to the end of its document whenever JumpTrigger changes to true. A
 * change to false does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class CursorJumpToEndBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// Registered under a literal name that must match the JumpTrigger property for XAML and
        /// bindings to resolve it.
        /// </summary>
        public static readonly DependencyProperty JumpTriggerProperty = DependencyProperty.Register
            ("JumpTrigger",
            typeof(bool),
            typeof(CursorJumpToEndBehavior),
            new PropertyMetadata(false, OnJumpTriggerChanged));

        protected override void OnAttached()
        {

        }

        public bool JumpTrigger
        {
            get => (bool)GetValue(JumpTriggerProperty);
            set => SetValue(JumpTriggerProperty, value);
        }

        /// <summary>
        /// The callback fires only on an actual value change, so JumpTrigger must return to false
        /// before another true can move the caret again.
        /// </summary>
        private static void OnJumpTriggerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is CursorJumpToEndBehavior behavior)
            {
                behavior.OnJumpTriggerChanged((bool)e.NewValue);
            }
        }

        public void OnJumpTriggerChanged(bool newValue)
        {
            if (newValue == true)
            {
                // ContentEnd is the position after the last content in the document, so the caret
                // lands after all text.
                AssociatedObject.CaretPosition = AssociatedObject.Document.ContentEnd;
            }
        }
    }
}
