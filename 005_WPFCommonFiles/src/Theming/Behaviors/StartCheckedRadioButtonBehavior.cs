using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace Theming.Behaviors;

/// <summary>
/// Set the initial value of the radio button to checked.
/// Fix for initial value of toggle button triggering checking events.
/// </summary>
public class StartCheckedRadioButtonBehavior : Behavior<RadioButton>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Loaded += AssociatedObject_Loaded;
    }

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
        AssociatedObject.Loaded -= AssociatedObject_Loaded;

        // Deferred through the dispatcher so the check happens after loading finishes, not during
        // initial template setup; the handler is removed first so it runs once.
        Action updateToggleButton = () => AssociatedObject.IsChecked = true;
        Dispatcher.BeginInvoke(updateToggleButton);
    }
}
