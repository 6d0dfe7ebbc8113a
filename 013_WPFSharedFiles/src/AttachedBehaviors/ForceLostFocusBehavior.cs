/*
 * Moves keyboard focus to the window when the user presses a mouse button outside the focused
 * TextBox or RichTextBox, so that box loses focus. The handler is added with handledEventsToo set
 * to true, so it runs even for presses that a control has already marked handled. A press inside
 * the focused box leaves focus where it is.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Xaml.Behaviors;

using WPFCommonControls.ExtensionMethods;

namespace WPFSharedFiles.AttachedBehaviors
{
    public class ForceLostFocusBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnPreviewMouseDown), true);
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IInputElement focusedElement = Keyboard.FocusedElement;
            // A TextBox is found through the visual tree and a RichTextBox through the logical
            // tree. Presses inside rich text come from content elements, which are not visuals.
            TextBox textBox = (e.OriginalSource as FrameworkElement)?.FindVisualAncestor<TextBox>();
            RichTextBox richTextBox = (e.OriginalSource as FrameworkContentElement)?.FindLogicalAncestor<RichTextBox>();
            if((focusedElement is TextBox && focusedElement != textBox) || (focusedElement is RichTextBox && focusedElement != richTextBox))
                SetFocusToWindow(AssociatedObject);
        }

        public static void SetFocusToWindow(Window window)
        {
            // Moves both the logical focus in the window's focus scope and the keyboard focus onto
            // the window itself.
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(window), window);
            Keyboard.Focus(window);
        }
    }
}
