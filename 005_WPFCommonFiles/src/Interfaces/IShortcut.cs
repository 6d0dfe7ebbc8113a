using System.Windows.Input;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Defines a command attached to a shortcut key combination
	/// </summary>
	public interface IShortcut {
		/// <summary>
		/// The internally-meaningful key combination
		/// </summary>
		ShortcutCombination ShortcutCombination { get; set; }

		/// <summary>
		/// Gets the key that will trigger the command
		/// </summary>
		Key Key { get; }

		/// <summary>
		/// Gets the modifiers that make up the shortcut
		/// </summary>
		ModifierKeys Modifiers { get; }

		/// <summary>
		/// Gets the human-readable version of the shortcut
		/// </summary>
		string DisplayString { get; }
	}
}
