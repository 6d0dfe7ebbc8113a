/*
 * Tags the window's native handle with a named Win32 property set to 1 once the window loads.
 * Other code can then find the window by looking up that property. A hook on the window's message
 * loop removes the property when the window is destroyed, so the tag lasts only while the window
 * exists.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace Selection.UI
{
  /// <remarks>
  /// This is useful if you want to be able to detect that another instance of this window already exists.
  /// </remarks>
  public class SetWindowPropBehavior : Behavior<Window>
  {
    /// <summary>
    /// Defaults to "Property" when no name is set.
    /// </summary>
    public static readonly DependencyProperty PropNameProperty =
        DependencyProperty.Register("PropName", typeof(string), typeof(SetWindowPropBehavior), new PropertyMetadata("Property"));

    protected override void OnAttached()
    {
      if (AssociatedObject == null) 
      {
        return;
      }

      AssociatedObject.Loaded += AssociatedObject_Loaded;
    }

    public string PropName
    {
      get => (string) this.GetValue(PropNameProperty);
      set => SetValue(PropNameProperty, value);
    }

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      var windowHandle = new WindowInteropHelper(AssociatedObject).Handle;
      User32.SetProp(windowHandle, PropName, new IntPtr(1));
      // HwndSource needs a real handle; without one, no hook is added and the property is never
      // removed.
      HwndSource source = windowHandle == IntPtr.Zero
        ? null
        : HwndSource.FromHwnd(windowHandle);

      if (source == null)
      {
        return;
      }

      source.AddHook(WndProc);
    }

    IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // The property is removed while the handle is still valid, during window destruction.
      if (msg == (int) WindowsMessages.DESTROY)
      {
        var helper = new WindowInteropHelper(AssociatedObject);
        User32.RemoveProp(helper.Handle, PropName);
      }
      
      // handled is left unchanged, so the message still goes through normal processing.
      return IntPtr.Zero;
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
