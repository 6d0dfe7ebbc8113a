/*
 * Reports whether Shift, Control or Alt is held, based on WPF's current keyboard modifier state,
 * and whether a key is one of the four arrow keys.
 */
using System.Windows.Input;

namespace WPFCommonFiles.Input
{
    public static class KeyboardUtil
    {
        public static bool IsMultipleSelectionKeyDown()
        {
            // Either Shift or Control counts as a multiple-selection modifier; Alt does not.
            return IsShiftKeyDown() || IsControlKeyDown();
        }

        public static bool IsShiftKeyDown()
        {
            return(Keyboard.Modifiers & ModifierKeys.Shift) !=0;
        }

        public static bool IsControlKeyDown()
        {
            return (Keyboard.Modifiers & ModifierKeys.Control) != 0;
        }

        public static bool IsAltKeyDown()
        {
            return (Keyboard.Modifiers & ModifierKeys.Alt) != 0;
        }

        public static bool IsArrowKey(Key key)
        {
            return key == Key.Left || key == Key.Right || key == Key.Up || key == Key.Down;
        }
    }
}
