/*
 * Moves the caret of a RichTextBox to the end of its document whenever the bound JumpTrigger
 * property changes to true. Attaching does nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.UI
{
    public class CursorJumpToEndBehavior : Behavior<RichTextBox>
    {
        protected override void OnAttached()
        {
            
        }

        public static readonly DependencyProperty JumpTriggerProperty =
            DependencyProperty.Register(nameof(JumpTrigger),
                                        typeof(bool),
                                        typeof(CursorJumpToEndBehavior),
                                        new PropertyMetadata(false, OnJumpTriggerChanged));

        public bool JumpTrigger
        {
            get => (bool)GetValue(JumpTriggerProperty);
            set => SetValue(JumpTriggerProperty, value);
        }

        /// <summary>
        /// The static callback is called only when the value actually changes, so a trigger held at
        /// true has to go back to false before it can jump again.
        /// </summary>
        static void OnJumpTriggerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CursorJumpToEndBehavior behavior = sender as CursorJumpToEndBehavior;
            if (behavior != null)
                behavior.OnJumpTriggerChanged((bool)e.NewValue);
        }

        public void OnJumpTriggerChanged(bool newValue)
        {
            if (newValue)
            {
                // A change to false does nothing; only a change to true moves the caret.
                AssociatedObject.CaretPosition = AssociatedObject.Document.ContentEnd;
            }
        }
    }
}
