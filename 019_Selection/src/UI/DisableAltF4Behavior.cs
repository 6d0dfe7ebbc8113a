/*
 * Swallows Alt+F4 in the window's tunnelling PreviewKeyDown by marking the event handled, so the
 * key press is not routed further.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Selection.UI
{
  public class DisableAltF4Behavior : Behavior<Window>
  {
    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }

      AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
    }

    protected override void OnDetaching()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
    }

    void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Reads the key state directly because, while Alt is held, WPF reports the key event as
      // Key.System instead of F4.
      var altKeyDown = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
      var f4KeyDown = Keyboard.IsKeyDown(Key.F4);

      if (altKeyDown && f4KeyDown)
      {
        e.Handled = true;
      }
    }
  }
}
