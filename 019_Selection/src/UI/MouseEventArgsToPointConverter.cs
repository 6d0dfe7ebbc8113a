/*
 * Turns a mouse event into the pointer position relative to the element passed as parameter, or
 * null when the event is null.
 */
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.Triggers;

namespace Selection.UI
{
  class MouseEventArgsToPointConverter : IEventArgsConverter
  {
    public object Convert(object value, object parameter)
    {
      var args = (MouseEventArgs)value;
      var element = (FrameworkElement)parameter;
      return args?.GetPosition(element);
    }
  }
}
