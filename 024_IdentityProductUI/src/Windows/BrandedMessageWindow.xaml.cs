/*
 * Code-behind for a WPF branded message window with an optional native owner window. It can be
 * left in several ways: Escape, the close command or a left-button drag followed by closing all
 * end it without setting a dialog result. The continue command sets DialogResult to true before
 * closing, so a ShowDialog caller gets true only after continuing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Identity.Product.UI.Interfaces.Window;
using ObsaDex.Win32;
using WPFCommonViewModel.ViewModel;
using WinWindowInteropHelper = System.Windows.Interop.WindowInteropHelper;

namespace Identity.Product.UI.Windows;

/// <summary>
///     Interaction logic for BrandedMessageWindow.xaml
/// </summary>
public partial class BrandedMessageWindow : Window
{
    public BrandedMessageWindow()
    {
        InitializeComponent();
    }

    public IntPtr ParentHwnd
    {
        get => _parentHwnd;
        set
        {
            _parentHwnd = value;
            // The property is read back after storing, so the check tests the new handle.
            if (User32.IsWindow(ParentHwnd)) new WinWindowInteropHelper(this).Owner = ParentHwnd;
        }
    }

    public ViewModelBase ViewModel
    {
        get => (ViewModelBase)DataContext;
        set => DataContext = value;
    }

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left) DragMove();
    }

    private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
            Close();
    }

    private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }

    private void ContinueCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        // DialogResult can be set only on a window shown with ShowDialog; on a modeless window
        // this throws InvalidOperationException.
        DialogResult = true;
        Close();
    }
    private IntPtr _parentHwnd;
}
