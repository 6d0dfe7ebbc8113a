using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using WPFSharedFiles.Services;

namespace WPFSharedFiles
{
	/// <summary>
	/// Each member reads Application.Current.MainWindow at call time and needs Application.Current
	/// to exist.
	/// </summary>
	public class ApplicationMainWindowWrapper : IApplicationMainWindowWrapper
	{
		public Window Window
		{
			get => Application.Current.MainWindow;
			set => Application.Current.MainWindow = value;
		}

		public nint Hwnd => new WindowInteropHelper(Window).Handle;

		public Window ThreadSafeWindow(IDispatcherService dispatcher) => dispatcher.Invoke(() => Window);

		public nint ThreadSafeHwnd(IDispatcherService dispatcher) => dispatcher.Invoke(() => Hwnd);

		public void Hide()
		{
			Window?.Hide();
		}

		public void MinimizeAllWindows()
		{
			foreach (Window window in Application.Current.Windows)
			{
				window.WindowState = WindowState.Minimized;
			}
		}

		public Window GetWindow<TWindow>() where TWindow : Window => Application.Current.Windows.OfType<TWindow>().FirstOrDefault();

		/// <summary>
		/// Reads Visibility only, so a minimized window still reports visible.
		/// </summary>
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
			if (mainWindow.WindowState == WindowState.Minimized)
			{
				mainWindow.WindowState = WindowState.Normal;
			}
		}

		public void Close()
		{
			// Does nothing when no main window is set.
			Window?.Close();
		}
	}
}
