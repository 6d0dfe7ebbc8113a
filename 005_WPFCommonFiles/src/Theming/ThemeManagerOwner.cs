/*
 * Opens the theme manager as a modal dialog owned by the application's main window and tracks
 * whether that dialog is currently open. DisplayThemeManagerCommand and ShowWindow take the same
 * path. If the dialog is already open, it is brought to the front; otherwise a new dialog is
 * created, shown modally, and forgotten once it closes. The view model is created lazily on the
 * first open and shared by every dialog created afterwards.
 */
namespace Theming;

using System;
using System.Windows;
using System.Windows.Input;
using Theming.UI;
using Theming.ViewModels;
using WPFCommonViewModel.Command;
using WPFSharedFiles;

/// <summary>
/// Shows the theme manager dialog over the main window, with the theme manager's view model, and
/// holds the window while it is open.
/// </summary>
public class ThemeManagerOwner : IThemeManagerOwner, IThemeManagerDisplayer
{
    private readonly Lazy<ThemeManagerViewModel> _themeManagerViewModel;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

    public ThemeManagerOwner(Lazy<ThemeManagerViewModel> themeManagerViewModel, IApplicationMainWindowWrapper applicationMainWindowWrapper)
    {
        _themeManagerViewModel = themeManagerViewModel ?? throw new ArgumentNullException(nameof(themeManagerViewModel));
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        // The command takes no parameter and has no can-execute check, so it runs ShowWindow every
        // time it is invoked.
        DisplayThemeManagerCommand = new RelayCommand(ShowWindow);
    }

    public Window Window { get; private set; }

    public bool IsOpen => Window is not null;

    public ICommand DisplayThemeManagerCommand { get; }

    public Window CreateWindow()
    {
        // The main window is made the owner, so the dialog stays above it. Lazy.Value creates the
        // view model only once, and every later dialog reuses that instance.
        Window = new ThemeManagerDialog { DataContext = _themeManagerViewModel.Value, Owner = _applicationMainWindowWrapper.Window };
        return Window;
    }

    public void ShowWindow()
    {
        if (IsOpen)
        {
            // A second request while the dialog is open only activates the existing window instead
            // of opening another one.
            Window.Activate();
            return;
        }
        // ShowDialog blocks until the dialog closes. Window is then reset to null so that IsOpen
        // turns false and the next request builds a new dialog.
        CreateWindow().ShowDialog();
        Window = null;
    }

    public void DismissWindow(bool dialogResult)
    {
        if (IsOpen)
        {
            // In WPF, setting DialogResult on a window shown with ShowDialog closes it. That
            // returns control to ShowWindow, which then clears Window. When no dialog is open, the
            // call does nothing.
            Window.DialogResult = dialogResult;
        }
    }
}
