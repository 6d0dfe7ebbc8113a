/*
 * Supplies the view models used to create a new theme and to modify themes.
 */
using WPFCommonFiles.CustomControls;

namespace Theming.ThemeActions
{
    public interface IThemeModifyActionsViewModelFactory
    {
        CreateNewThemeViewModel GetCreateNewThemeViewModel();
        ThemeModifyActionsViewModel GetThemeModifyActionsViewModel();
    }
}
