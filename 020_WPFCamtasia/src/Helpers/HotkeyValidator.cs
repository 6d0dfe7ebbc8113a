/*
 * Rejects key gestures that appear on a fixed blacklist. ValidateOrThrow compares the gesture's
 * key and modifiers with each blacklisted entry and throws DangerousHotkeyException on a match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace WPFCamtasia.Helpers
{
    public class HotkeyValidator
    {
        private readonly IEnumerable<KeyGesture> _invalidHotkeys = CreateBlacklist();

        public void ValidateOrThrow(KeyGesture gesture)
        {
            // Modifiers must match exactly, so Ctrl+Alt+Up is rejected while Ctrl+Alt+Shift+Up
            // passes.
            if (_invalidHotkeys.Any(hotkey => hotkey.Key == gesture.Key && hotkey.Modifiers == gesture.Modifiers))
                throw new DangerousHotkeyException();
        }

        private static IEnumerable<KeyGesture> CreateBlacklist()
        {
            var ctrlAltUp = new KeyGesture(Key.Up, ModifierKeys.Alt | ModifierKeys.Control);
            var ctrlAltLeft = new KeyGesture(Key.Left, ModifierKeys.Alt | ModifierKeys.Control);
            var ctrlAltDown = new KeyGesture(Key.Down, ModifierKeys.Alt | ModifierKeys.Control);
            var ctrlAltRight = new KeyGesture(Key.Right, ModifierKeys.Alt | ModifierKeys.Control);
            // Key.D0 is the top-row 0 key; NumPad0 is a different Key value and is not blocked.
            var ctrlShiftZero = new KeyGesture(Key.D0, ModifierKeys.Control | ModifierKeys.Shift);
            return new[] { ctrlAltUp, ctrlAltLeft, ctrlAltDown, ctrlAltRight, ctrlShiftZero };
        }
    }
}
