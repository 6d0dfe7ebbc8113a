/*
 * Picks the window's first screen once it has loaded: while the IdentityViewModel state is still
 * Initial, key and trial flags move it to trial reset, purchase, sign-in or trial extension.
 */
using System.Windows;
using Identity.Product.UI.ViewModel;
using Microsoft.Xaml.Behaviors;

namespace Identity.Product.UI.AttachedBehaviors
{
    internal class InitialViewStateBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnWindowLoaded;
        }

        /// <summary>
        /// Cast on every access, so the window's DataContext must be an IdentityViewModel or this
        /// throws.
        /// </summary>
        private IdentityViewModel ViewModel => (IdentityViewModel)AssociatedObject.DataContext;

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurrentViewState != IdentityViewModel.ViewState.Initial)
            {
                return;
            }

            // Logically the same as !HasKey || !KeyRegistered: true unless a registered key
            // exists.
            var shouldShowPurchase = !ViewModel.HasKey || ViewModel.HasKey && !ViewModel.KeyRegistered;
            // An expired trial outranks sign-in; with a registered key neither branch runs and the
            // state stays Initial.
            if (ViewModel.PurchaseVm.TrialExpired && shouldShowPurchase)
            {
                ViewModel.CurrentViewState = ViewModel.PurchaseVm.IsExtendedTrial
                    ? IdentityViewModel.ViewState.TrialReset
                    : IdentityViewModel.ViewState.Purchase;
            }
            else if (shouldShowPurchase)
            {
                ViewModel.CurrentViewState = ViewModel.ProfileVm.SignInMandatory
                    ? IdentityViewModel.ViewState.SignIn
                    : IdentityViewModel.ViewState.TrialExtendCall;
            }
        }
    }
}
