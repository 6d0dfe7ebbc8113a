/*
 * Checks for a license again when the window is reactivated while the view model is waiting for
 * one. A flag skips the first Activated event. Later activations run CheckForLicenseCommand only
 * when the view state is WaitingForLicense.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using UI.ViewModel;
using static UI.ViewModel.LicensingUIViewStates;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary>
    /// Provides a generic 'hook' for responding to focus methods
    /// </summary>
    class CheckForLicenseOnActivatedBehavior : Behavior<Window>
    {
        private bool _hasInitiallyActivated;

        Identity.Product.UI.ViewModel.IdentityViewModel ViewModel
        {
            get
            {
                // The window's DataContext must be an IdentityViewModel, because any other object
                // makes this cast throw.
                return (Identity.Product.UI.ViewModel.IdentityViewModel)AssociatedObject.DataContext;
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Activated += AssociatedObject_Activated;
        }

        void AssociatedObject_Activated(object sender, EventArgs e)
        {
            if (!_hasInitiallyActivated)
            {
                _hasInitiallyActivated = true;
                return;
            }

            if (ViewModel.CurrentViewState == global::UI.ViewModel.LicensingUIViewStates.ViewState.WaitingForLicense)
            {
                ViewModel.CheckForLicenseCommand.Execute(null);
            }
        }
    }
}
