/*
 * Contract for getting the font families offered to the user.
 */
namespace WPFCommonFiles.Interfaces
{
	using System.Collections.Generic;
	using WPFCommonControls.ViewModels;

	public interface IFontLoader
	{
		IEnumerable<HeaderSeparatorItemBase> GetAvailableFontFamilies();
	}
}
