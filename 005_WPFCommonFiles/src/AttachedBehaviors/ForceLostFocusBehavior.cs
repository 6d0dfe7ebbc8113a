/*
 * Clears focus from a text box when a mouse button goes down elsewhere in the window this
 * behaviour is attached to. The handler compares the focused element with the text box around the
 * click, and when they differ SetFocusToWindow moves logical and keyboard focus to the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ForceLostFocusBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            // True makes the handler run even when a child has already marked the event handled.
            AssociatedObject.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnPreviewMouseDown), true);
        }

        void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var focussedControl = Keyboard.FocusedElement;

            var originalSource = e.OriginalSource as FrameworkElement;
            var contentWalkerSource = e.OriginalSource as FrameworkContentElement;

            var textBoxAncestor = originalSource?.FindVisualAncestor<TextBox>();
            var richTextBoxAncestor = contentWalkerSource?.FindLogicalAncestor<RichTextBox>();

            // A RichTextBox counts as clicked only when the source is a content element whose
            // logical ancestor is that box.
            if (focussedControl is TextBox && (focussedControl != textBoxAncestor) ||
                focussedControl is RichTextBox && (focussedControl != richTextBoxAncestor)
            )
            {
                SetFocusToWindow(AssociatedObject);
            }
        }

        public static void SetFocusToWindow(Window window)
        {
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(window), window);
            Keyboard.Focus(window);
        }
    }
}
