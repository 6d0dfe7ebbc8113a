/*
 * Simulates a left press on an element: the work is queued on the application dispatcher at Input
 * priority, so it runs later, raising only MouseLeftButtonDown and then capturing the mouse to the
 * element.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace WPFCommonFiles.Extensions
{
	public static class ForceUIElementInteractionExtensions
	{
		public static void ForceMouseLeftClick(this UIElement element)
		{
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action) delegate
			{
				var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
				args.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
				element.RaiseEvent(args); 
				Mouse.Capture(element, CaptureMode.Element);
			});
		}
	}
}
