/*
 * Removes the Win32 system-menu style from the window once it has loaded, because the native
 * handle is only read in the Loaded handler.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace Selection.UI
{
  public class DisableSysMenuBehavior : Behavior<Window>
  {
    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.Loaded += AssociatedObject_Loaded;
    }

    void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      IntPtr windowHandle = new WindowInteropHelper(AssociatedObject).Handle;

      var style = User32.GetWindowLong(windowHandle, WindowLongIndex.Style);
      // Clears only the SysMenu bit and leaves all other style bits as they were.
      style &= ~(int) WindowStyles.SysMenu;
      User32.SetWindowLong(windowHandle, WindowLongIndex.Style, style);
    }

    protected override void OnDetaching()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.Loaded -= AssociatedObject_Loaded;
    }
  }
}
