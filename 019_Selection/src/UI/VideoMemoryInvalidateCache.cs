using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace Selection.UI;

/// <summary>
/// http://connect.microsoft.com/VisualStudio/feedback/details/752938/interop-d3dimage-still-uses-video-memory-after-setbackbuffer-null
/// This class is used to fix a memory leak that WPF introduced into .NET 4.0.
/// </summary>
public static class VideoMemoryInvalidateCache
{
	/// <summary>
	/// Must run on a thread with a dispatcher; it blocks that thread through two idle waits of up
	/// to 50 ms each.
	/// </summary>
	public static void InvalidateCache()
	{
		var originalRenderMode = RenderOptions.ProcessRenderMode;
		// The switch to software rendering is process wide, so every window renders in software
		// until the original mode is restored at the end.
		RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
		Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.ContextIdle, TimeSpan.FromMilliseconds(50), new Action(() => { }));

		// now data structures may be setup after changing rendering type
		var dummyWindow = new Window
		 {WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize, ShowActivated = false, Topmost = true, Opacity = 0, Left = 0, Top = 0, Width = 1, Height = 1};

		// Showing a tiny invisible topmost window forces a render pass under the software mode.
		dummyWindow.Show();
		dummyWindow.UpdateLayout();

		Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.ContextIdle, TimeSpan.FromMilliseconds(50), new Action(() => { }));

		dummyWindow.Close();
		// Restoring after the window closes returns the process to whatever mode it had on entry.
		RenderOptions.ProcessRenderMode = originalRenderMode;
	}
}
