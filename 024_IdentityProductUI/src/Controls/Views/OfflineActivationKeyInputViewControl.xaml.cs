/*
 * Offline activation key view that enables its continue button only for an error-free key that the
 * helper check accepts.
 */
using Identity.Product.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;


namespace Identity.Product.UI.Controls.Views;

public partial class OfflineActivationKeyInputViewControl : UserControl
{
  public OfflineActivationKeyInputViewControl ()
  {
    InitializeComponent ();
  }


  /// <summary>
  /// Other data contexts or event argument types leave the continue button in its current state.
  /// </summary>
  private void KeyTextBox_KeyEntryValidation (object sender, RoutedEventArgs e)
  {
    if (DataContext is IdentityViewModel vm && e is KeyEntryValidationArgs keyEntryValidationArgs)
    {
      KeyContinueButton.IsEnabled = !keyEntryValidationArgs.ValidationErrors &&
        Helpers.CanExtendTrialNow (keyEntryValidationArgs.CurrentText, vm.PurchaseVm.DaysRemaining, vm.PurchaseVm.IsExtendedTrial);
    }
  }
}
