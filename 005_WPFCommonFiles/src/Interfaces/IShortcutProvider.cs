using System;
using WPFCommonFiles.Shortcuts;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Defines the API for an object that hosts, and provides access to, the shortcuts that work in Camtasia
	/// </summary>
	public interface IShortcutProvider {
		/// <summary>
		/// Returns the IShortcut representing the shortcut command that has the ID specified.
		/// </summary>
		/// <param name="id">The ID of the shortcut command whose shortcut is needed.</param>
		/// <returns>The IShortcut object representing the shortcut command.</returns>
		IShortcut GetShortcutViewModelByID(ShortcutCommandID id);

		/// <summary>
		/// Raised when the user has edited the shortcuts.
		/// </summary>
		event EventHandler ShortcutsChanged;
	}
}
