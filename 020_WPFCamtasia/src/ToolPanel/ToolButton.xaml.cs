/*
 * Tool button control that keeps keyboard focus in step with its tool view model and forwards
 * clicks. On each DataContext change, the Activated subscription moves from the old view model to
 * the new one. Activating a tool then focuses its button if the button is visible. Clicks raise
 * ToolButtonClick.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.UI;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// Interaction logic for ToolButton.xaml
/// </summary>
public partial class ToolButton : UserControl
{
    public ToolButton()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Detaching from the old model stops a reused button from taking focus for a tool it no
        // longer shows.
        if (e.OldValue is IToolViewModel oldToolViewModel)
        {
            oldToolViewModel.Activated -= OnActivated;
        }

        if (e.NewValue is IToolViewModel newToolViewModel)
        {
            newToolViewModel.Activated += OnActivated;
        }
    }

    public WPFCamtasia.ViewModel.ToolViewModel? ToolViewModel => DataContext as WPFCamtasia.ViewModel.ToolViewModel;

    private void OnActivated(object? sender, EventArgs e)
    {
        // A hidden or collapsed button is not given focus.
        if (Visibility != Visibility.Visible)
        {
            return;
        }

        FocusController.FocusElement(toolButton);
    }

    public event EventHandler ToolButtonClick;

    private void ToolButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (ToolButtonClick is not null)
        {
            ToolButtonClick(this, EventArgs.Empty);
        }
    }
}
