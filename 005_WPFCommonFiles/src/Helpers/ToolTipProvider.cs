/*
 * Fills the format string's placeholder with the hotkey's display string in parentheses, marked
 * not to translate, or with empty text when the hotkey or its display string is missing.
 */
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Helpers
{
	public class ToolTipProvider : IToolTipProvider
	{
		public string CombineWithHotkey(string resourceString, Hotkey hotkey)
		{
			return string.IsNullOrEmpty(hotkey?.DisplayString)
				? string.Format(resourceString, string.Empty)
				: string.Format(resourceString, $"({hotkey.DisplayString})".NeverTranslate());
		}
	}
}
