/*
 * Visibility resolver that always reports the theme picker as visible.
 */
namespace Theming.PickerControl
{
	public class ShowThemePickerAlwaysVisibilityResolver : IThemePickerVisibilityResolver
	{
		public bool ShouldShowThemePicker => true;
	}
}
