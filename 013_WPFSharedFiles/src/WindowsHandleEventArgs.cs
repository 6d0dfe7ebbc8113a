/*
 * Event data carrying one window handle, set once at construction.
 */
using System;
using SystemInterface;

namespace WPFSharedFiles
{
	public class WindowsHandleEventArgs : EventArgs
	{
		public IntPtr Handle { get; }

		public WindowsHandleEventArgs(IntPtr handle)
		{
			Handle = handle;
		}
	}
}
