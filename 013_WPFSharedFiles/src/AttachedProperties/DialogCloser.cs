/*
 * Attached property that lets a binding close a dialog. A new value set on a Window triggers the
 * change callback, which copies the value into Window.DialogResult.
 */
using System.Windows;

namespace WPFSharedFiles.AttachedProperties
{
    public static class DialogCloser
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached(
                "DialogResult",
                typeof(bool?),
                typeof(DialogCloser),
                new PropertyMetadata(DialogResultChanged));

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
            var window = d as Window;
            // Targets that are not a Window are ignored. WPF throws when DialogResult is set on a
            // window that was not opened with ShowDialog, and setting it on a modal window closes
            // it.
            if(window != null)
                window.DialogResult = e.NewValue as bool?;
        }    
    }
}
