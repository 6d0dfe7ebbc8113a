/*
 * Marks the window with an inherited attached flag that says whether the machine is on battery
 * power. The flag is read once, when the window loads, and is not refreshed afterwards. Because it
 * inherits, every descendant element can read it.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using ObsaDex.WinForms;

namespace Selection.UI
{
  class PowerDetectionBehavior : Behavior<Window>
  {
    /// <summary>
    /// Defaults to false until Loaded runs; Inherits passes the value down the element tree.
    /// </summary>
    public static readonly DependencyProperty IsOnBatteryProperty = DependencyProperty.RegisterAttached(
      "IsOnBattery",
      typeof(bool),
      typeof(PowerDetectionBehavior),
      new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender));

    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.Loaded += AssociatedObject_Loaded;
    }

    public static void SetIsOnBattery(UIElement element, bool value)
    {
      element.SetValue(IsOnBatteryProperty, value);
    }

    public static bool GetIsOnBattery(UIElement element)
    {
      return (bool) element.GetValue(IsOnBatteryProperty);
    }

    void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      var isOnBattery = PowerDetection.IsOnBattery();
      PowerDetectionBehavior.SetIsOnBattery(this.AssociatedObject, isOnBattery);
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
