/*
 * Asks the user whether an imported theme should replace an existing one of the same name, showing
 * a modal Replace/Cancel dialog owned by the right window.
 */
using System;
using System.Windows;
using WPFCommonFiles.CustomControls;

namespace Theming
{
    public delegate bool OverwriteConfirmationFunction(string themeName);
}

namespace Theming.ThemeActions
{
    using Theming.Properties;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static class ThemeImportOverwritePrompter
    {
        public static bool ConfirmOverwriteTheme(string themeName, Func<Window> themeManagerWindow, Func<Window> mainWindow)
        {
            string body = string.Format(UserFacingStrings.IDS_Theme_Already_Exists, themeName);

            // The theme manager window owns the dialog only when it exists and is visible;
            // otherwise the main window owns it.
            bool isModalWindow = themeManagerWindow() != null && themeManagerWindow().IsVisible;

            Window windowParent = isModalWindow ? themeManagerWindow() : mainWindow();

            return new ReusableDialogWrapper().ShowModal(
                windowParent,
                UserFacingStrings.IDS_Import_Theme,
                UserFacingStrings.IDS_Replace,
                UserFacingStrings.IDS_Cancel,
                body);
        }
    }
}
