/*
 * Gives out window-owner resolvers. Each call builds a new instance. The theme resolver receives
 * both the theme manager owner and the main-window wrapper, while the main-window resolver
 * receives only the wrapper. Null dependencies are rejected at construction.
 */
using System;
using Theming;
using Theming.ThemeActions;
using WPFCommonFiles.WindowWrappers;
using WPFSharedFiles;

namespace WPFCamtasia.WindowWrappers
{
    public class WindowOwnerResolverProvider : IWindowOwnerResolverProvider
    {
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public WindowOwnerResolverProvider(IThemeManagerOwner themeManagerOwner, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        public IWindowOwnerResolver GetThemeWindowOwnerResolver() =>
            new ThemeOwnerWindowResolver(_themeManagerOwner, _applicationMainWindowWrapper);

        public IWindowOwnerResolver GetMainWindowResolver() =>
            new MainWindowResolver(_applicationMainWindowWrapper);
    }
}
