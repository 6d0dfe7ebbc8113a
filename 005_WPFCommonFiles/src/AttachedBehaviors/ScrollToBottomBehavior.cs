/*
 * Scrolls the attached ScrollViewer to the bottom when ShouldScrollToBottom is set true and back
 * to the top when it is set false. The scrolling is done inside the property's coerce callback.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class ScrollToBottomBehavior : Behavior<ScrollViewer>
   {
      /// <summary>
      /// The work is done in a coerce callback and not a change callback; no change callback is
      /// registered.
      /// </summary>
      public static readonly DependencyProperty ShouldScrollToBottomProperty = DependencyProperty.Register("ShouldScrollToBottom", typeof(bool), typeof(ScrollToBottomBehavior), new PropertyMetadata(false, null, CoerceShouldScrollToBottomChanged));

      public bool ShouldScrollToBottom
      {
         get { return (bool)GetValue(ShouldScrollToBottomProperty); }
         set { SetValue(ShouldScrollToBottomProperty, value); }
      }

      private ScrollViewer _attachedScrollViewer;
      protected override void OnAttached()
      {
         _attachedScrollViewer = AssociatedObject;
      }

      private static object CoerceShouldScrollToBottomChanged(DependencyObject d, object shouldScrollToBottom)
      {
         ScrollToBottomBehavior behavior = d as ScrollToBottomBehavior;
         // Before OnAttached the field is still null, so a value set then scrolls nothing.
         if ((behavior != null) && (behavior._attachedScrollViewer != null))
         {
            if ((bool)shouldScrollToBottom)
            {
               behavior._attachedScrollViewer.ScrollToBottom();
            }
            else
            {
               behavior._attachedScrollViewer.ScrollToHome();
            }
         }

         // The value is returned as given, so coercion never alters the stored property value.
         return (bool)shouldScrollToBottom;
      }
   }
}
