/*
 * Picks the owner window for dialogs: the theme manager's window while it is open, and the
 * application's main window otherwise.
 */
using System;
using System.Windows;
using WPFCommonFiles.Wrappers;
using WPFCommonFiles.WindowWrappers;

namespace Theming.ThemeActions
{
    /// <summary>
    /// Resolves the owner window for any windows presented by the Theme Manager.
    /// </summary>
    public class ThemeOwnerWindowResolver : IWindowOwnerResolver
    {
        readonly IThemeManagerOwner _themeManagerOwner;
        readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public ThemeOwnerWindowResolver(IThemeManagerOwner themeManagerOwner, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        public Window Resolve()
        {
            // When the theme manager is closed its Window is not used at all, so callers outside
            // the theme manager still get a parent.
            if (!_themeManagerOwner.IsOpen)
            {
                return _applicationMainWindowWrapper.Window;
            }
            return _themeManagerOwner.Window;
        }
    }
}
