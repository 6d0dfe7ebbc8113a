/*
 * Turns a TextBox into a keystroke capture field. Key presses are swallowed before the TextBox
 * handles them, and the text is replaced with a string describing the key and the modifiers held.
 * Handlers are hooked in OnAttached and removed in OnDetaching on the same stored TextBox.
 */
using System.Windows.Input;
using System.Windows.Controls;
using WPFSharedFiles.Shortcuts;

using Microsoft.Xaml.Behaviors;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class KeystrokeInputTextBoxBehavior : Behavior<TextBox>
    {
        #region Member Variables
        private TextBox _attachedTextBox;
        #endregion // Member Variables

        #region Overrides
        protected override void OnAttached()
        {
            _attachedTextBox = AssociatedObject;

            _attachedTextBox.PreviewKeyDown += OnAttachedTextBoxPreviewKeyDown;
            _attachedTextBox.PreviewKeyUp += OnAttachedTextBoxPreviewKeyUp;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _attachedTextBox.PreviewKeyDown -= OnAttachedTextBoxPreviewKeyDown;
            _attachedTextBox.PreviewKeyUp -= OnAttachedTextBoxPreviewKeyUp;

            base.OnDetaching();
        }
        #endregion // Overrides

        #region Event Handlers
        private void OnAttachedTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the event handled stops normal typing, so the box only ever shows the last
            // keystroke's string and never typed characters.
            e.Handled = true;

            Key key = ShortcutHelper.GetKey(e);
            ModifierKeys modifiers = e.KeyboardDevice.Modifiers;

            string displayText = ShortcutHelper.KeystrokeToString(key, modifiers);

            _attachedTextBox.Text = displayText;
        }

        private void OnAttachedTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Also handled, so key releases do not reach the TextBox either.
            e.Handled = true;
        }
        #endregion // Event Handlers
    }
}
