/*
 * When a loaded identity window closes on a modal thread, sets its result to Refused if the view
 * model shows an expired trial with no key, a declined license, or a sign-in path still open,
 * overriding the result it had. Any exception is logged and the close goes ahead.
 */
using System.ComponentModel;
using System.Windows.Interop;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using Identity.Product.UI.Windows;
using Microsoft.Xaml.Behaviors;
using static UI.ViewModel.LicensingUIViewStates;
using Identity.Product.UI.Utils;
using ObsaDex.Logging;

namespace Identity.Product.UI.AttachedBehaviors
{
	class WindowCloseBehavior : Behavior<IdentityWindow>
	{
		protected override void OnAttached()
		{
			base.OnAttached();
			Window.Closing += OnWindowClosing;
		}

		private IdentityWindow Window => AssociatedObject;

		private IdentityViewModel ViewModel => (IdentityViewModel)((IdentityWindow)Window).DataContext;

		/// <summary>
		/// The Closing event is never cancelled here; only ModalResult can change.
		/// </summary>
		private void OnWindowClosing(object sender, CancelEventArgs e)
		{
			try
			{
				if (((IdentityWindow) Window).IsLoaded && ComponentDispatcher.IsThreadModal && this.ViewModel != null && (this.IsTrialExpired() || this.IsLicenseRefusedByUser() || this.IsTryingToSignIn()))
				{
					Window.ModalResult = Outcome.Refused;
				}
			}
			catch (System.Exception ex)
			{
				Log.Exception(ex);
			}
		}

		private bool IsTrialExpired() => this.ViewModel.PurchaseVm.TrialExpired && string.IsNullOrEmpty(ViewModel.OriginalKey) && Window.ModalResult == Outcome.Canceled;
		private bool IsLicenseRefusedByUser() => !this.ViewModel.ProfileVm.IsTrialStarted && !ViewModel.IsUnlocked && Window.ModalResult == Outcome.Canceled;
		/// <summary>
		/// Requires a connection, no Error result and not already waiting for sign-in; the expired
		/// views only count when the trial itself has expired.
		/// </summary>
		private bool IsTryingToSignIn() => Connection.Available() && ((!ViewModel.IsUnlocked && !ViewModel.SignedIn) || ViewModel.PurchaseVm.TrialExpired) &&
		                                   ((!ViewModel.IsUnlocked || !ViewModel.SignedIn) && (ViewModel.SignedIn || Window.ModalResult != Outcome.Closed)) &&
		                                   Window.ModalResult != Outcome.Error && ViewModel.CurrentViewState != ViewState.WaitingForSignInViewState &&
		                                   (ViewModel.PurchaseVm.TrialExpired || (ViewModel.CurrentViewState != ViewState.ExpiredViewState && ViewModel.CurrentViewState != ViewState.ExpiredManualViewState)) &&
		                                   (!ViewModel.PurchaseVm.EnabledLimitedAccess || Window.ModalResult != Outcome.Closed);
	}
}
