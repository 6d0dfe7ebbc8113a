/*
 * Chooses the owner window for dialogs: the theme manager's window while it is open, and otherwise
 * the application's main window.
 */
using System;
using System.Windows;
using WPFSharedFiles;
using WPFCommonFiles.WindowWrappers;

namespace Theming.ThemeActions
{
    public class ThemeOwnerWindowResolver : IWindowOwnerResolver
    {
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        public ThemeOwnerWindowResolver(IThemeManagerOwner themeManagerOwner, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        public Window Resolve()
        {
            // When IsOpen is false the theme manager's Window is never read, so a call made after
            // the manager closes gets the main window.
            if (!_themeManagerOwner.IsOpen)
            {
                return _applicationMainWindowWrapper.Window;
            }

            return _themeManagerOwner.Window;
        }
    }
}
