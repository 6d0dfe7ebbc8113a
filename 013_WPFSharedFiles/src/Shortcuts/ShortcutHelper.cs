/*
 * Converts keyboard shortcuts between three forms: ShortcutCombination values, a stored invariant
 * string made of key text and optional modifier text joined by a separator, and display text for
 * the user. The display path starts at KeystrokeToString, which writes the modifier names and then
 * the key through private StringBuilder extensions. Each piece goes through AddToken, so a
 * localized joining character appears only between pieces. Key names come from the Windows
 * keyboard layout through User32 calls, with resource strings or fixed symbols for navigation, Win
 * and numpad keys.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ObsaDex.Win32;
using WPFCommonViewModel;
using System.Windows.Input;


namespace WPFSharedFiles.Shortcuts
{
    public static class ShortcutHelper
    {
        /// <summary>
        /// Joins key text and modifier text in the stored form; SerializeShortcutFromString splits
        /// on the same value, so it must not occur inside either part.
        /// </summary>
        private static readonly string _shortcutSeparator = NeverTranslateNS.NeverTranslateClass.NeverTranslate("||");

        /// <summary>
        /// MapVirtualKey mode that maps a virtual-key code to a scan code, which GetKeyNameTextW
        /// needs in KeyToString.
        /// </summary>
        private const uint MAPVK_VK_TO_VSC = 0;

        /// <summary>
        /// Example: Key.S with Control and Shift gives the invariant key text, the separator, then
        /// the invariant modifier text. A null shortcut or Key.None gives an empty string, which
        /// SerializeShortcutFromString reads back as EmptyShortcut.
        /// </summary>
        public static string SerializeShortcutToString(ShortcutCombination shortcut)
        {
            if (shortcut is null || shortcut.Key == Key.None)
            {
                return string.Empty;
            }

            KeyConverter keyConverter = new KeyConverter();
            string serializedKey = keyConverter.ConvertToInvariantString(shortcut.Key)!;

            ModifierKeysConverter modifiersConverter = new ModifierKeysConverter();
            string serializedModifiers = modifiersConverter.ConvertToInvariantString(shortcut.Modifiers)!;

            // When the modifiers convert to empty text, only the key is stored and the string
            // holds no separator.
            if (string.IsNullOrEmpty(serializedModifiers))
            {
                return serializedKey;
            }
            else
            {
                return serializedKey + _shortcutSeparator + serializedModifiers;
            }
        }

        public static ShortcutCombination SerializeShortcutFromString(string shortcutString)
        {
            if (string.IsNullOrEmpty(shortcutString))
            {
                return ShortcutCombination.EmptyShortcut;
            }

            // Expected input is a key, optionally followed by modifiers. The key is required, but can't be a modifier
            string[] shortcutTokens = shortcutString.Split(new string[] { _shortcutSeparator }, StringSplitOptions.None);

            // Two or more separators give three or more tokens, and the whole string is rejected
            // rather than the extras being ignored.
            if (shortcutTokens.Length < 1 || shortcutTokens.Length > 2)
            {
                // invalid shortcut string
                return ShortcutCombination.EmptyShortcut;
            }

            string serializedKey = shortcutTokens.Length >= 1 ? shortcutTokens[0] : string.Empty;
            string serializedModifiers = shortcutTokens.Length >= 2 ? shortcutTokens[1] : string.Empty;

            try
            {
                var keyConverter = new KeyConverter();
                // A null result falls back to Key.None; converter exceptions that derive from
                // SystemException are caught below and yield EmptyShortcut.
                Key parsedKey = ((Key?)keyConverter.ConvertFromInvariantString(serializedKey)) ?? Key.None;

                if (IsValidModifierKey(parsedKey))
                {
                    // a shortcut's key must not be a modifier
                    return ShortcutCombination.EmptyShortcut;
                }

                ModifierKeys parsedModifiers = ModifierKeys.None;

                // With no key, the modifier text is ignored, so the result is Key.None with no
                // modifiers and never a shortcut made only of modifiers.
                if (parsedKey != Key.None)
                {
                    var modifierConverter = new ModifierKeysConverter();
                    parsedModifiers = ((ModifierKeys?)modifierConverter.ConvertFromInvariantString(serializedModifiers)) ?? ModifierKeys.None;
                }

                return new ShortcutCombination(parsedKey, parsedModifiers);
            }
            catch (SystemException)
            {
                return ShortcutCombination.EmptyShortcut;
            }
        }

        /// <summary>
        /// Only left and right Shift, Ctrl and Alt count; LWin and RWin are treated as ordinary
        /// keys, so KeystrokeToString still names them.
        /// </summary>
        public static bool IsValidModifierKey(Key key)
        {
            return
                key == Key.LeftShift ||
                key == Key.RightShift ||
                key == Key.LeftCtrl ||
                key == Key.RightCtrl ||
                key == Key.LeftAlt ||
                key == Key.RightAlt;
        }

        /// <summary>
        /// Builds the display text as Ctrl, Alt, Shift, then the key. When k is itself a modifier,
        /// for example while only Ctrl is held, just the modifiers appear. Example: Key.Delete with
        /// Control gives the layout name for Ctrl, the joining character, then the Delete resource
        /// string.
        /// </summary>
        public static string KeystrokeToString(Key k, ModifierKeys mk)
        {
            StringBuilder sb = new StringBuilder();
            sb.AddModifiers(mk);

            if (!IsValidModifierKey(k))
            {
                sb.AddKey(k);
            }

            return sb.ToString();
        }

        /// <summary>
        /// When Alt is involved, WPF reports Key.System and puts the real key in SystemKey, so this
        /// returns the key that was actually pressed.
        /// </summary>
        public static Key GetKey(KeyEventArgs e)
        {
            if (e.Key == Key.System)
            {
                return e.SystemKey;
            }
            else
            {
                return e.Key;
            }
        }

        /// <summary>
        /// The joining character goes in only when text is already present, so the result never
        /// starts with a separator.
        /// </summary>
        private static void AddToken(this StringBuilder sb, string token)
        {
            if (sb.Length > 0)
            {
                sb.Append(Properties.Resources.IDS_CombineModifierAndKeyChar);
            }

            sb.Append(token);
        }

        private static string KeyToString(Key key)
        {
            // 260-character buffer. GetKeyNameTextW reads the scan code from bits 16 and up of its
            // first argument, which is why the mapped scan code is shifted left by 16.
            StringBuilder sb = new StringBuilder(260);
            // A zero return means no name was written, so the buffer is cleared and the Key enum
            // name is used instead.
            if (User32.GetKeyNameTextW(User32.MapVirtualKeyW(Convert.ToUInt32(KeyInterop.VirtualKeyFromKey(key)), MAPVK_VK_TO_VSC) << 16, sb, 260) == 0)
            {
                sb.Clear();
                sb.Append(key.ToString());
            }

            string keyName = sb.ToString();
            // Layout names in capitals, such as "CTRL", become "Ctrl"; names that already contain
            // lowercase letters are kept as they are.
            if (ShouldUseTitleCase(keyName))
            {
                return ToTitleCase(keyName);
            }

            return keyName;
        }

        /// <summary>
        /// True only for names longer than one character that have no lowercase letters; digits,
        /// spaces and symbols don't block it. Example: "F1" gives true, and "A" gives false, so
        /// single characters keep their case.
        /// </summary>
        private static bool ShouldUseTitleCase(string keyText)
        {
            if (keyText.Length > 1)
            {
                return keyText.All(c => (char.IsLetter(c) && char.IsUpper(c)) || !char.IsLetter(c));
            }

            return false;
        }

        /// <summary>
        /// TextInfo.ToTitleCase leaves words written in all capitals unchanged, so the text is
        /// lowered first. Casing follows the current input language rather than the thread culture.
        /// </summary>
        private static string ToTitleCase(string keyText)
        {
            CultureInfo currentCulture = InputLanguageManager.Current.CurrentInputLanguage;
            string temp = currentCulture.TextInfo.ToLower(keyText);
            return currentCulture.TextInfo.ToTitleCase(temp);
        }

        /// <summary>
        /// Key.None adds nothing. Special keys use fixed text, and every other key uses its layout
        /// name.
        /// </summary>
        private static void AddKey(this StringBuilder sb, Key key)
        {
            if (key == Key.None)
            {
                return;
            }

            if (!sb.AddSpecialKey(key))
            {
                sb.AddToken(KeyToString(key));
            }
        }

        private static bool AddSpecialKey(this StringBuilder sb, Key key)
        {
            // NumPad0 to NumPad9 are consecutive in the Key enum, so subtracting NumPad0 gives the
            // digit; NumPad7 yields 7 and is shown as "7".
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                sb.AddToken(Convert.ToString(key - Key.NumPad0));
                return true;
            }

            switch (key)
            {
                case Key.LWin:
                case Key.RWin:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Win);
                    return true;
                case Key.PageDown:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_PageDown);
                    return true;
                case Key.PageUp:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_PageUp);
                    return true;
                case Key.Insert:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Insert);
                    return true;
                case Key.Delete:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Delete);
                    return true;
                case Key.Home:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Home);
                    return true;
                case Key.End:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_End);
                    return true;
                case Key.Up:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Up);
                    return true;
                case Key.Down:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Down);
                    return true;
                case Key.Left:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Left);
                    return true;
                case Key.Right:
                    sb.AddToken(Properties.Resources.IDS_Keystroke_Right);
                    return true;
                // Numpad operator keys show their symbol rather than a layout name.
                case Key.Add:
                    sb.AddToken(NeverTranslateNS.NeverTranslateClass.NeverTranslate("+"));
                    return true;
                case Key.Subtract:
                    sb.AddToken(NeverTranslateNS.NeverTranslateClass.NeverTranslate("-"));
                    return true;
                case Key.Multiply:
                    sb.AddToken(NeverTranslateNS.NeverTranslateClass.NeverTranslate("*"));
                    return true;
                case Key.Divide:
                    sb.AddToken(NeverTranslateNS.NeverTranslateClass.NeverTranslate("/"));
                    return true;
                case Key.Decimal:
                    sb.AddToken(NeverTranslateNS.NeverTranslateClass.NeverTranslate("."));
                    return true;
            }

            // False tells AddKey to fall back to KeyToString for the layout name.
            return false;
        }

        private static void AddModifiers(this StringBuilder sb, ModifierKeys modifierKey)
        {
            // Modifiers are added in the fixed order Control, Alt, Shift, whatever order they were
            // pressed in; the Windows modifier flag is not shown.
            if ((modifierKey & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // The left-side key stands in for the flag, so the name comes from the layout
                // entry for LeftCtrl.
                sb.AddKey(Key.LeftCtrl);
            }

            if ((modifierKey & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                sb.AddKey(Key.LeftAlt);
            }

            if ((modifierKey & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                // Shift skips AddKey and reads the layout name directly, so the name can be
                // shortened before it is added.
                string shiftKeyName = KeyToString(Key.LeftShift);

                // A layout name equal to "Umschalt", ignoring case, is replaced by the shorter
                // "Umsch".
                if (shiftKeyName.Equals(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Umschalt"), StringComparison.OrdinalIgnoreCase))
                {
                    shiftKeyName = NeverTranslateNS.NeverTranslateClass.NeverTranslate("Umsch");
                }

                sb.AddToken(shiftKeyName);
            }
        }
    }
}
