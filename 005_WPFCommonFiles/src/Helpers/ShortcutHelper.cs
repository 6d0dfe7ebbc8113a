/*
 * Turns a key plus modifier flags into a display string. Modifiers come first in the fixed order
 * Ctrl, Alt, Shift, and the key follows; each token is joined to the one before it with a
 * localized separator. Most names come from the Windows keyboard layout through User32. Navigation
 * keys use resource strings and numpad operators use literal symbols.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using NeverTranslateNS;
using ObsaDex.Win32;
using WPFElementsRes.Properties;
using KeyInterop = System.Windows.Input.KeyInterop;
using WPFKey = System.Windows.Input.Key;
using WPFKeyEventArgs = System.Windows.Input.KeyEventArgs;
using WPFModifierKey = System.Windows.Input.ModifierKeys;

namespace WPFCommonFiles.Helpers
{
	public static class ShortcutHelper
	{
		public static bool IsValidModifierKey(WPFKey key) =>
			key == WPFKey.LeftShift || key == WPFKey.RightShift ||
			key == WPFKey.LeftCtrl || key == WPFKey.RightCtrl ||
			key == WPFKey.LeftAlt || key == WPFKey.RightAlt;

		/// <summary>
		/// A key that is itself a modifier is left out, so LeftCtrl with the Control flag yields
		/// only the Ctrl token instead of Ctrl twice. Key.None yields the modifiers alone.
		/// </summary>
		public static string KeystrokeToString(WPFKey k, WPFModifierKey mk)
		{
			var sb = new StringBuilder();
			sb.AddModifiers(mk);
			if (!IsValidModifierKey(k))
			{
				sb.AddKey(k);
			}
			return sb.ToString();
		}

		public static WPFKey GetKey(WPFKeyEventArgs e)
		{
			// While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
			// Alt+F gives F.
			return e.Key != WPFKey.System ? e.Key : e.SystemKey;
		}

		static void AddToken(this StringBuilder sb, string token)
		{
			// The separator goes only between tokens, so Ctrl then S gives Ctrl, separator, S,
			// with no leading separator.
			if (sb.Length > 0)
			{
				sb.Append(Resources.IDS_CombineModifierAndKeyChar);
			}
			sb.Append(token);
		}

		static string KeyToString(WPFKey key)
		{
			var sb = new StringBuilder(260);
			// The virtual key is mapped to a scan code and shifted into bits 16 and up, where
			// GetKeyNameTextW expects it. A return of 0 means no name was found, and the code
			// falls back to the enum name.
			if (User32.GetKeyNameTextW(
				User32.MapVirtualKeyW((uint)KeyInterop.VirtualKeyFromKey(key), 0) << 16, sb,
				260) == 0)
			{
				sb.Clear();
				sb.Append(key.ToString());
			}


			var keyText = sb.ToString();
			if (!ShouldUseTitleCase(keyText))
			{
				return keyText;
			}
			return ToTitleCase(keyText);
		}

		static bool ShouldUseTitleCase(string keyText)
		{
			// True only for text of two or more characters with no lowercase letters: CTRL and F1
			// qualify, Ctrl and A do not.
			return keyText.Length > 1 && keyText.All(c => char.IsLetter(c) && char.IsUpper(c) || !char.IsLetter(c));
		}

		static string ToTitleCase(string keyText)
		{
			// Casing follows the culture of the active keyboard input language, not the UI
			// culture; CTRL becomes ctrl, then Ctrl.
			CultureInfo currentCultureInfo = InputLanguage.CurrentInputLanguage.Culture;
			string lower = currentCultureInfo.TextInfo.ToLower(keyText);
			return currentCultureInfo.TextInfo.ToTitleCase(lower);
		}

		static void AddKey(this StringBuilder sb, WPFKey key)
		{
			if (key == WPFKey.None)
			{
				return;
			}

			if (!AddSpecialKey(sb, key))
			{
				sb.AddToken(KeyToString(key));
			}
		}

		static bool AddSpecialKey(StringBuilder sb, WPFKey key)
		{
			// NumPad0 to NumPad9 are consecutive in the enum, so the offset is the digit itself,
			// and NumPad7 gives 7.
			if ((int)key >= (int)WPFKey.NumPad0 &&
				(int)key <= (int)WPFKey.NumPad9)
			{
				sb.AddToken(Convert.ToString((int)key - (int)WPFKey.NumPad0));
				return true;
			}

			switch (key)
			{
				//  regular special keys
				case WPFKey.Next:
					sb.AddToken(Resources.IDS_Keystroke_PageDown);
					return true;
				case WPFKey.Prior:
					sb.AddToken(Resources.IDS_Keystroke_PageUp);
					return true;
				case WPFKey.Insert:
					sb.AddToken(Resources.IDS_Keystroke_Insert);
					return true;
				case WPFKey.Delete:
					sb.AddToken(Resources.IDS_Keystroke_Delete);
					return true;
				case WPFKey.Home:
					sb.AddToken(Resources.IDS_Keystroke_Home);
					return true;
				case WPFKey.End:
					sb.AddToken(Resources.IDS_Keystroke_End);
					return true;
				case WPFKey.Up:
					sb.AddToken(Resources.IDS_Keystroke_Up);
					return true;
				case WPFKey.Down:
					sb.AddToken(Resources.IDS_Keystroke_Down);
					return true;
				case WPFKey.Left:
					sb.AddToken(Resources.IDS_Keystroke_Left);
					return true;
				case WPFKey.Right:
					sb.AddToken(Resources.IDS_Keystroke_Right);
					return true;
				case WPFKey.LWin:
				case WPFKey.RWin:
					sb.AddToken(Resources.IDS_Keystroke_Win);
					return true;
				// numpad special keys
				case WPFKey.Add:
					sb.AddToken("+".NeverTranslate());
					return true;
				case WPFKey.Subtract:
					sb.AddToken("-".NeverTranslate());
					return true;
				case WPFKey.Multiply:
					sb.AddToken("*".NeverTranslate());
					return true;
				case WPFKey.Divide:
					sb.AddToken("/".NeverTranslate());
					return true;
				case WPFKey.Decimal:
					sb.AddToken(".".NeverTranslate());
					return true;
			}
			return false;
		}

		static void AddModifiers(this StringBuilder sb, WPFModifierKey modifierKey)
		{
			if (modifierKey.HasFlag(WPFModifierKey.Control))
			{
				sb.AddKey(WPFKey.LeftCtrl);
			}

			if (modifierKey.HasFlag(WPFModifierKey.Alt))
			{
				sb.AddKey(WPFKey.LeftAlt);
			}

			if (modifierKey.HasFlag(WPFModifierKey.Shift))
			{
				// Shift bypasses AddKey so that its layout name can be swapped for the shorter
				// form below before it is added.
				string shiftKeyText = KeyToString(WPFKey.LeftShift);
				if (shiftKeyText.Equals("Umschalt".NeverTranslate(), StringComparison.OrdinalIgnoreCase))
				{
					shiftKeyText = "Umsch".NeverTranslate();
				}
				sb.AddToken(shiftKeyText);
			}
		}
	}
}
