/*
 * Attached property that lets a binding close a window: each change to the value on a Window is
 * copied into Window.DialogResult. WPF accepts that only on a window shown with ShowDialog, and a
 * non-null value closes it.
 */
using System.Windows;

namespace WPFCommonFiles.AttachedProperties
{
	public static class DialogCloser
	{
		public static readonly DependencyProperty DialogResultProperty =
			DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogCloser),
				new PropertyMetadata(DialogResultChanged));

		public static void SetDialogResult(Window target, bool? value)
		{
			target.SetValue(DialogResultProperty, value);
		}

		public static bool? GetDialogResult(Window target)
		{
			return (bool?)target.GetValue(DialogResultProperty);
		}

		private static void DialogResultChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			if (d is Window window)
			{
				window.DialogResult = e.NewValue as bool?;
			}
		}
	}
}
