using System;
using System.Windows.Input;

namespace WPFCommonFiles.Presets {
	/// <summary>
	/// An item displayed under a 'manage presets' menu with data required by a manager composite and any child item
	/// </summary>
	public interface IPresetableItemViewModel {
		/// <summary>
		/// Raised when the item is deleted through DeleteCommand, so a manager can remove it from
		/// its list.
		/// </summary>
		event EventHandler<PresetableItemDeletedEventArgs> PresetableItemDeleted;
		ICommand DeleteCommand { get; }
		/// <summary>
		/// Returns whether the item is a predefined factory setting that can be restored, or a user created setting
		/// </summary>
		bool IsUserCreated { get; }
		/// <summary>
		/// Whether the item should be scrolled into view in a menu.
		/// Should be set in the call to a ManagerViewModel's SaveDefault method.
		/// </summary>
		bool ShouldScrollIntoView { get; }
	}
}
