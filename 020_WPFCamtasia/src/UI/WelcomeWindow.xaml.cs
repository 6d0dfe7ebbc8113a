using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.UI
{
	public partial class WelcomeWindow : Window, IWindow
	{
		private WebBrowserHostUIHandler _tutorialsBrowserHandler;

		public WelcomeWindow()
		{
			InitializeComponent();
			// The browser host turns off drag-drop, the browser context menu, script error dialogs
			// and scrollbars for the tutorials pane.
			_tutorialsBrowserHandler = new WebBrowserHostUIHandler(TutorialsBrowser)
			{
				AllowDragDrop = false,
				IsWebBrowserContextMenuEnabled = false,
				ScriptErrorsSuppressed = true,
				ScrollbarsSuppressed = true
			};

			Closing += WelcomeWindow_Closing;
		}

		public IWelcomeWindowViewModel ViewModel
		{
			get { return DataContext as IWelcomeWindowViewModel; }
			set
			{
				// Unhook the outgoing view model before DataContext changes, so an old model no
				// longer triggers refreshes of this window.
				if (ViewModel != null)
				{
					ViewModel.TutorialsChanged -= OnTutorialsChanged;
				}

				DataContext = value;
				ViewModel.TutorialsChanged += OnTutorialsChanged;
			}
		}

		/// <summary>
		/// Unsubscribing on closing stops the view model's event from keeping a reference to this
		/// closed window.
		/// </summary>
		private void WelcomeWindow_Closing(object sender, CancelEventArgs e)
		{
			ViewModel.TutorialsChanged -= OnTutorialsChanged;
		}

		private void OnTutorialsChanged(object sender, EventArgs e)
		{
			WPFCommonFiles.Helpers.WebBrowserHelper.CoerceBrowserRefresh(TutorialsBrowser, null);
		}

		void RecentProjectList_GotFocus(object sender, RoutedEventArgs e)
		{
			if (RecentProjectList.SelectedIndex == -1)
			{
				RecentProjectList.SelectedIndex = 0;
			}
		}

		void TemplatesList_GotFocus(object sender, RoutedEventArgs e)
		{
			if (TemplatesList.SelectedIndex == -1)
			{
				TemplatesList.SelectedIndex = 0;
			}
		}

		#region IWindow implementation
		void IWindow.Show()
		{
			Show();
		}
		void IWindow.Hide()
		{
			Hide();
		}
		void IWindow.Close()
		{
			Close();
		}
		bool IWindow.Activate()
		{
			return Activate();
		}
		IntPtr IWindow.GetHwnd()
		{
			return new System.Windows.Interop.WindowInteropHelper(this).Handle;
		}
		WindowState IWindow.WindowState
		{
			get { return WindowState; }
			set { WindowState = value; }
		}
		event EventHandler IWindow.Closed
		{
			add { Closed += value; }
			remove { Closed -= value; }
		}
		#endregion //IWindow implementation
	}
}
