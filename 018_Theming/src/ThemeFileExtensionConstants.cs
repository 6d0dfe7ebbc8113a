using Theming.Properties;

namespace Theming
{
	/// <summary>
	/// Extension for each kind of theme file supported
	/// </summary>
	public static class ThemeFileExtensionConstants
	{
		/// <summary>
		/// File extension for export and import of a collection of themes.
		/// </summary>
		public const string ThemeFileExtension = ".tsctheme";

		/// <summary>
		/// the current theme format Camtasia supports.
		/// </summary>
		public const string ThemeZipFileExtension = ".camtheme";

		/// <summary>
		/// the pattern to describe theme files in file dialogs.
		/// </summary>
		private const string _themeFileFilter = "{0} ( *{1} ) | *{2}";
		
		/// <summary>
		/// The File Dialog's filter string for theme files.
		/// </summary>
		public static string ThemingFileDialogFilter = string.Format(_themeFileFilter, string.Format(UserFacingStrings.IDS_Camtasia_Theme_Files, "Camtasia"), ThemeZipFileExtension, ThemeZipFileExtension);

	}
}
