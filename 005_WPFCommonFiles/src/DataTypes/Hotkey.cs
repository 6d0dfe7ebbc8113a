using System.Windows.Input;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Defined as a hotkey combination in the Native Config
    /// </summary>
    public class Hotkey
    {
        /// <summary>
        /// Constructor that parses the full string key combination (i.e Alt-C)
        /// </summary>
        public Hotkey(string keyCombo)
        {
            // When parsing returns null, Key and Modifiers stay at their defaults instead of
            // throwing.
            var parsedHotkey = HotKeyParser.Parse(keyCombo);
            if (parsedHotkey != null)
            {
                Key = parsedHotkey.Item1;
                Modifiers = parsedHotkey.Item2;
            }
        }

        /// <summary>
        /// Constructor that takes a key and any modifiers (i.e key = C, modifier = Alt)
        /// </summary>
        public Hotkey(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public Key Key { get; set; }
        public ModifierKeys Modifiers { get; set; }
        public string DisplayString => ShortcutHelper.KeystrokeToString(Key, Modifiers);

        /// <summary>
        /// Equality goes by display string, so two null hotkeys are equal, and so are any two
        /// combos that render the same text.
        /// </summary>
        public static bool operator ==(Hotkey hotkey1, Hotkey hotkey2)
        {
            // Use the display string to compare rather than the key
            return hotkey1?.DisplayString == hotkey2?.DisplayString;
        }

        public static bool operator !=(Hotkey hotkey1, Hotkey hotkey2)
        {
            return hotkey1?.DisplayString != hotkey2?.DisplayString;
        }

        public override bool Equals(object obj)
        {
            var hotkey = obj as Hotkey;
            if (hotkey == null)
            {
                return false;
            }
            // Uses the operator above, so Equals agrees with == on display-string equality.
            return this == hotkey;
        }

        public override int GetHashCode()
        {
            // Hashes the key and modifiers, not the display string, so hotkeys that are equal by
            // display string can still hash differently.
            return Key.GetHashCode() ^ Modifiers.GetHashCode();
        }
    }
}
