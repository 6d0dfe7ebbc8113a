/*
 * Provides the application's main window as the owner for other windows by reading it from the
 * injected wrapper on each call.
 */
using System;
using System.Windows;
using WPFSharedFiles;

namespace WPFCommonFiles.WindowWrappers;

public class MainWindowResolver:IWindowOwnerResolver
{
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

    public MainWindowResolver(IApplicationMainWindowWrapper applicationMainWindowWrapper)
    {
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
    }


    /// <summary>
    /// No window is cached, so each call returns whatever window the wrapper reports at that
    /// moment.
    /// </summary>
    public Window Resolve()
    {
        return _applicationMainWindowWrapper.Window;
    }
}
