/*
 * Hosts a bridge view model as the data context of a WPF window, and lets callers drive that
 * window through IWindow. Every IWindow member forwards to the inherited Window member of the same
 * name. Losing activation asks PopupStaysOpenOnClickBehavior to close popups, and GetHwnd returns
 * the native handle through WindowInteropHelper.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WPFCommonControls.AttachedBehaviors;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Bridge
{
	/// <summary>
	/// Interaction logic for BridgeView.xaml
	/// </summary>
	public partial class BridgeView : Window, IWindow
	{
		public BridgeView(IBridgeViewModel bridgeViewModel)
		{
			InitializeComponent();
			// A null view model throws here, after InitializeComponent has already loaded the
			// XAML.
			DataContext = bridgeViewModel ?? throw new ArgumentNullException(nameof(bridgeViewModel));
			Deactivated += OnDeactivated;
		}

		public IntPtr GetHwnd()
		{
			// This is IntPtr.Zero until the window's native source exists, for example before the
			// first Show.
			return new WindowInteropHelper(this).Handle;
		}

		private void OnDeactivated(object sender, EventArgs e)
		{
			// Runs on every loss of activation, so leaving for another window lets the behavior
			// decide whether open popups close.
			PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
		}
		#region IWindow

		/// <summary>
		/// Explicit implementations keep these members reachable only through an IWindow reference,
		/// and each forwards straight to Window.
		/// </summary>
		void IWindow.Show()
		{
			Show();
		}

		bool? IWindow.ShowDialog()
		{
			return ShowDialog();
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

		WindowState IWindow.WindowState
		{
			get => WindowState;
			set => WindowState = value;
		}

		WindowStartupLocation IWindow.WindowStartupLocation
		{
			get => WindowStartupLocation;
			set => WindowStartupLocation = value;
		}

		Window IWindow.Owner
		{
			get => Owner;
			set => Owner = value;
		}

		object IWindow.DataContext
		{
			get => DataContext;
			set => DataContext = value;
		}

		System.Windows.Threading.Dispatcher IWindow.Dispatcher => Dispatcher;

		event System.ComponentModel.CancelEventHandler IWindow.Closing
		{
			// Handlers attach directly to Window's own event, so removing a handler through
			// IWindow unhooks the same delegate.
			add => Closing += value;
			remove => Closing -= value;
		}

		event EventHandler IWindow.Closed
		{
			add => Closed += value;
			remove => Closed -= value;
		}

		event EventHandler IWindow.SourceInitialized
		{
			add => SourceInitialized += value;
			remove => SourceInitialized -= value;
		}

		event RoutedEventHandler IWindow.Loaded
		{
			add => Loaded += value;
			remove => Loaded -= value;
		}
		event EventHandler IWindow.StateChanged
		{
			add => StateChanged += value;
			remove => StateChanged -= value;
		}

		double IWindow.Left
		{
			get => Left;
			set => Left = value;
		}
		double IWindow.Top
		{
			get => Top;
			set => Top = value;
		}

		bool IWindow.IsActive => IsActive;

		bool IWindow.IsEnabled
		{
			get => IsEnabled;
			set
			{
				IsEnabled = value;
			}
		}
		#endregion IWindow
	}
}
