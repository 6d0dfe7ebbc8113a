/*
 * Turns mouse-wheel movement over the attached ScrollViewer into horizontal scrolling, if
 * RequiresShiftKey is set only while Shift is held. OnAttached builds the logic object around
 * wrappers for the ScrollViewer and the keyboard. Each PreviewMouseWheel hands over the wheel
 * delta and the flag, and marks the event handled when the logic scrolled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Wrappers;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class ScrollHorizontallyWithMouseWheelBehavior : Behavior<ScrollViewer>
   {
      public static readonly DependencyProperty RequiresShiftKeyProperty = DependencyProperty.Register("RequiresShiftKey", typeof(bool), typeof(ScrollHorizontallyWithMouseWheelBehavior), new PropertyMetadata(false));

      private ScrollHorizontallyWithMouseWheelBehaviorLogic _logic;

      protected override void OnAttached()
      {
         // Going through wrappers lets the logic class work with any IScrollViewer and IKeyboard,
         // not only these controls.
         _logic = new ScrollHorizontallyWithMouseWheelBehaviorLogic(new ScrollViewerWrapper(AssociatedObject), new KeyboardWrapper());
         AssociatedObject.PreviewMouseWheel += OnPreviewMouseWheel;
      }

      private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
      {
         // A handled preview event stops the ScrollViewer's own vertical scroll; the flag is read
         // on each event, so changing it takes effect at once.
         e.Handled = _logic.TranslateVerticalScrollToHorizontal(e.Delta, RequiresShiftKey);
      }

      public bool RequiresShiftKey
      {
         get { return (bool)GetValue(RequiresShiftKeyProperty); }
         set { SetValue(RequiresShiftKeyProperty, value); }
      }
   }
}
