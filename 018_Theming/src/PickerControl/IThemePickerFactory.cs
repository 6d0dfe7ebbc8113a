/*
 * Builds picker view models for callouts, quick properties and the general case.
 */
namespace Theming.PickerControl
{
    public interface IThemePickerFactory
    {
        IThemePickerViewModel CreateCalloutThemePicker();
        IThemePickerViewModel CreateQuickPropertiesThemePicker();
        IThemePickerViewModel CreateThemePicker();
    }
}
