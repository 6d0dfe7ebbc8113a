/*
 * Win32 handle values used as the insert-after argument of SetWindowPos to choose where a window
 * goes in the Z order.
 */
using System;

namespace WPFSharedFiles.DpiAware
{
   /// <summary>
   /// Windows Constants. 
   /// https://learn.microsoft.com/en-us/windows/win32/winmsg/windowing
   /// </summary>
   public static class HwndInsertAfter
   {
      public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
      public static readonly IntPtr HWND_TOP = new IntPtr(0);
      public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
      public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
   }
}
