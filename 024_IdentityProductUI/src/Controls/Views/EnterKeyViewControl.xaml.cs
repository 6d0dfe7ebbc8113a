/*
 * Key entry view that enables its unlock button only for an error-free key that the helper check
 * accepts.
 */
using Identity.Product.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;


namespace Identity.Product.UI.Controls.Views;

public partial class EnterKeyViewControl : UserControl
{
  public EnterKeyViewControl ()
  {
    InitializeComponent ();
  }


  /// <summary>
  /// Leaves the button unchanged unless the data context and event arguments are of the expected
  /// types.
  /// </summary>
  private void KeyTextBox_KeyEntryValidation (object sender, RoutedEventArgs e)
  {
    if (DataContext is IdentityViewModel vm && e is KeyEntryValidationArgs keyEntryValidationArgs)
    {
      KeyUnlockButton.IsEnabled = !keyEntryValidationArgs.ValidationErrors
        && Helpers.CanExtendTrialNow (keyEntryValidationArgs.CurrentText, vm.PurchaseVm.DaysRemaining, vm.PurchaseVm.IsExtendedTrial);
    }
  }
}
