/*
 * Code-behind for a WPF account window that implements IAccount, including IWindow's Closed event.
 * It can be shown modally or modelessly and given a native parent handle as owner. It closes on
 * Escape, on a routed close command, or through Shutdown, and a left-button press drags it. The
 * view model lives in DataContext and must be a ProfileViewModel before Loaded fires, because
 * OnLoaded then asks it to load the profile image.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;
using ObsaDex.Win32;
using WPFCommonViewModel.ViewModel;
using WinWindowInteropHelper = System.Windows.Interop.WindowInteropHelper;

namespace Identity.Product.UI.Windows;

/// <summary>
///     Interaction logic for AccountWindow.xaml
/// </summary>
public partial class AccountWindow : Window, IAccount
{
    public AccountWindow()
    {
        InitializeComponent();
        
        this.Loaded += OnLoaded;
    }

    /// <summary>
    /// The view model is cast with as and then dereferenced, so a null DataContext or one that is
    /// not a ProfileViewModel throws NullReferenceException here.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        (ViewModel as ProfileViewModel).LoadProfileImage();
    }

    public nint ParentHwnd
    {
        get => _parentHwnd;
        set
        {
            _parentHwnd = value;
            // The handle is stored even when it names no existing window, but Owner is assigned
            // only for a live window.
            if (User32.IsWindow(_parentHwnd)) new WinWindowInteropHelper(this).Owner = _parentHwnd;
        }
    }

    public ViewModelBase ViewModel
    {
        get => (ViewModelBase)DataContext;
        set => DataContext = value;
    }

    public Outcome ModalResult { get; set; }

    public bool ShowModal()
    {
        // ShowDialog blocks until the window closes, and a null result is reported as false.
        return ShowDialog().GetValueOrDefault();
    }

    public void ShowModeless()
    {
        Show();
    }

    public void Shutdown()
    {
        Close();
    }

    event EventHandler IWindow.Closed
    {
        add => Closed += value;
        remove => Closed -= value;
    }

    public void InvokeOnMainThread(Action action)
    {
        // BeginInvoke queues the action on the window's dispatcher and returns without waiting for
        // it to run.
        Dispatcher.BeginInvoke(action);
    }

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        // DragMove is valid only while the left button is pressed, hence the check.
        if (e.ChangedButton == MouseButton.Left) DragMove();
    }

    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            Close();
        }
    }

    private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        // Marking the event handled stops routing here, so the bound command is always enabled.
        e.CanExecute = true;
        e.Handled = true;
    }

    private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }
    private nint _parentHwnd;
}
