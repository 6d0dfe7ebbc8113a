/*
 * Keeps a license-key TextBox in dashed groups as the user types. Each text change strips all but
 * letters and digits, uppercases, adds a dash after every fifth character, caps the length and
 * moves the caret past a dash it lands beside. Backspace and Delete are seen before the text
 * changes, and shift the caret over an adjacent dash first.
 */
using Identity.Product.UI.Utils;
using Routines.Utils;
using SharedManagedTypes;
using Microsoft.Xaml.Behaviors;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static NeverTranslateNS.NeverTranslateClass;
using UI.Constants;

namespace Identity.Product.UI.AttachedBehaviors
{
    public class LicenseKeyAutoFormatBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Set before the handler writes Text, so the TextChanged raised by that write returns at
        /// once instead of reformatting again.
        /// </summary>
        private bool _updatingText;

        protected override void OnAttached()
        {
            base.AssociatedObject.TextChanged += AssociatedObject_TextChanged;
            base.AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.TextChanged -= AssociatedObject_TextChanged;
            base.AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
        }

        private void AssociatedObject_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_updatingText)
            {
                return;
            }

            // Removing more than one character marks a deleted selection; the caret is then pulled
            // back off a dash rather than pushed past it.
            bool selectionRemoved = e.Changes.Any(textChange => textChange.RemovedLength > 1);

            _updatingText.CallAction(() =>
            {
                _updatingText = true;
                var rawKey = base.AssociatedObject.Text;
                var formattedKey = AutoFormatKey(rawKey);
                var newCaretIndex = GetNewCaretIndex(formattedKey, base.AssociatedObject.CaretIndex, selectionRemoved);

                // Skip the update if the entered key text is the trial extension string. No need to format the text,
                // it will be cleared by the caller
                if (rawKey.Replace(NeverTranslate("-"), string.Empty).ToLower(System.Globalization.CultureInfo.InvariantCulture) ==
                    KeyEntryConstants.TrialExtensionText)
                {
                    return;
                }

                base.AssociatedObject.Text = formattedKey;
                base.AssociatedObject.CaretIndex = newCaretIndex;
            });
        }

        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool hasSelection = base.AssociatedObject.SelectionLength > 0;

            // Backspace on a dash would be undone by reformatting, so the caret moves left first
            // and the character before the dash is deleted instead.
            if (e.Key == Key.Back && !hasSelection)
            {
                var caretIndex = base.AssociatedObject.CaretIndex;
                if (caretIndex <= 0 || base.AssociatedObject.Text[caretIndex - 1] != '-')
                {
                    return;
                }
                base.AssociatedObject.CaretIndex--;
            }
            else if (e.Key == Key.Delete)
            {
                // Delete mirrors this, stepping right so the character after the dash is removed.
                var caretIndex = base.AssociatedObject.CaretIndex;
                if (caretIndex >= base.AssociatedObject.Text.Length || base.AssociatedObject.Text[caretIndex] != '-')
                {
                    return;
                }
                base.AssociatedObject.CaretIndex++;
            }
        }

        private string AutoFormatKey(string rawKey)
        {
            var nonAlphaNumericRegex = new Regex(NeverTranslate(@"[^a-zA-Z0-9]"));
            var formattedKey = nonAlphaNumericRegex.Replace(rawKey, string.Empty).ToUpper();

            formattedKey = Regex.Replace(formattedKey, NeverTranslate(@".{5}"), NeverTranslate(@"$0-"));

            // A full 25-character key grows to 30 with a trailing dash; cutting to 29 drops that
            // dash and anything typed beyond 25.
            if (formattedKey.Length > KeyEntryConstants.FormattedKeyLengthCharacters)
            {
                formattedKey = formattedKey.Substring(0, KeyEntryConstants.FormattedKeyLengthCharacters);
            }

            return formattedKey;
        }

        /// <summary>
        /// Typing E after "ABCD" leaves the caret at 5 in "ABCDE-", on the dash, so it moves to 6.
        /// Typing X before the dash in "ABCDE-FG" gives caret 6 in "ABCDE-XFG", just after the
        /// dash, so it moves to 7, past the X.
        /// </summary>
        private int GetNewCaretIndex(string formattedKey, int currentIndex, bool selectionRemoved)
        {
            if (currentIndex >= formattedKey.Length)
                return currentIndex;

            var newCaretIndex = currentIndex;
            if (selectionRemoved && formattedKey[currentIndex] == '-')
            {
                newCaretIndex--;
            }
            else if (formattedKey[currentIndex] == '-')
            {
                newCaretIndex++;
            }
            else if (currentIndex > 0 && formattedKey[currentIndex - 1] == '-' && !selectionRemoved)
            {
                newCaretIndex++;
            }

            newCaretIndex = ClampUtil.Clamp(0, ref newCaretIndex, formattedKey.Length);

            return newCaretIndex;
        }
    }
}
