using System;
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework.Camtasia.DataTypes;
using WPFCommonControls.ViewModels;
using ObsaDex.ExtensibilityFramework.Camtasia.CustomControls;

namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
	/// <summary>
	///	Provides functionality for querying supported fonts.
	/// </summary>
	public interface IAvailableFontContext : IAppContext
	{
		/// <summary>
		///	Returns a list of supported preferred font family display names.
		/// </summary>
		/// <returns>
		///	List of supported preferred font family display names.
		/// </returns>
		IEnumerable<HeaderSeparatorItemBase> GetAvailableFontFamilies();

		/// <summary>
		/// Returns a list of supported font styles.
		/// </summary>
		/// <returns>
		///	List of supported font styles.
		/// </returns>
		IEnumerable<FontStyleComboxItem> GetAvailableFontStyles();

		/// <summary>
		/// Retrieves the english name of the font associated with this fontName
		/// </summary>
		/// <param name="fontName">
		///		The string font name to lookup.
		/// </param>
		/// <returns>
		///		The english name of the font associated with this fontName.  Null if none exists. The english name is used to create the fonts.
		/// </returns>
		string GetFontEnglishName(string fontName);
		
		/// <summary>
		///	Returns a list of supported font families as FontFamilyMenuItemViewModel
		/// </summary>
		/// <returns>
		///	List of supported font families in FontFamilyMenuItemViewModel format
		/// </returns>
		IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(Action<FontFamilyMenuItemViewModel> selectionAction);
	}
}
