/*
 * Moves focus to the ReturnFocus element each time the attached Button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class ReturnFocusOnClickedBehavior : Behavior<Button>
   {
      public static readonly DependencyProperty ReturnFocusProperty = DependencyProperty.Register("ReturnFocus", typeof(UIElement), typeof(ReturnFocusOnClickedBehavior), new PropertyMetadata(null));
      public UIElement ReturnFocus
      {
         get { return (UIElement)GetValue(ReturnFocusProperty); }
         set { SetValue(ReturnFocusProperty, value); }
      }

      protected override void OnAttached()
      {
         AssociatedObject.Click += OnClick;
      }

      private void OnClick(object sender, RoutedEventArgs e)
      {
         // Sets ReturnFocus as the focused element of the focus scope that holds the button; that
         // is logical focus, and keyboard focus follows only when this scope is the active one.
         FocusManager.SetFocusedElement(FocusManager.GetFocusScope(AssociatedObject), ReturnFocus);
      }
      
   }
}
