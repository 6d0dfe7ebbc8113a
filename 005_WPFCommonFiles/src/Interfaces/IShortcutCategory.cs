using System.Collections.ObjectModel;
using WPFCommonFiles.Shortcuts;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Contains information about a set of shortcuts
	/// </summary>
	public interface IShortcutCategory {
		/// <summary>
		/// Gets the shortcuts in this category
		/// </summary>
		ObservableCollection<IShortcut> Shortcuts { get; }

		/// <summary>
		/// Gets a value that identifies the shortcut category
		/// </summary>
		ShortcutCategoryID CategoryID { get; }
	}
}
