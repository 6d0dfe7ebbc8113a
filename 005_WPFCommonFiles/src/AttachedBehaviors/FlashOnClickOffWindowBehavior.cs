/*
 * Recolors a shape to follow whether the attached window's frame is drawn as active or inactive.
 * Attaching subscribes to SourceInitialized, the first point at which the window has a Win32
 * handle. That handler then adds a message hook to the window's HwndSource. The hook watches
 * WM_NCACTIVATE and fills FlashShape with ActiveBrush or InactiveBrush. Both brushes default to
 * black, so a visible change needs at least one of them set.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class FlashOnClickOffWindowBehavior : Behavior<Window>
	{
		/// <summary>
		/// Win32 message sent when a window's non-client area must be redrawn as active or
		/// inactive; wParam is nonzero for active.
		/// </summary>
		private const Int32 WM_NCACTIVATE = 0x0086;

		protected override void OnAttached()
		{
			base.AssociatedObject.SourceInitialized += OnSourceInitialized;
		}

		protected override void OnDetaching()
		{
			base.AssociatedObject.SourceInitialized -= OnSourceInitialized;
		}

		public static readonly DependencyProperty FlashShapeProperty =
			DependencyProperty.Register(nameof(FlashShape), typeof(Shape), typeof(FlashOnClickOffWindowBehavior),
				new PropertyMetadata(null));

		public static readonly DependencyProperty ActiveBrushProperty =
			DependencyProperty.Register(nameof(ActiveBrush), typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior),
				new PropertyMetadata(new SolidColorBrush(Colors.Black)));

		public static readonly DependencyProperty InactiveBrushProperty =
			DependencyProperty.Register(nameof(InactiveBrush), typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior),
				new PropertyMetadata(new SolidColorBrush(Colors.Black)));

		public Shape FlashShape
		{
			get => (Shape) GetValue(FlashShapeProperty);
			set => SetValue(FlashShapeProperty, value);
		}

		public SolidColorBrush ActiveBrush
		{
			get => (SolidColorBrush) GetValue(ActiveBrushProperty);
			set => SetValue(ActiveBrushProperty, value);
		}

		public SolidColorBrush InactiveBrush
		{
			get => (SolidColorBrush) GetValue(InactiveBrushProperty);
			set => SetValue(InactiveBrushProperty, value);
		}

		private void OnSourceInitialized(object sender, EventArgs e)
		{
			var hwnd = new WindowInteropHelper(AssociatedObject).Handle;

			if (hwnd != IntPtr.Zero)
			{
				HwndSource.FromHwnd(hwnd)?.AddHook(WndProc);
			}
		}

		private IntPtr WndProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
		{
			if (msg == WM_NCACTIVATE)
			{
				var isActive = wParam != IntPtr.Zero;

				FlashShape.Fill = isActive ? ActiveBrush : InactiveBrush;
			}

			// Returning zero with handled left false lets the window process the message as usual,
			// so the hook only observes it.
			return IntPtr.Zero;
		}
	}
}
