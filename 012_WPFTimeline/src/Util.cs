/*
 * Static helpers test WPF's current keyboard modifier state, each masking Keyboard.Modifiers with
 * one flag so that other held modifiers never change the result.
 */
using System.Windows.Input;

namespace WPFTimeline
{
    public static class Util
    {
        public static bool IsMultipleSelectionKeyDown()
        {
            // Shift or Control alone, or both together, returns true; Alt does not count.
            return IsShiftKeyDown() || IsControlKeyDown();
        }

        public static bool IsShiftKeyDown() => (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

        public static bool IsControlKeyDown() => (Keyboard.Modifiers & ModifierKeys.Control) != 0;

        public static bool IsAltKeyDown() => (Keyboard.Modifiers & ModifierKeys.Alt) != 0;
    }
}
