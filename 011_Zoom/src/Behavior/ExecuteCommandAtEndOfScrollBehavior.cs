/*
 * Attaches to a ScrollViewer and, on each scroll change, runs the bound Command when the view sits
 * at the bottom of scrollable content or the content is shorter than the viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Zoom.Behavior;

public class ExecuteCommandAtEndOfScrollBehavior : Behavior<ScrollViewer>
{
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
        "Command",
        typeof(ICommand),
        typeof(ExecuteCommandAtEndOfScrollBehavior),
        new PropertyMetadata(null));

    protected override void OnAttached()
    {
        AssociatedObject.ScrollChanged += OnScrollChanged;
    }

    private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // ScrollableHeight is the furthest reachable offset; e.g. extent 1000 and viewport 400
        // give 600, so the command runs once VerticalOffset reaches 600.
        var currentVerticalOffset = AssociatedObject.ScrollableHeight;

        // A zero scrollable height is excluded so unscrollable content doesn't match through 0 ==
        // 0; short content is caught by the second test, while content exactly filling the viewer
        // matches neither.
        if ((currentVerticalOffset != 0 && AssociatedObject.VerticalOffset == currentVerticalOffset)
        || AssociatedObject.ExtentHeight < AssociatedObject.ActualHeight)
        {
            Command?.Execute(null);
        }
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
}
