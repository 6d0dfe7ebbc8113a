/*
 * Hosts a bridge view model as the data context of a window and closes open popups when the window
 * is deactivated or Escape is pressed. GetHwnd exposes the native window handle for interop.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonViewModel;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Bridge
{
	/// <summary>
	/// Interaction logic for RevWindow.xaml
	/// </summary>
	public partial class RevWindow : Window, IWindow
	{
		public RevWindow(IBridgeViewModel bridgeViewModel)
		{
			InitializeComponent();
			// A null view model throws here, before any event handler is attached.
			DataContext = bridgeViewModel ?? throw new ArgumentNullException(nameof(bridgeViewModel));

			Deactivated += OnDeactivated;

			PreviewKeyDown += OnBridgeindowPreviewKeyDown;
		}

		private void OnBridgeindowPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				EscapeClosesPopupBehavior.CloseActivePopup();
			}
		}

		/// <summary>
		/// WindowInteropHelper.Handle is IntPtr.Zero until the native window has been created, so
		/// call this after the window is shown.
		/// </summary>
		public IntPtr GetHwnd()
		{
			return new System.Windows.Interop.WindowInteropHelper(this).Handle;
		}

		void OnDeactivated(object sender, EventArgs e)
		{
			PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
		}
	}
}
