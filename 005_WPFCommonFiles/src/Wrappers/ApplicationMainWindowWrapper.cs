/*
 * Wraps the application's main window behind an interface, reading Application.Current.MainWindow
 * anew on every call instead of holding a reference.
 */
using System.Windows;

namespace WPFCommonFiles.Wrappers
{
	public class ApplicationMainWindowWrapper : IApplicationMainWindowWrapper
	{
		public Window Window => Application.Current.MainWindow;

		public bool IsVisible => Application.Current.MainWindow.Visibility == Visibility.Visible;

		public bool Activate()
		{
			return Application.Current.MainWindow.Activate();
		}

		public void Focus()
		{
			Application.Current.MainWindow.Focus();
		}

		public void Minimize()
		{
			Application.Current.MainWindow.WindowState = WindowState.Minimized;
		}

		public void Unminimize()
		{
			var mainWindow = Application.Current.MainWindow;
			// Only a minimized window is restored to Normal; a maximized one is left as it is.
			if (mainWindow.WindowState == WindowState.Minimized)
			{
				mainWindow.WindowState = WindowState.Normal;
			}
		}

		public void Close()
		{
			Window?.Close();
		}
	}
}
