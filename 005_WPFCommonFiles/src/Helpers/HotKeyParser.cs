/*
 * Parses hotkey text, made of modifier names and a final key joined by '+', into a key and
 * modifier pair. It returns null for empty text or for a modifier key with no modifiers.
 */
using System;
using System.Windows.Input;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Helpers
{
	public static class HotKeyParser
	{
		public static Tuple<Key, ModifierKeys> Parse(string text)
		{
			const ModifierKeys modifierKeys = ModifierKeys.None;
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			// Splitting at the last '+' sends everything before it to ParseModifier and keeps the
			// final segment as the key, so "A+B+C" yields modifier text "A+B" and key "C".
			var index = text.LastIndexOf('+');
			var modifier = index != -1 ? ParseModifier(text.Substring(0, index)) : modifierKeys;
			var keyString = index == -1 ? text : text.Substring(index + 1);
			var converter = new KeyConverter();
			var key = (Key)converter.ConvertFrom(keyString);
			if (modifier == ModifierKeys.None && IsModifierKey(key))
			{
				return null;
			}
			return new Tuple<Key, ModifierKeys>(key, modifier);
		}

		private static bool IsModifierKey(Key key)
		{
			return key == Key.LeftAlt || key == Key.RightAlt || key == Key.LeftCtrl || key == Key.RightCtrl ||
			       key == Key.LeftShift || key == Key.RightShift;
		}

		private static ModifierKeys ParseModifier(string modifier)
		{
			var converter = new ModifierKeysConverter();
			var modifierKeys = ModifierKeys.None;
			var modifiers = modifier.Split('+');
			foreach (var modifierPart in modifiers)
			{
				var trimmedModifierPart = modifierPart.Trim();
				// The resource Shift and Ctrl names are matched first, and any other part goes to
				// ModifierKeysConverter.
				if (trimmedModifierPart == Resources.IDS_Keystroke_Shift)
				{
					modifierKeys |= ModifierKeys.Shift;
				}
				else if (trimmedModifierPart == Resources.IDS_Keystroke_Ctrl)
				{
					modifierKeys |= ModifierKeys.Control;
				}
				else
				{
					modifierKeys |= (ModifierKeys)converter.ConvertFromString(trimmedModifierPart);
				}
			}
			return modifierKeys;
		}
	}
}
