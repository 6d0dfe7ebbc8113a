using System.Windows;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This is a repaced interface for the old pinvoke code called BrowseForFolder
	/// This code is a much simpler wrapper around System.Windows.Forms.FolderBrowserDialog 
	/// </summary>
	public interface IPreferencesDialog {
		/// <summary>
		/// Shows a folder picker owned by parentWindow starting at initialFolder and returns the
		/// chosen path.
		/// </summary>
		string OpenBrowseForFolder(Window parentWindow, string initialFolder);
	}
}
