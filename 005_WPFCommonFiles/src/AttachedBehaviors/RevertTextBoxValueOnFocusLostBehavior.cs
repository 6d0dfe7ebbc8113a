/*
 * Puts back a TextBox's last text without errors when it loses focus while HasErrors is true. The
 * saved text is first taken on Loaded and then on each TextChanged while HasErrors is false.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class RevertTextBoxValueOnFocusLostBehavior : Behavior<TextBox>
   {
      public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register("HasErrors", typeof(bool), typeof(RevertTextBoxValueOnFocusLostBehavior), new PropertyMetadata(false));
      private string ValidText { get; set; }
      public bool HasErrors
      {
         get => (bool)GetValue(HasErrorsProperty);
         set => SetValue(HasErrorsProperty, value);
      }

      protected override void OnAttached()
      {
         AssociatedObject.Loaded += OnLoaded;
         AssociatedObject.LostFocus += OnLostFocus;
         // Both focus events call the handler; writing back the same text again changes nothing.
         AssociatedObject.LostKeyboardFocus += OnLostFocus;
         AssociatedObject.TextChanged += OnTextChanged;
      }

      private void OnLoaded(object sender, RoutedEventArgs e)
      {
         ValidText = AssociatedObject.Text;
      }

      private void OnTextChanged(object sender, TextChangedEventArgs e)
      {
         // Edits made while HasErrors is true leave the saved text alone, so a revert goes back to
         // the last text seen without errors.
         if(!HasErrors)
         {
            ValidText = AssociatedObject.Text;
         }
      }

      private void OnLostFocus(object sender, RoutedEventArgs e)
      {
         if(HasErrors)
         {
            // Example: the saved text is "12"; the user types "12x", HasErrors turns true, and on
            // leaving the box shows "12" again.
            AssociatedObject.Text = ValidText;
         }
      }
   }
}
