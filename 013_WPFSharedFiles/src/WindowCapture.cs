using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace WPFSharedFiles
{
	/// <summary>
	/// Captures a window or a part of the screen into a GDI+ bitmap for WindowPreview. Each method
	/// returns null when the capture fails; the caller owns and disposes the bitmap.
	/// </summary>
	public static class WindowCapture
	{
		// Lets PrintWindow also capture windows that draw with DirectComposition.
		private const uint PW_RENDERFULLCONTENT = 2;

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool PrintWindow(IntPtr hWnd, IntPtr hdcBlt, uint flags);

		public static Bitmap CaptureWindow(nint windowHandle)
		{
			if (!ObsaDex.Win32.User32.GetWindowRect(windowHandle, out var rect) || rect.Width <= 0 || rect.Height <= 0)
				return null;

			var bitmap = new Bitmap(rect.Width, rect.Height);
			bool printed;
			using (var graphics = Graphics.FromImage(bitmap))
			{
				var hdc = graphics.GetHdc();
				printed = PrintWindow(windowHandle, hdc, PW_RENDERFULLCONTENT);
				graphics.ReleaseHdc(hdc);
			}

			if (printed)
				return bitmap;

			bitmap.Dispose();
			return null;
		}

		public static Bitmap CaptureScreen(Rectangle rectangle)
		{
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return null;

			var bitmap = new Bitmap(rectangle.Width, rectangle.Height);
			try
			{
				using var graphics = Graphics.FromImage(bitmap);
				graphics.CopyFromScreen(rectangle.Location, Point.Empty, rectangle.Size);
				return bitmap;
			}
			catch (System.ComponentModel.Win32Exception)
			{
				bitmap.Dispose();
				return null;
			}
		}
	}
}
