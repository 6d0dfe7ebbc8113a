/*
 * Makes the numeric keypad's minus, plus and multiply keys type their symbols into the template's
 * text box. Once the template is applied, the text box part is looked up and given a KeyDown
 * handler, and each of those three keys then replaces the current selection with its character.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonFiles.CustomControls;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.Library
{
    public class LibraryEditableTextBlock : EditableTextBlock
    {
        private TextBox _textBox;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no such part, or it is not a TextBox, no handler is attached and
            // the keys keep their default behaviour.
            _textBox = GetTemplateChild(NeverTranslate("PART_TextBox")) as TextBox;
            if (_textBox != null)
            {
                _textBox.KeyDown += OnTextBoxKeyDown;
            }
        }
        
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Subtract:
                    InsertTextIntoTextBox(NeverTranslate("-"));
                    // Marking the event handled keeps the key from being processed any further
                    // after the symbol has been inserted.
                    e.Handled = true;
                    break;
                case Key.Add:
                    InsertTextIntoTextBox(NeverTranslate("+"));
                    e.Handled = true;
                    break;
                case Key.Multiply:
                    InsertTextIntoTextBox(NeverTranslate("*"));
                    e.Handled = true;
                    break;
            }
        }

        private void InsertTextIntoTextBox(string newText)
        {
            if (_textBox == null)
            {
                return;
            }
            var originalSelectionStart = _textBox.SelectionStart;
            // Removing the selection and then inserting at its old start replaces the selected
            // text. For example, text "12" with "2" selected and Add pressed becomes "1+", and the
            // caret then goes right after the "+".
            _textBox.Text = _textBox.Text.Remove(originalSelectionStart, _textBox.SelectionLength)
                .Insert(originalSelectionStart, newText);
            _textBox.SelectionStart = originalSelectionStart + newText.Length;
        }
    }
}
