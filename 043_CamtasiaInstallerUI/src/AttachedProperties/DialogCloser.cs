/*
 * Lets a view model close a dialog by binding an attached bool? on a Window. Each change of that
 * value is copied into Window.DialogResult, which WPF uses to close a window opened with
 * ShowDialog.
 */
using System.Windows;

namespace CamtasiaInstallerUI.AttachedProperties;

public static class DialogCloser
{
    public static readonly DependencyProperty DialogResultProperty =
        DependencyProperty.RegisterAttached(
            "DialogResult",
            typeof(bool?),
            typeof(DialogCloser),
            new PropertyMetadata(DialogResultChanged)
        );

    public static void SetDialogResult(Window target, bool? value)
    {
        target.SetValue(DialogResultProperty, value);
    }

    public static bool? GetDialogResult(Window target)
    {
        return (bool?)target.GetValue(DialogResultProperty);
    }

    private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Window window)
        {
            // Only Window targets react. A null value is passed through as null.
            window.DialogResult = e.NewValue as bool?;
        }
    }
}
