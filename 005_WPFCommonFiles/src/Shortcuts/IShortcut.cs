/*
 * Shortcut contract that exposes its combination, its key and modifiers, and a display string.
 */
using WPFCommonFiles.DataTypes;
using WPFKey = System.Windows.Input.Key;

namespace WPFCommonFiles.Shortcuts
{
	public interface IShortcut
	{
		ShortcutCombination ShortcutCombination { get; set; }
		WPFKey Key { get; }
		System.Windows.Input.ModifierKeys Modifiers { get; }
		string DisplayString { get; }
	}
}
