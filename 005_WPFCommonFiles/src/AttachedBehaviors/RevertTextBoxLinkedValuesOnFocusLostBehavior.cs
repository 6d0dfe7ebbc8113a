/*
 * Keeps a last-valid copy of a TextBox's text and of each linked control's value, and on focus
 * loss either writes them all back, when the box or any linked control has errors, or runs
 * LostFocusCommand. The copies are first taken from InitialValidValue and each
 * InitialValidLinkedValue, then taken again on each GotFocus while the box has no errors. During a
 * revert SuppressLinkedCalculation is true, so anything bound to it sees true only while the old
 * values are written back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Linq;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class RevertTextBoxLinkedValuesOnFocusLostBehavior : Behavior<TextBox>
   {
      public static readonly DependencyProperty LinkedControlsProperty = DependencyProperty.Register("LinkedControls", typeof(LinkedTextBoxInfoCollection), typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(new LinkedTextBoxInfoCollection()));
      public LinkedTextBoxInfoCollection LinkedControls
      {
         get => (LinkedTextBoxInfoCollection)GetValue(LinkedControlsProperty);
         set => SetValue(LinkedControlsProperty, value);
      }

      public RevertTextBoxLinkedValuesOnFocusLostBehavior()
      {
         // A default value given in metadata is one object shared by every instance, so each
         // behavior gets its own fresh collection here.
         LinkedControls = new LinkedTextBoxInfoCollection();
      }

      public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register("HasErrors", typeof(bool), typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(false));
      /// <summary>
      /// Last text known to be free of errors; a revert writes it back.
      /// </summary>
      private string ValidText { get; set; }
      public bool HasErrors
      {
         get => (bool)GetValue(HasErrorsProperty);
         set => SetValue(HasErrorsProperty, value);
      }

      public static readonly DependencyProperty InitialValidValueProperty = DependencyProperty.Register("InitialValidValue", typeof(string), typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(string.Empty, OnInitalValidValueChanged));

      public string InitialValidValue
      {
         get => (string)GetValue(InitialValidValueProperty);
         set => SetValue(InitialValidValueProperty, value);
      }

      public static readonly DependencyProperty SuppressLinkedCalculationProperty = DependencyProperty.Register("SuppressLinkedCalculation", typeof(bool), typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(false));

      public bool SuppressLinkedCalculation
      {
         get => (bool)GetValue(SuppressLinkedCalculationProperty);
         set => SetValue(SuppressLinkedCalculationProperty, value);
      }

      private static void OnInitalValidValueChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         var behavior = (RevertTextBoxLinkedValuesOnFocusLostBehavior)sender;
         // Keeps the copy in step when InitialValidValue changes after attach, for example through
         // a binding; this fires only on a real change from the previous value.
         behavior.ValidText = behavior.InitialValidValue;
      }      

      protected override void OnAttached()
      {
         AssociatedObject.Initialized += OnInitialized;
         AssociatedObject.GotFocus += OnGotFocus;
         AssociatedObject.LostFocus += OnLostFocus;
         // Both focus events call the same handler, so one focus change can revert or run the
         // command more than once.
         AssociatedObject.LostKeyboardFocus += OnLostFocus;
      }

      private void OnInitialized(object sender, System.EventArgs e)
      {
         // Seeds the copies from the initial values, before any GotFocus has taken new ones.
         ValidText = InitialValidValue;
         foreach (var control in LinkedControls)
         {
            control.LinkedValidText = control.InitialValidLinkedValue;
         }
      }

      private void OnGotFocus(object sender, RoutedEventArgs e)
      {
         // While the box has errors the copies are not taken again, so they keep the last state
         // that had no errors.
         if(!HasErrors)
         {
            ValidText = AssociatedObject.Text;
            foreach(var control in LinkedControls)
            {
               control.LinkedValidText = control.LinkedValue;
            }
         }
      }

      private void OnLostFocus(object sender, RoutedEventArgs e)
      {
         // An error in any single linked control is enough to revert the box and every linked
         // control.
         var linkedHasErrors = LinkedControls.Any(control => control.LinkedHasErrors);
         if (HasErrors || linkedHasErrors)
         {
            // Kept true only while the values are written back and set false again right after.
            SuppressLinkedCalculation = true;
            // Example: the box held "5" with no errors when focused; the user types "abc" and
            // HasErrors turns true; on leaving, the text goes back to "5" and each linked value to
            // its own copy.
            AssociatedObject.Text = ValidText;
            foreach(var control in LinkedControls)
            {
               control.LinkedValue = control.LinkedValidText;
            }
            SuppressLinkedCalculation = false;
         }
         else
         {
            // The command runs only when nothing had errors to revert.
            if (LostFocusCommand != null && LostFocusCommand.CanExecute(null))
            {
               // Runs with a null parameter, only after CanExecute(null) returned true.
               LostFocusCommand.Execute(null);
            }
         }
      }

      public static readonly DependencyProperty LostFocusCommandProperty = DependencyProperty.Register("LostFocusCommand", typeof(ICommand), typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(null));

      public ICommand LostFocusCommand
      {
         get => (ICommand)GetValue(LostFocusCommandProperty);
         set => SetValue(LostFocusCommandProperty, value);
      }
   }
}
